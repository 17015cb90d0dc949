using UnityEngine;
using Xunit;

public class StartTests
{
	// The start command's first screen: StartMenu built and loaded, the boot objects run, the tables read, the menu shown.
	[Fact]
	public void theGameStartsAtTheMenu()
	{
		string first = Play.fresh();

		Assert.DoesNotContain("error", first);
		Assert.Equal("scene StartMenu\n", Play.run("scene"));
		Assert.NotNull(DontDestroyObj.ddo);
		Assert.True(DontDestroyObj.ddo.audio.isPlaying);
		Assert.NotNull(StartLoading.sl);
		Assert.Equal(CalControl.maxLevel, CSVDataInfo.GetInstance.LvlInfo.Count);
		string menu = Play.run("show");
		Assert.Contains("label UI Root/title: " + CSVDataInfo.GetInstance.TextInfosLanguage[0], menu);
		Assert.Contains("button buttons/goNextLevel", menu);
		Assert.Contains("toggle MenuUICtrl/myMusic off", menu);
	}
}
