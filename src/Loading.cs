/*
 * When NextScene is "MainGame", calls the Android setAdViewBottom method and loads MainGame2
 * asynchronously; any other value does nothing.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	public static bool isAr;
	public static string NextScene = null; //开启过场动画
 
    void Start()
    {
		if(NextScene == "MainGame")
		{
		ShowDown();
        Application.LoadLevelAsync("MainGame2");
		}
		
    }
	void ShowDown()
	{
		Debug.Log("JiFei");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call<int>("setAdViewBottom");
			}
		}
	}
}
