/*
 * Switches between a menu panel and four sub-panels. Start shows panels[0], and Menu maps a button
 * name to a step: "Bt1" to "Bt4" dismiss the menu and bring in panels[1] to panels[4], while
 * "BackMenu" returns to the menu, so panels needs at least five entries.
 */
using UnityEngine;


public class AboutCtrl : MonoBehaviour {


    public UIPanel[] panels;
  
	void Start () {
        panels[0].BringIn();
	}
    public void Menu(string name)
    {
        switch (name)
        {
            case "Bt1"://运行车模
                panels[0].Dismiss();
                panels[1].BringIn();
                break;
            case "Bt2"://换肤车模
                panels[0].Dismiss();
                panels[2].BringIn();
                break;
            case "Bt3"://开门车模
                panels[0].Dismiss();
                panels[3].BringIn();
                break;
            // The fourth button follows the same pattern and opens panels[4].
            case "Bt4":
                panels[0].Dismiss();
                panels[4].BringIn();
                break;
            case ("BackMenu"):
                {
                    // Only the first sub-panel found at exactly x == 0 is dismissed. If none sits
                    // there, the menu is still brought in.
                    if (panels[1].transform.position.x == 0)
                    { panels[1].Dismiss(); }
                    else if (panels[2].transform.position.x == 0)
                    {
                        panels[2].Dismiss();
                    }
                    else if (panels[3].transform.position.x == 0)
                    {
                        panels[3].Dismiss();
                    }
                    else if (panels[4].transform.position.x == 0)
                    {
                        panels[4].Dismiss();
                    }
                    panels[0].BringIn();
                }
                break;
        }

    }
	void Update () {
	
	}
}
