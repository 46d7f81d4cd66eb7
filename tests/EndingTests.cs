/*
 * Plays the EndingSequence level in its own process and checks that the story texts appear in
 * order. A valid email must end up in p0_i_65, with p0_b_64 set to 1, before the map loads. An
 * early tap must show no later page, and a malformed address must store nothing.
 */
using System;
using System.Linq;
using Xunit;

public class EndingTests
{
	/// <summary>
	/// Seven six-second waits, each followed by a centre tap, then one last wait; both full runs
	/// start with it before tapping into the email field.
	/// </summary>
	static readonly string Steps = string.Concat(Enumerable.Repeat("wait 6000;tap .5 .5;", 7)) + "wait 6000;";

	[Fact]
	public void EndingTellsTheStoryTakesTheEmailAndReturnsToTheMap()
	{
		Run run = new Run("EndingSequence", Steps + "tap .5 .6;type me@example.com;tap .5 .71;wait 500;tap .75 .22;wait 500;tap .5 .5;wait 500");
		string[] story = { "Without warning, Uncle Morty", "Quick as could be", "Morty grappled the alien", "Before you can stop him",
			"He must have needed me", "Once both Morty and the alien" };
		int at = 0;
		foreach (string text in story) {
			at = run.output.IndexOf("text " + text, at);
			Assert.True(at >= 0, text);
		}
		Assert.Equal("me@example.com", run.Pref("p0_i_65"));
		Assert.Equal("1", run.Pref("p0_b_64"));
		Assert.EndsWith("level Map\nlog click at 0.5, 0.5\ntext 5000\nquit\n", run.output);
	}

	[Fact]
	public void EndingIgnoresTapsWhileMovingAndRefusesABadEmail()
	{
		Run early = new Run("EndingSequence", "wait 1000;tap .5 .5;wait 1000");
		Assert.DoesNotContain("Quick as could be", early.output);

		Run bad = new Run("EndingSequence", Steps + "tap .5 .6;type me@example;tap .5 .71;wait 500;tap .75 .22;wait 500;tap .5 .5;wait 500");
		Assert.Null(bad.Pref("p0_i_65"));
		Assert.Null(bad.Pref("p0_b_64"));
		Assert.Contains("level Map", bad.output);
	}
}
