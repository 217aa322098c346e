using UnityEngine;

/// <summary>
/// Figures shared by every scene: the sound switches, the equipped guns, this round's figures,
/// and the coins, grenades and health kits kept in PlayerPrefs between launches.
/// </summary>
public class GameSettings {
	public enum Game_Type { normal, hard, hell }
	public static Game_Type game_Type;
	// x sound effects, y music, 1 on or 0 off; MenuCtrl saves them under AudioVolume and MusicVolume.
	public static Vector2 musicVolume = new Vector2(PlayerPrefs.GetFloat("AudioVolume", 1f), PlayerPrefs.GetFloat("MusicVolume", 1f));
	// The two equipped guns as indices into GameRef.wc, as StoreCtrl saves them (0 and 1 when
	// nothing is saved); -1 is an empty slot.
	public static Vector2 EquipGunsID = new Vector2(PlayerPrefs.GetInt("EquipGunsID_X", 0), PlayerPrefs.GetInt("EquipGunsID_Y", 1));

	// This round's figures; PlayerCtrl.Awake sets them back when a game scene starts.
	public static int game_Level = 1;
	public static int game_Life = 100;
	public static int game_Score;
	public static int game_Golds;
	public static int killMonNum;
	public static int headShotNum;
	public static int headShotNumInTime;
	public static float usedTime;
	public static float currentTime;

	// Kept figures; a first launch starts with 3 grenades and 3 health kits.
	public static int allGolds = PlayerPrefs.GetInt("AllGolds", 0);
	public static int bombNum = PlayerPrefs.GetInt("BombNum", 3);
	public static int propsNum = PlayerPrefs.GetInt("PropsNum", 3);

	public static void SaveGame()
	{
		PlayerPrefs.SetInt("AllGolds", allGolds);
		PlayerPrefs.SetInt("BombNum", bombNum);
		PlayerPrefs.SetInt("PropsNum", propsNum);
	}

	/// <summary>
	/// Deletes only the keys SaveGame writes; payment, help and sound keys stay.
	/// </summary>
	public static void DeleteAllKeys()
	{
		PlayerPrefs.DeleteKey("AllGolds");
		PlayerPrefs.DeleteKey("BombNum");
		PlayerPrefs.DeleteKey("PropsNum");
	}
}
