using UnityEngine;
using Xunit;

public class AboutTests
{
	static float X(string panel) { return GameObject.Find(panel).transform.position.x; }

	[Fact] // job 18
	public void EachButtonOpensItsPanelAndBackReturnsToTheMenu()
	{
		Harness.Open("About");
		Assert.Equal(0f, X("AboutMenu"));
		string[] panels = { "RunCar", "SkinCar", "DoorCar", "AboutUs" };
		for (int i = 0; i < 4; i++)
		{
			Harness.Type("About Menu Bt" + (i + 1));
			Assert.Equal(800f, X("AboutMenu"));
			Assert.Equal(0f, X(panels[i]));
			Harness.Type("About Menu BackMenu");
			Assert.Equal(800f, X(panels[i]));
			Assert.Equal(0f, X("AboutMenu"));
		}
	}

	[Fact] // the car idles at 0.9 speed, plays its sounds and swaps its skins
	public void TheCarPlaysSoundsAndSwapsSkins()
	{
		Harness.Open("About");
		RuningCar car = Harness.Get<RuningCar>("Car");
		Assert.Equal(0.9f, car.anim1["idle"].speed);
		Assert.True(car.anim1.IsPlaying("idle"));
		Assert.True(car.anim2.IsPlaying("carCheck"));
		Harness.Type("Car Run1");
		Assert.True(car.audios[0].isPlaying);
		Assert.False(car.audios[1].isPlaying);
		Harness.Type("Car Run2");
		Assert.True(car.audios[1].isPlaying);
		Assert.False(car.audios[2].isPlaying);
		for (int i = 0; i < 3; i++)
		{
			Harness.Type("Car Open" + (i + 1));
			Assert.Equal("NewSkin" + i, car.carMt[i].mainTexture.name);
		}
		Assert.True(car.audios[2].isPlaying);
		Harness.Type("Car CloseAll");
		for (int i = 0; i < 3; i++)
			Assert.Equal("Skin" + i, car.carMt[i].mainTexture.name);
	}
}
