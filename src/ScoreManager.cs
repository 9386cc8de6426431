/*
 * This run's score: the distance run in ft, and the coins picked up.
 */
public static class ScoreManager {
	public static int score;
	public static int coins;
}
