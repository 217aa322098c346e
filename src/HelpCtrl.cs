/*
 * Shows a two-page help scroll list that is paged by tapping the right or left half of the screen,
 * and reveals a button once the second page is reached. The static fromScene, set by the caller
 * before loading Help, picks which button appears: "play" shows the play button and any other
 * value shows back. Start writes the HadShowHelp key that MenuCtrl's play path checks. Both exits
 * call into the Android activity to move the ad view before loading the next scene.
 */
using UnityEngine;
using System.Collections;


public class HelpCtrl : MonoBehaviour 
{
	
	public static bool hadShow = false;
	public static string fromScene = null;
	
	public UIScrollList helpuis;
	
	public PackedSprite nodeps;
	
	public GameObject backbtObj;
	public GameObject playbtObj;
	int selectItem;
	bool ishelp;

	/// <summary>
	/// Both buttons start hidden so that they appear only once Update reaches item 1; the scroll to
	/// item 0 runs after a one-second wait.
	/// </summary>
	IEnumerator Start () 
	{
		print( fromScene );
		
		PlayerPrefs.SetInt( "HadShowHelp", 1 );
		
		playbtObj.active = false;

		backbtObj.active = false;
		
		yield return new WaitForSeconds( 1.0f );
		
		helpuis.ScrollToItem( 0, 0.4f );
	}

	/// <summary>
	/// "back" returns to MainMenu; "play" sets MainGame as the Loading scene's next scene and then
	/// loads Loading.
	/// </summary>
	public void MenuBt( string name ) 
	{
		switch( name )
		{
			case "back":
			
				ShowUp();			
				Application.LoadLevel( "MainMenu" );			
				break;
				
				
			case "play":
			
				ShowDown();
				
				Loading.NextScene = "MainGame";
				
				Application.LoadLevel( "Loading" );				
				break;
		}
	}
	
	/// <summary>
	/// Acts only when the first touch ends. selectItem is kept in 0..1: at 1 a right-half tap
	/// changes nothing, and a left-half tap moves to 0, which hides both buttons.
	/// </summary>
	void Update()
	{
		if( Input.touchCount > 0 )
		{
			if( Input.GetTouch(0).phase == TouchPhase.Ended )
			{				
				if( Input.GetTouch( 0 ).position.x > Screen.width / 2 )
				{
					if( selectItem < 1 )
					{
						selectItem++;						
						helpuis.ScrollToItem( selectItem, 0.4f );
					}
				}
				else 
				{
					if( selectItem > 0 )
					{
						selectItem--;	
						print( selectItem );					
						helpuis.ScrollToItem( selectItem, 0.4f );
					}
				}
				
				print( selectItem );
				
				if( selectItem == 1 )
				{
					if ( fromScene == "help" )
					{
						if( backbtObj.active == false )
							backbtObj.active = true;
					}
					else if( fromScene == "play" )
					{
						print( "Show Play Button" );
						if( playbtObj.active == false )
							playbtObj.active = true;
					}
					else 
					{
						if( backbtObj.active == false )
							backbtObj.active = true;
					}
					
				}				
				else 
				{
					playbtObj.active = false;					
					backbtObj.active = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Calls setAdViewBottom on the current Android activity, and the using blocks dispose the Java
	/// references afterwards; ShowUp differs only in calling setAdViewTop.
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
