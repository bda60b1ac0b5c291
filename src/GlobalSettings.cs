/// <summary>
/// Holds the music and sound switches read across scenes; both start on.
/// </summary>
public static class GlobalSettings
{
	public static bool Audio = true;
	public static bool Music = true;
}
