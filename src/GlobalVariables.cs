/// <summary>
/// Holds coins, six upgrade levels and three enemy-seen flags in static fields that SaveManager
/// loads and saves.
/// </summary>
public static class GlobalVariables
{
	// Coins
	public static int Coins;

	// Easy
	public static int ReloadSpeed;
	public static int FirePower;
	public static int BallSpeed;
	public static int PushBack;
	public static int Pierce;
	public static int WallDurability;

	// Enemies
	public static bool SeenSuperArmor;
	public static bool SeenSuperBomber;
	public static bool SeenRunner;
	
}
