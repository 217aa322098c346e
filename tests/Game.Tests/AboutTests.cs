/*
 * Drives the About scene through Harness by typing button names, then checks where panels sit and
 * what the log records. A panel's transform x tells its state: 0 means shown and 800 means moved
 * out.
 */
using UnityEngine;
using Xunit;

public class AboutTests
{
	static float X(string panel) { return GameObject.Find(panel).transform.position.x; }

	[Fact]
	public void EachButtonOpensItsPanelAndBackReturnsToTheMenu()
	{
		Harness.Open("About");
		Assert.Equal(0f, X("AboutMenu"));
		string[] panels = { "RunCar", "SkinCar", "DoorCar", "AboutUs" };
		for (int i = 0; i < 4; i++)
		{
			// Buttons are numbered from 1, so i = 0 presses Bt1 and expects panels[0], RunCar, at
			// 0 while the menu moves to 800.
			Harness.Type("About Menu Bt" + (i + 1));
			Assert.Equal(800f, X("AboutMenu"));
			Assert.Equal(0f, X(panels[i]));
			Harness.Type("About Menu BackMenu");
			Assert.Equal(800f, X(panels[i]));
			Assert.Equal(0f, X("AboutMenu"));
		}
	}

	[Fact] // the car idles at 0.9 speed, plays its sounds and swaps its skins, and CloseAll puts them back
	public void TheCarPlaysSoundsAndSwapsSkins()
	{
		Harness.Open("About");
		RuningCar car = Harness.Get<RuningCar>("Car");
		Assert.Equal(0.9f, car.anim1["idle"].speed);
		Assert.True(car.anim1.IsPlaying("idle"));
		Assert.True(car.anim2.IsPlaying("carCheck"));
		// The log is matched as one block, so the six commands must print in exactly this order.
		// Carriage returns are dropped first so the newline-joined text can match.
		Harness.Type("Car Run1", "Car Run2", "Car Open1", "Car Open2", "Car Open3", "Car CloseAll");
		Assert.Contains("sound Wheels plays, volume 1\nsound Horn plays, volume 1\n"
			+ "texture Car0 = NewSkin0\nsound Switch plays, volume 1\ntexture Car1 = NewSkin1\nsound Switch plays, volume 1\n"
			+ "texture Car2 = NewSkin2\nsound Switch plays, volume 1\ntexture Car0 = Skin0\ntexture Car1 = Skin1\ntexture Car2 = Skin2", Harness.Log.Replace("\r", ""));
	}
}
