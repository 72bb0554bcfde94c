/* A static class cannot be instantiated.
 */
public static class Shared {

	/// <summary>
	/// PlayerHealth reads and writes this same static field.
	/// </summary>
	public static float playerHealth;	
	public static float PlayerHealth{ get{ return playerHealth; } set{playerHealth = value;}}

	private static string level_name;
	public static string levelName{ get{ return level_name; } set{level_name = value;}}

	/// <summary>
	/// Holds the enemies left; LevelManager sets it and treats zero as level complete.
	/// </summary>
	private static int enemies;
	public static int Enemies{get{return enemies;} set{enemies = value;}}
	
}
