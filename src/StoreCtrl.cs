using UnityEngine;

/// <summary>
/// Store scene script; here only the saving and loading of the two equipped guns.
/// </summary>
public class StoreCtrl : MonoBehaviour {

	public static void SaveWeapons()
	{
		PlayerPrefs.SetInt("EquipGunsID_X", (int)GameSettings.EquipGunsID.x);
		PlayerPrefs.SetInt("EquipGunsID_Y", (int)GameSettings.EquipGunsID.y);
	}

	/// <summary>
	/// With nothing saved, guns 0 and 1 are equipped.
	/// </summary>
	public static void ReSetWeapons()
	{
		GameSettings.EquipGunsID = new Vector2(PlayerPrefs.GetInt("EquipGunsID_X", 0), PlayerPrefs.GetInt("EquipGunsID_Y", 1));
	}
}
