/*
 * Runs the end-of-run results screen. On start it formats the elapsed play time and picks a rating
 * tier from the headshot count. That tier scales the round's gold, which is added to the saved
 * total. It then fills the result labels and brings in four panels with timed pauses, playing the
 * rating animation and saving partway through. Menu takes button names and opens an external page,
 * loads another scene or dismisses a panel; the scene changes first call into the current Android
 * activity.
 */
using UnityEngine;
using System.Collections;

public class EndCtrl : MonoBehaviour {

	public AudioSource as1;
	public AudioSource as2;
	public UIPanel itunePanel;
	
	public UIPanel[] panels;
	public SpriteText[] endLabels;
	public PackedSprite evaluateSprite;
	
	/// <summary>
	/// Dispatches on the button name; "itune" and any unmatched name do nothing.
	/// </summary>
	public void Menu(string name)
	{
		switch (name) {
			case "share1":
				Application.OpenURL("http://guide.renren.com/guide");
			
			break;
			case "share2":
				Application.OpenURL("http://e.weibo.com/example_studio");
			break;
			case "share3":
				Application.OpenURL("http://t.qq.com/example_studio?pgv_ref=im.WBlog.guest&ptlang=2052");
			break;
			
			// ShowUp calls setAdViewTop on the activity before the main menu loads, while restart
			// and store call ShowDown (setAdViewBottom) instead.
			case "menu":
				ShowUp();
				Application.LoadLevel("MainMenu");
			break;
			
			case "restart":
				ShowDown();
				Application.LoadLevel("Loading");
				
			break;
			
			case "store":
				ShowDown();
				Application.LoadLevel("Store");
			
			break;
			case "itune":
			break;
			case "back":
				itunePanel.Dismiss();
			break;
		}
	}
	public static bool isShow = false;
	/// <summary>
	/// Runs as a coroutine so the panel reveals can be staggered; about 4.6 seconds pass between
	/// start and the last panel.
	/// </summary>
	IEnumerator Start () {
		print(GameSettings.game_Golds+"____GameGolds");
		print(GameSettings.allGolds+"____allGolds");
		// Splits usedTime into hours, minutes and seconds; for example 3725 gives h=1, m=125/60=2,
		// s=125%60=5, which the branches below format as "01:02:05".
		int h = (int)GameSettings.usedTime / 3600;
		int m = (int)(GameSettings.usedTime-h*3600) / 60;
		int s = (int)(GameSettings.usedTime-h*3600) % 60;
		print(h+":"+m+":"+s+":");
		string time = string.Empty;
		if (h > 9) {
			time += h.ToString()+":";
		} else if (h < 10 && h >= 0) {
			print("h"+h);
			time += "0"+h.ToString()+":";
		}
		print(time);
		if (m > 9) {
			time += m.ToString()+":";
		} else if(m < 10 && m > 0){
			time += "0"+m.ToString()+":";
		} else {
			time += "00:";
		}
		if (s > 9) {
			time += s.ToString();
		} else if (s < 10 && s > 0) {
			time += "0"+s.ToString();
		} else {
			time += "00";
		}
		int kk = 0;
		int getGolds = 0;
		// The headshot count sets the tier: under 10 pays 80% of game_Golds (kk=2), 10–19 pays
		// 100% (kk=1), 20–29 pays 110% (kk=0), 30 or more pays 130% (kk=3); for example 25
		// headshots with 200 gold pays 220.
		if (GameSettings.headShotNumInTime < 10) {
			kk = 2;
			getGolds = (int)(GameSettings.game_Golds*0.8f);
			GameSettings.allGolds += (int)(GameSettings.game_Golds*0.8f);
			print("kk==2");
		} else if (GameSettings.headShotNumInTime >= 10 &&GameSettings.headShotNumInTime < 20) {
			kk = 1;
			getGolds = GameSettings.game_Golds;
			GameSettings.allGolds += GameSettings.game_Golds;
			print("kk==1");
		} else if (GameSettings.headShotNumInTime >= 20 && GameSettings.headShotNumInTime < 30) {
			kk = 0;
			getGolds = (int)(GameSettings.game_Golds*1.1f);
			GameSettings.allGolds += (int)(GameSettings.game_Golds*1.1f);
			print("kk==0");
		} else if (GameSettings.headShotNumInTime >= 30) {
			kk = 3;
			getGolds = (int)(GameSettings.game_Golds*1.3f);
			GameSettings.allGolds += (int)(GameSettings.game_Golds*1.3f);
			print("kk==3");
		}
		as1.volume =GameSettings.musicVolume.y;
		as2.volume =GameSettings.musicVolume.y;
		as1.Play();
		as2.Play();
		// WaitForSeconds below uses scaled time, so at a timeScale of 0 the waits would never
		// finish.
		Time.timeScale = 1;
		endLabels[0].Text = GameSettings.headShotNumInTime.ToString();
		endLabels[1].Text = GameSettings.killMonNum.ToString();
		endLabels[2].Text = time;
		endLabels[3].Text = getGolds.ToString();
		endLabels[4].Text = GameSettings.game_Score.ToString();
		
		yield return new WaitForSeconds(2);
		
		panels[0].BringIn();
		
		yield return new WaitForSeconds(0.6f);

		
		panels[1].BringIn();
		
		yield return new WaitForSeconds(1.5f);
		// kk picks the rating animation chosen by the tier above.
		evaluateSprite.PlayAnim(kk);

		// Saves after allGolds was raised, so the reward is stored.
		GameSettings.SaveGame();
		
		panels[2].BringIn();
		yield return new WaitForSeconds(0.5f);
		panels[3].BringIn();
		print(GameSettings.game_Golds+"____GameGolds");
		print(GameSettings.allGolds+"____allGolds");
	}
	
	// Update is called once per frame
	void Update () {
	}

	
	
	/// <summary>
	/// Reaches the current Android activity through UnityPlayer and calls its setAdViewBottom; the
	/// using blocks release both Java references.
	/// </summary>
	void ShowDown() {
		Debug.Log("JiFei");
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call<int>("setAdViewBottom");
            }
        }
	}
	
	void ShowUp() {
		Debug.Log("JiFei");
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call<int>("setAdViewTop");
            }
        }
	}
}
