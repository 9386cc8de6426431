/*
 * Settings that outlive a scene load: rollon skips the title and starts the skater named in
 * character, and usedContinue marks the one continue of a scene load as spent.
 */
public static class GameSettings {
	public static bool rollon = false;
	public static bool usedContinue = false;
	public static string character;
}
