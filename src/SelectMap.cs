/*
 * Maps a mode button name to GameSettings.game_Type (normal, hard or hell) and loads MainGame
 * directly, or loads Store for "store". Each of these paths first calls setAdViewBottom on the
 * Android activity, and a name that matches no case does nothing.
 */
using UnityEngine;

public class SelectMap : MonoBehaviour {

	public void Menu( string name )
	{
		switch( name )
		{
		case "type1":
			
			ShowDown();
			GameSettings.game_Type = GameSettings.Game_Type.normal;			
			Application.LoadLevel( "MainGame" );				
			break;
			
		case "type2":
			
			ShowDown();
			GameSettings.game_Type = GameSettings.Game_Type.hard;			
			Application.LoadLevel( "MainGame" );				
			break;

		case "type3":
			
			ShowDown();
			GameSettings.game_Type = GameSettings.Game_Type.hell;			
			Application.LoadLevel( "MainGame" );				
			break;

		case "store":
			
			ShowDown();	
			Application.LoadLevel( "Store" );			
			break;
		}
	}
	
	/// <summary>
	/// Gets the current activity through UnityPlayer and calls setAdViewBottom; ShowUp calls
	/// setAdViewTop in the same way.
	/// </summary>
	void ShowDown()
	{
		Debug.Log( "JiFei" );
		using( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using( AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				jo.Call<int>("setAdViewBottom" ); 
			}
		}
	}
	
	void ShowUp()
	{
		Debug.Log( "JiFei" );
		using( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using( AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				jo.Call<int>("setAdViewTop" ); 
			}
		}
	}
}
