using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using UnityEngine;

/// <summary>
/// Reports usage to a tracking server, keyed by the app name followed by the device MAC address.
/// </summary>
public class quaverixsSDK : MonoBehaviour
{
    string uPhoneNum, uIMSI, uIPAdrs, appName;
    private string price = "7";
    private string URL_Login = "http://www.salestrack.example/trackSales/Sale";
    private string URL_ADClick = "http://www.salestrack.example/track/Sale/Sale/adclick.shtml?&gnmacaddr=";
    private string URL_UseTimes = "http://www.salestrack.example/track/Sale/Sale/usetimes.shtml?&gnmacaddr=";
    private string URL_Profits = "http://www.salestrack.example/track/Sale/Sale/profits.shtml?&gnmacaddr=";
    string gNameAndMac = null;
    /// <summary>
    /// Static copy of gNameAndMac, read by DXCtrl.Send. It stays null until GetMac finds an
    /// address.
    /// </summary>
    public static string gnam;
    // Use this for initialization  
    void Start()
    {
        appName = "无人生还";
        StartCoroutine(InitData());
    }

    public System.Collections.IEnumerator HadProfits()
    {
        string url1 = URL_Profits + gnam + "&profit=" + price;
        WWW www = new WWW(url1);
        yield return www;
    }

    public System.Collections.IEnumerator Login(string gtype, string gplatform)
    {
        // uphone and smkimsi are always sent empty. A null uIPAdrs concatenates as an empty
        // string.
        string url = "&uphone=" + "&smkimsi=" + "&uipadrr=" + uIPAdrs + "&gtype=" + gtype + "&gplatform=" + gplatform + "&gnmacaddr=" + gNameAndMac + "&profit=0";
        string loginurl = URL_Login + "?gname=" + appName + url;
        Debug.Log(loginurl);

        WWW www = new WWW(loginurl);
        yield return www;

        Debug.Log(www.text);
    }

    public System.Collections.IEnumerator AdClick()
    {
        yield return 0;
    }

    public System.Collections.IEnumerator UseTimes()
    {
        string currentdate = DateTime.Now.ToString();
        
        Debug.Log(currentdate);
        // The timestamp follows the current culture's format, so it is escaped to keep spaces and
        // slashes valid in the query.
        WWW www = new WWW(URL_UseTimes + gNameAndMac + "&usetime=" + Uri.EscapeDataString(currentdate));  //用在线时长
        yield return www;
      
        
    }

    public System.Collections.IEnumerator GetUserPhoneNumber()
    {
        yield return 0;
    }

    public void GetMac()
    {
        string macadd = string.Empty;
        NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
        foreach (NetworkInterface ni in nis)
        {
            PhysicalAddress address = ni.GetPhysicalAddress();
            // Interfaces without a hardware address are skipped. The loop never breaks, so the
            // last address found wins.
            if (address.ToString() != String.Empty)
            {
                macadd = address.ToString();
         
                gNameAndMac = appName + macadd;
                gnam = gNameAndMac;
                
            }
            
        }
        Debug.Log(macadd);
    }

    public System.Collections.IEnumerator GetIPAddr()
    {

        string url = "http://automation.whatismyip.com/n09230945.asp";
        WWW www = new WWW(url);
        yield return www;
        // An empty reply leaves uIPAdrs unchanged.
        if (www.text != null && www.text != String.Empty)
        {
            uIPAdrs = www.text;
        }
        Debug.Log(www.text);
    }

    public System.Collections.IEnumerator CountTimer()
    {
        yield return 0;
    }

    public System.Collections.IEnumerator InitData()
    {
        // Runs synchronously, so gNameAndMac is set before UseTimes builds its URL.
        GetMac();
        StartCoroutine("GetIPAddr");
        StartCoroutine("UseTimes");
        // Gives GetIPAddr four seconds. If the lookup is slower, Login sends an empty IP field.
        yield return new WaitForSeconds(4);
        StartCoroutine(Login("0", "3"));  //0安卓 1 苹果
    }


}
