using UnityEngine;
using System.Collections;
using System.Net.NetworkInformation;

/// <summary>
/// Gates play behind a purchase. haveBuy is kept in PlayerPrefs: -1 means never billed, 0 refused,
/// 1 bought.
/// </summary>
public class DXCtrl : MonoBehaviour
{

    private float tt;
    /// <summary>
    /// Static, so it outlives scene loads, but every Start reloads it from PlayerPrefs.
    /// </summary>
    public static int haveBuy = -1;//-1未计费   0未购买   1购买
    public static int haveTime;
    /// <summary>
    /// Seconds of unpaid play. It is never reset, so it keeps counting across scenes.
    /// </summary>
    public static float haveRunTime;

    /// <summary>
    /// Keeps Update from calling DXX on every frame after the limit. It is never cleared.
    /// </summary>
    private bool checking;


    void Start()
    {


        tt = Time.time;

        //从ＰＰ　中判断是否授权过
        if (PlayerPrefs.HasKey("haveBuy"))
        {
            haveBuy = PlayerPrefs.GetInt("haveBuy");
        }
        else
        {
            haveBuy = -1;
        }

        // -1 waits for the timer in Update and 0 prompts again at once.
        if (haveBuy == -1)
        {
        }
        else if (haveBuy == 0)
        {//未开通，计费
            DXX();
        }


    }


    void Update()
    {
        //计费
        if (haveBuy == -1)
        {
            haveRunTime += Time.deltaTime;

            if (haveRunTime >= 300 && !checking)
            {
                checking = true;
                DXX();
            }

        }

    }

    void DXX()
    {
        Debug.Log("JiFei");

        //引入  包  插件  类   表示  unity 里面  安卓对象
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Paused until the Java side answers through DX, which is the only place that
                // resumes.
                Time.timeScale = 0;
                int i = (int)jo.Call<int>("FromUnityCall", "this is a message");  
            }
        }

    }

    //接收 按钮的回调   i==1 确认支付完成　　i==0　　确认未完成
    // please get this delegate message
    public void DX(string i)
    {
        Time.timeScale = 1;
        print("call unity dx i == " + i);

        if (i == "1")  //开通成功
        {
            haveBuy = 1;
            PlayerPrefs.SetInt("haveBuy", 1);
        }
        else  if (i == "0")  //开通失败
        {
            // haveBuy stays 0 after a refusal, so the next Start prompts again.
            ShowUp();
            haveBuy = 0;
            Application.LoadLevel("MainMenu");
            PlayerPrefs.SetInt("haveBuy", 0);

        }

    }

    System.Collections.IEnumerator Send()
    {
        string url1 = "http://www.salestrack.example/track/Sale/Sale/profits.shtml?&gnmacaddr=" + quaverixsSDK.gnam + "&profit=7";
        WWW www = new WWW(url1);
        yield return www;

    }

    private void ShowUp()
    {
        Debug.Log("JiFei");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                int i = (int)jo.Call<int>("setAdViewTop"); 
            }
        }
    }
}
