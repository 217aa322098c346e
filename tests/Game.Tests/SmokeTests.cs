using Xunit;

public class SmokeTests
{
	[Fact]
	public void PlayFromTheMenuGoesThroughHelpTheFirstTime()
	{
		Harness.Open("MainMenu");
		Harness.Type("Menu MenuBt PlayBt");
		Assert.Equal("Help", Harness.Scene);
		Assert.Contains("ad banner at top", Harness.Log);
	}
}
