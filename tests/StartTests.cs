/*
 * Drives levels through Run with a level name, a semicolon-separated command string and optional
 * newline-separated preference lines, then checks the output text and the stored preferences.
 */
using System;
using Xunit;

public class StartTests
{
	[Fact]
	public void LaunchCountsOneOpenADayAndLoadsTheMap()
	{
		string today = DateTime.Now.ToString("MM/dd/yyyy");
		Run first = new Run("Start", "");
		Assert.Contains("level Map", first.output);
		Assert.Equal("1", first.Pref("appOpens"));
		Assert.Equal(today, first.Pref("lastOpen"));

		// A second launch on the same date keeps appOpens at 1.
		Run again = new Run("Start", "", "appOpens=1\nlastOpen=" + today);
		Assert.Equal("1", again.Pref("appOpens"));

		// An older lastOpen date counts as a new day, so the count goes from 1 to 2.
		Run nextDay = new Run("Start", "", "appOpens=1\nlastOpen=01/01/2000");
		Assert.Equal("2", nextDay.Pref("appOpens"));

		// Once reviewPromptShown is set, appOpens is never written, but the Map still loads.
		Run reviewed = new Run("Start", "", "reviewPromptShown=1");
		Assert.Null(reviewed.Pref("appOpens"));
		Assert.Contains("level Map", reviewed.output);
	}

	[Fact]
	public void ActivationIsRefusedAndTheGameQuits()
	{
		Run run = new Run("Activation", "");
		Assert.Equal("level Activation\nquit\n", run.output);
		Assert.DoesNotContain("CashierScreen", run.output);
	}

	[Fact]
	public void ReviewPromptShowsItsLabelsAndButtons()
	{
		Run run = new Run("Review", "tap 0.3 0.72;wait 100;tap 0.6 0.72");
		Assert.Contains("text User reviews help us develop outstanding apps.", run.output);
		Assert.Contains("text Would you like to review this game?", run.output);
		string[] lines = run.output.Split('\n');
		Assert.Equal("level Carousel is not part of this game", lines[3]);
	}
}
