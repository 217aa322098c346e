/*
 * Drives the main menu through a single MenuBt handler that takes every button by name and toggles
 * a setting, opens or dismisses an info panel, or loads another scene. Settings sit in statics
 * shared across scenes: Loading.isAr, gy, and GameSettings.musicVolume, whose x sets the click
 * source btas and whose y sets the background source bgas. Start syncs the toggle buttons from
 * these statics each time the menu loads, and the sound and music choices are also saved to
 * PlayerPrefs. Scene changes first call the Android activity to move the ad view.
 */
using UnityEngine;
using System.Collections;


public class MenuCtrl : MonoBehaviour 
{
	/// <summary>
	/// Static, so the value survives scene loads; Start reads it to set gyBt, and the gyBt button
	/// flips it.
	/// </summary>
	public static bool gy = true;	
	public static bool isStart = true;
	public UIStateToggleBtn audioBt;
	public UIStateToggleBtn musicBt;
	public UIStateToggleBtn arBt;
	public UIStateToggleBtn gyBt;
	
	public Camera cam;
	
	public UIStateToggleBtn languageBt;
	
	public UIStateToggleBtn editBt;
	
	public PackedSprite nodeps;
	
	public UIPanel panel;
	public UIPanel[] panels;
	
	public GameObject blackBg;
	
	public AudioSource btas;
	public AudioSource bgas;
	
	bool ishelp;
	bool isbring;
	
	int selectItem;

	void Awake()
	{		
		if( isStart )
		{		
			isStart = false;
		}
	}
	
	/// <summary>
	/// For every toggle, state 0 means on and 1 means off. A volume shows as on only when it equals
	/// exactly 1.0f, so a value such as 0.5 displays as off.
	/// </summary>
	IEnumerator Start () 
	{
		if( Loading.isAr == true )
		{
			print( "isAr" );
			Loading.isAr = true;
			arBt.SetState(0);
		}
		else 
		{
			print( "NoAr" );
			Loading.isAr = false;
			arBt.SetState(1);
		}
		
		if( gy == true )
		{
			gyBt.SetState(0);
		}
		else 
		{
			gyBt.SetState(1);
		}
		
		selectItem = 0;
		
		StoreCtrl.ReSetWeapons();
	
		bgas.volume = GameSettings.musicVolume.y;
		
		bgas.Play();
		
		if( GameSettings.musicVolume.x == 1.0f )
			audioBt.SetState(0);
		else 
			audioBt.SetState(1);
	
		if( GameSettings.musicVolume.y == 1.0f )
			musicBt.SetState(0);
		else 
			musicBt.SetState(1);
	
		yield return new WaitForSeconds(3);
	}
	
	void setVolume()
	{
		bgas.volume = GameSettings.musicVolume.y;
	}

	/// <summary>
	/// btas takes its volume from x before the press is handled.
	/// </summary>
	public void MenuBt( string name ) 
	{
		btas.volume = GameSettings.musicVolume.x;
		
		switch( name )
		{
			// Flips the panel according to isbring. The other panel entries call this case first,
			// so an open panel is dismissed before they act.
			case "editbt":
				if( !isbring )
				{
					panel.BringIn();
					editBt.SetState(1);
				}
				else 
				{
					editBt.SetState(0);
					panel.Dismiss();
				}					
				isbring = !isbring;
				
				break;
			case "moreGame":
				
				MenuBt( "editbt" );
				
				Application.OpenURL("http://wapgame.189.cn");
				
				break;
				
			case "copyRight":
				
				MenuBt( "editbt" );
				
				panels[0].BringIn();
				
				break;
				
			case "companyInfor":
				
				MenuBt( "editbt" );
				
				panels[1].BringIn();
				
				break;
			
			case "developers":
				
				MenuBt( "editbt" );
				
				panels[2].BringIn();
				
				break;
				
			case "help":
				
				MenuBt( "editbt" );
				
				HelpCtrl.fromScene = "help";
				
				ShowUp();
				
				Application.LoadLevel( "Help" );				
				break;
				
				
			case "store":
				
				ShowDown();				
				Application.LoadLevel( "Store" );				
				break;


			// When HadShowHelp exists, because Help has already shown once, the game loads through
			// Loading with MainGame next. Otherwise Help opens with fromScene "play", so that its
			// last page offers a play button.
			case "PlayBt":			
			
				if( PlayerPrefs.HasKey( "HadShowHelp" ) )
				{
					ShowUp();
				
					Loading.NextScene = "MainGame";					
					Application.LoadLevel( "Loading" );
				}
				else 
				{
					ShowUp();
				
					HelpCtrl.fromScene = "play";				
					Application.LoadLevel( "Help" );
				}
				
				break;
				
			// The ToggleState result is only printed, and the state is then set from x. For
			// example, x = 1 sets state 1 and x = 0; any other x sets state 0 and x = 1. setVolume
			// reapplies only y to bgas.
			case "AudioBt":
				
				print( audioBt.ToggleState().ToString() );
				
				if( GameSettings.musicVolume.x == 1.0f )
				{
					print( "close" );
					
					audioBt.SetState(1);	
					
					GameSettings.musicVolume = new Vector2( 0, GameSettings.musicVolume.y );
					
					setVolume();
				}
				else 
				{
					print( "Open" );
					
					audioBt.SetState(0);
															
					GameSettings.musicVolume = new Vector2( 1.0f, GameSettings.musicVolume.y );
					
					setVolume();
				}

				PlayerPrefs.SetFloat( "AudioVolume", GameSettings.musicVolume.x );
				
				break;
			
			// State 0 marks AR on, and each press flips Loading.isAr together with the button.
			case "ArBt":
				
				if( Loading.isAr == false )
				{
					print( "IsAr" );
					
					arBt.SetState( 0 );
					
					Loading.isAr = true;
				}
				else 
				{
					print( "NoAr" );
					
					arBt.SetState( 1 );
					
					Loading.isAr = false;
				}
				
				break;
			
			case "gyBt":
				
				if( gy )
				{
					gyBt.SetState( 1 );
					
					
					gy = false;
					
					print( "CloseGy" );
				}
				else 
				{
					gyBt.SetState( 0 );					
					
					gy = true;
					
					print( "OpenGY" );
				}				
				
				break;
			
			
			case "LanguageBt":
				
				if( languageBt.ToggleState() == 0 )
				{
					Debug.Log( "China" );
				}
				else 
				{
					Debug.Log( "English" );
				}
				
				break;
			
			// Same scheme as AudioBt but on y, which is applied straight to bgas and saved as
			// MusicVolume.
			case "MusicBt":
				
				print( musicBt.ToggleState().ToString() );

				if( GameSettings.musicVolume.y == 1.0f )
				{
					print( "close" );
										
					musicBt.SetState(1);
					
					GameSettings.musicVolume = new Vector2( GameSettings.musicVolume.x, 0 );
					
					bgas.volume = GameSettings.musicVolume.y;
				}
				else 
				{
					musicBt.SetState(0);
					
					print( "Open" );
															
					GameSettings.musicVolume = new Vector2( GameSettings.musicVolume.x, 1.0f );
					
					bgas.volume = GameSettings.musicVolume.y;
				}				
				
				PlayerPrefs.SetFloat( "MusicVolume", GameSettings.musicVolume.y );				
				
				break;
				
			case "crback":
				panels[0].Dismiss();
				break;
				
			case "ciback":
				panels[1].Dismiss();
				break;
				
			case "devback":
				panels[2].Dismiss();
				break;
				
			case "helpback":				
			
				panels[3].Dismiss();
				ishelp = false;
				break; 
				
			
				
		}
	}
	
	void Update()
	{
		
	}
	
	/// <summary>
	/// Same JNI call pattern as HelpCtrl: ShowDown calls setAdViewBottom and ShowUp calls
	/// setAdViewTop.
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
