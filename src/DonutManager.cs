/*
 * The donuts in hand. donutType is the current one: 0 glazed, 1 gooey butter, 2 fat elvis,
 * 3 rainbow pony; specialDonut is set while it is one of the last three.
 */
public static class DonutManager {
	public static int glazed;
	public static int gooey;
	public static int elvis;
	public static int rainbow;
	public static int thrownDonuts;
	public static int donutType;
	public static bool specialDonut;
}
