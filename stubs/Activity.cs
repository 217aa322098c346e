// Stand-in for the game's Android activity, which shows the ad banner and asks for payment.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();
	}

	public class UnityPlayerActivity
	{
		public int setAdViewTop()
		{
			Debug.Log("ad banner at top");
			return 0;
		}

		public int setAdViewBottom()
		{
			Debug.Log("ad banner at bottom");
			return 0;
		}

		/// <summary>The payment prompt: this stand-in always answers unpaid, sending DX "0" to the object DXCtrl.</summary>
		public int FromUnityCall(string message)
		{
			Debug.Log("payment prompt: " + message);
			GameObject dx = GameObject.Find("DXCtrl");
			if (dx != null)
				dx.SendMessage("DX", "0");
			return 0;
		}
	}
}
