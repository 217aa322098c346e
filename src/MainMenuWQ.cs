using UnityEngine;

public class MainMenuWQ : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ShowUp ();
	}

	/// <summary>
	/// Each time the scene starts, asks the Android activity to put its ad view at the top.
	/// </summary>
	void ShowUp()
	{
		Debug.Log("JiFei");
		
		//引入  包  插件  类   表示  unity 里面  安卓对象
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call<int>("setAdViewTop");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
