/*
 * Each test seeds saved statics such as best score and games played, launches the game, then
 * drives it through the shared Launch, Play, Hit, Advance and Wait helpers and checks static or
 * singleton state. Seeding comes before Launch because the checked values are derived at launch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, related cases grouped.</summary>
public class RuleTests : GameTest
{
	[Theory]
	[InlineData(50, 10, "100000000000")]
	[InlineData(51, 11, "111000000000")]
	[InlineData(349, 49, "111111000000")]
	[InlineData(650, 500, "111111111111")]
	public void UnlocksFollowBestScoreAndGamesPlayed (int best, int games, string unlocked)
	{
		StaticVariables.iBestScore = best;
		StaticVariables.iTotalGamesPlayed = games;
		Launch();
		Assert.Equal(unlocked, StaticVariables.str_CharacterUnlockedState);
		// The new-character marker shows exactly when anything beyond the first character is
		// unlocked.
		Assert.Equal(unlocked != "100000000000", UI.obj_NewCharacterIndication.activeSelf);
	}

	[Theory]
	[InlineData(0, 0, 0.2f)]
	[InlineData(60, 0, 0.22f)]
	[InlineData(260, 0, 0.38f)]
	[InlineData(260, 200, 0.38f)]
	public void PathSteepnessGrowsWithBestAndCurrentScore (int best, int score, float minimum)
	{
		StaticVariables.iBestScore = best;
		Launch();
		Assert.Equal(minimum, StaticVariables.f_MiniVariationVal);
		StaticVariables.i_ScoreVal = score;
		Advance(-30);
		var path = PathManager.Instance._pathObjectsWithPos;
		// Largest vertical step between neighbouring path objects, which needs at least two
		// objects.
		float steepest = Enumerable.Range(1, path.Count - 1).Max(i => System.Math.Abs(path[i].position.y - path[i - 1].position.y));
		// For best 260 and score 200 this allows 0.19 up to min(0.75, 1.38) = 0.75.
		Assert.InRange(steepest, minimum * 0.5f, System.Math.Min(0.75f, minimum + score / 200f));
	}

	[Fact]
	public void StreaksRiseToTheirCapsAndReset ()
	{
		Launch();
		Play();
		Assert.Equal(new[] { 5, 6, 7, 8, 8 }, Enumerable.Range(0, 5).Select(i => Hit("InnerCollier")));
		Assert.Equal(new[] { 3, 4, 5, 6, 6 }, Enumerable.Range(0, 5).Select(i => Hit("OuterCollier")));
		// Inner had reached 8; the outer hits brought it back to 5.
		Assert.Equal(5, Hit("InnerCollier"));
	}

	[Fact]
	public void AMissedTargetResetsTheStreaks ()
	{
		Launch();
		Play();
		Assert.Equal(3, Hit("OuterCollier"));
		// Passing 10 units beyond the target without hitting it leaves the next outer hit at 3
		// rather than 4.
		Advance(Ahead("Target").position.x - 10);
		Assert.Equal(3, Hit("OuterCollier"));
	}

	[Fact]
	public void NewBestIsAnnouncedOncePerGame ()
	{
		StaticVariables.iBestScore = 3;
		Launch();
		Play();
		Hit("OuterCollier");
		Assert.Equal("NEW BEST", UI.txt_Apprecation.text);
		Wait(1.2f);
		Assert.False(UI.txt_Apprecation.gameObject.activeSelf);
		Hit("OuterCollier");
		Assert.False(UI.txt_Apprecation.gameObject.activeSelf);
	}

	[Fact]
	public void ColourChangersAreRecycledOnALongRun ()
	{
		Launch();
		Play();
		for (float x = -5; x > -200; x -= 1)
			Advance(x);
		// Across about 195 steps the path stays at 40 objects.
		Assert.Equal(40, PathManager.Instance._pathObjectsWithPos.Count);
	}
}
