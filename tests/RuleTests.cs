using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: score, result buttons, charges and the clock.</summary>
public class RuleTests
{
	/// <summary>Wins at once, as Detection does on the truck's spot, and returns the level's stored cash.</summary>
	static int WinCash(int scene, int life)
	{
		Game.Started(scene, "pref carscore 7", "wait 0.5");
		GamePlayScript.life = life;
		Game.Find("GamePlay").SendMessage("SetGameOverWithCrash", 1);
		return PlayerPrefs.GetInt("cash_level" + (scene - 4));
	}

	[Fact]
	public void ScoreIsLevelTimeAndCarWithALifeBonusAfterTheFirstFiveLevels()
	{
		// One second played of a 30 s worst time: q = 29 / 60 * 100 = 48.
		Assert.Equal((100 + 48 + 7) * 10, WinCash(4, 1));
		Assert.Equal((600 + 48 + 100 + 7) * 10, WinCash(9, 5));
		Assert.Equal((600 + 48 + 50 + 7) * 10, WinCash(9, 2));
		Assert.Equal((600 + 48 + 25 + 7) * 10, WinCash(9, 0));
	}

	[Fact]
	public void NextIsHiddenOnlyOnTheLastLevel()
	{
		WinCash(22, 3);
		Assert.True(Game.Find("Next").activeSelf);
		WinCash(23, 3);
		Assert.False(Game.Find("Next").activeSelf);
	}

	[Fact]
	public void MoneyIsChargedOnlyAboveFiveHundredCashAndNotWhenParked()
	{
		Game g = Game.Started();
		PlayerPrefs.SetInt("cash", 500);
		Game.Play.CalculateMoney();
		Assert.Equal(500, PlayerPrefs.GetInt("cash"));
		Assert.False(Game.Find("CashPopup").activeSelf);
		PlayerPrefs.SetInt("cash", 501);
		Game.Play.CalculateMoney();
		Assert.Equal(1, PlayerPrefs.GetInt("cash"));
		Assert.Contains("text CashPopup \"-500\"", g.Screen);
		g.Run("wait 1.5");
		Assert.False(Game.Find("CashPopup").activeSelf);
		PlayerPrefs.SetInt("cash", 900);
		Detection.carIsParked = true;
		Game.Play.CalculateMoney();
		Assert.Equal(900, PlayerPrefs.GetInt("cash"));
	}

	[Fact]
	public void TheClockDoesNotRunOutWhilePaused()
	{
		Game g = Game.Started(Scenes.FirstLevel, "wait 248.5", "click 760 398", "wait 10");
		Assert.False(GamePlayScript.isGameOver);
		g.Run("click 290 180", "wait 1");
		Assert.Contains("sprite GameOverDialogue GamePlay/timeup", g.Screen);
	}
}
