/*
 * Xunit tests, one for each job, each drive a fresh scene through the GameTest helpers. Launch
 * builds the scene and runs one second, then clicks, touches, flights with gravity off and waits
 * stand in for the player. Assertions read StaticVariables, UI objects, and what Printed captures
 * from the console, where the stubs write sounds, ads, opened URLs and service calls. Since the
 * tests share static state, GameTest turns off parallel runs and resets prefs, score and random
 * seed before each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, as SCOPE.md lists them.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void LaunchOpensTheMenuOverTheHangingPlayer ()
	{
		// Wrapping Launch in Printed captures the first second, which must include the menu music
		// and the banner.
		string printed = Printed(() => Launch());
		Assert.Equal(e_GAME_STATE.Menu, StaticVariables.mGameState);
		Assert.True(UI.obj_Menu.activeSelf);
		Assert.Equal(0, UI.fadeAlpha.alpha);
		Assert.Equal("0", UI.txt_BestScoreMenu.text);
		Assert.Equal("Character1", UI.img_SelectedCharacter.sprite.name);
		Assert.Equal("SoundOn", UI.img_Sound.sprite.name);
		Assert.Equal("Sign In", UI.str_SignIn.text);
		Assert.Contains("Sound: playing MenuMusic", printed);
		Assert.InRange(SoundsHandler.Instance.GetComponent<AudioSource>().volume, 0.1f, 0.5f);
		Assert.Contains("Ads: banner shown", printed);
		// In the menu the player already hangs from a joint, before any touch.
		Assert.NotNull(Player.GetComponent<DistanceJoint2D>());
	}

	[Fact]
	public void PlayStartsAGameAfterAShortDelay ()
	{
		Launch();
		Color before = UI.obj_Colorchange[0].GetComponent<Renderer>().sharedMaterial.color;
		// Only the click itself is captured, so the music change and the hidden banner must happen
		// at once, not on a later frame.
		string printed = Printed(() => Click("Play"));
		Assert.True(UI.obj_InGame.activeSelf && !UI.obj_Menu.activeSelf && UI.obj_Instruction.activeSelf);
		Assert.NotEqual(before, UI.obj_Colorchange[0].GetComponent<Renderer>().sharedMaterial.color);
		Assert.Equal(1, StaticVariables.iTotalGamesPlayed);
		Assert.Contains("Sound: playing Theme1Music", printed);
		Assert.Contains("Ads: banner hidden", printed);
		// The state passes through None and reaches GamePlay more than 0.1 s but no more than 0.2
		// s after the click.
		Wait(0.1f);
		Assert.Equal(e_GAME_STATE.None, StaticVariables.mGameState);
		Wait(0.1f);
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		// The instruction panel must hide by itself within 5 s of play.
		Wait(5);
		Assert.False(UI.obj_Instruction.activeSelf);
	}

	[Fact]
	public void PressShootsTheRopeOntoThePathAndReleaseLetsGo ()
	{
		Launch();
		Play();
		// Releasing first removes the menu's joint, so the next press is seen to make a new one.
		Touch(false);
		Assert.Null(Player.GetComponent<DistanceJoint2D>());
		int score = StaticVariables.i_ScoreVal;
		string printed = Printed(() => Touch(true));
		Assert.NotNull(Player.GetComponent<DistanceJoint2D>());
		// Each rope shot scores one point.
		Assert.Equal(score + 1, StaticVariables.i_ScoreVal);
		Assert.Contains("Sound: Rope1", printed);
		Vector3 anchor = Player.obj_hitPoint.transform.position;
		// The rope's anchor must be the hit position of one of the laid path pieces.
		Assert.Contains(PathManager.Instance._pathObjectsWithPos, p => p.GetComponent<HitPointCreationObject>()._hitPosition.position.Equals(anchor));
		// The line renderer's end follows the anchor one frame later, so a frame runs before the
		// check.
		Engine.Frame();
		Assert.Equal(anchor, Player.GetComponent<LineRenderer>().GetPosition(1));
	}

	[Fact]
	public void PathIsLaidRightToLeftAndRecycledBehindThePlayer ()
	{
		Launch();
		var path = PathManager.Instance._pathObjectsWithPos;
		// Forty pieces lie from x 2 down to -17.5, a spacing of (2 + 17.5) / 39 = 0.5, laid right
		// to left.
		Assert.Equal(40, path.Count);
		Assert.Equal(2f, path[0].position.x);
		Assert.Equal(-17.5f, path[39].position.x);
		// Moving to -6 shifts the first piece from 2 to -3.5, which is 11 steps of 0.5, while the
		// count stays 40, so as many pieces are added ahead as are dropped behind.
		Advance(-6);
		Assert.Equal(40, path.Count);
		Assert.Equal(-3.5f, path[0].position.x);
		Assert.Equal(-22.5f, Ahead("Target").position.x);
		Advance(-26);
		// After moving to -26, -32.5 is the only target left at negative x; those behind the
		// player are gone.
		Assert.Equal(new[] { -32.5f }, Live("Target").Select(t => t.transform.position.x).Where(x => x < 0));
		Assert.Equal(-35f, Ahead("ColorChanger").position.x);
		Advance(-40);
		// After moving to -40, the changer at -35, now behind, must be gone.
		Assert.DoesNotContain(Live("ColorChanger"), c => c.transform.position.x < 0);
	}

	[Fact]
	public void TargetsAndColourChangersScore ()
	{
		// A best of 3 makes the first 5 points a new best, so "NEW BEST" joins the allowed
		// appreciation texts.
		StaticVariables.iBestScore = 3;
		Launch();
		Play();
		// Inner ring gives 5, outer ring 3, and a colour changer 10 plus a new colour.
		Assert.Equal(5, Hit("InnerCollier"));
		Assert.Contains(UI.txt_Apprecation.text, UI.string_apprecation.Append("NEW BEST"));
		Assert.Equal("+5", UI.txt_ScoreFade.text);
		Assert.Equal(3, Hit("OuterCollier"));
		Color before = UI.obj_Colorchange[0].GetComponent<Renderer>().sharedMaterial.color;
		Transform changer = Ahead("ColorChanger");
		int score = StaticVariables.i_ScoreVal;
		Fly(changer.position);
		Assert.Equal(score + 10, StaticVariables.i_ScoreVal);
		Assert.NotEqual(before, UI.obj_Colorchange[0].GetComponent<Renderer>().sharedMaterial.color);
	}

	[Fact]
	public void TouchingFireOffersOneReviveWithACountdown ()
	{
		Launch();
		Play();
		// A first death offers a revive; at 2 s the countdown reads "3" with the fill about half.
		Die();
		Assert.Null(Player.GetComponent<DistanceJoint2D>());
		Assert.Equal(e_GAME_STATE.Resume, StaticVariables.mGameState);
		Assert.True(UI.obj_Resume.activeSelf);
		Wait(2);
		Assert.Equal("3", UI.txt_ResumeTimer.text);
		Assert.InRange(UI.img_ResumeTimer.fillAmount, 0.45f, 0.55f);
		// Right after the revive, a death leaves the game in GamePlay; 2 s later a death goes
		// straight to the game-over panel, since a game offers one revive.
		Click("Yes");
		Die();
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Wait(2);
		Die();
		Assert.True(UI.obj_LF.activeSelf);
		Assert.False(UI.obj_Resume.activeSelf);
	}

	[Fact]
	public void ReviveResumesBelowTheAnchorOrEndsTheGame ()
	{
		Launch();
		Play();
		Die();
		// Accepting shows a rewarded video and resumes at once.
		string printed = Printed(() => Click("Yes"));
		Assert.Contains("Ads: rewarded video shown", printed);
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.False(UI.obj_Resume.activeSelf);
		Wait(0.2f);
		Assert.NotNull(Player.GetComponent<DistanceJoint2D>());
		// After 0.2 s the player hangs again, 1.5 below the anchor, to one decimal.
		Assert.Equal(Player.obj_hitPoint.transform.position.y - 1.5f, Player.transform.position.y, 1);

		// A new game after going back to the menu offers the revive again; left unanswered for 5
		// s, it ends in the game-over panel.
		GameOver();
		Click("Menu");
		Wait(1);
		Play();
		Die();
		Wait(5);
		Assert.True(UI.obj_LF.activeSelf);
	}

	[Fact]
	public void GameOverCountsTheScoreUpAndAsksToRate ()
	{
		// With two games already played, this game is the third.
		StaticVariables.iTotalGamesPlayed = 2;
		Launch();
		// Signing in lets the leaderboard show the submitted best score later.
		Click("SignIn");
		Play();
		StaticVariables.i_ScoreVal = 7;
		string printed = Printed(() => GameOver());
		Assert.Equal(7, StaticVariables.iBestScore);
		Assert.Contains("Ads: interstitial shown", printed);
		Assert.Equal("7", UI.txt_LFBestScore.text);
		// The game-over score counts up: between 1 and 6 at first, and 7 after 0.6 s.
		Assert.InRange(int.Parse(UI.txt_LFscoreVal.text), 1, 6);
		Wait(0.6f);
		Assert.Equal("7", UI.txt_LFscoreVal.text);
		Assert.True(UI.obj_Rate.activeSelf);
		Assert.Equal(AdsManager.Instance.rateMessage, UI.txt_Rate.text);
		// Rate opens the store page and marks the game rated; the rate panel then closes within
		// 0.6 s.
		Assert.Contains("Application: opened " + ExternalInterfaceHandler.Instance.str_StoreURL, Printed(() => Click("Rate")));
		Assert.True(AdsManager.Instance.IsRated);
		Wait(0.6f);
		Assert.False(UI.obj_Rate.activeSelf);
		Click("Menu");
		Wait(1);
		Assert.Equal(e_GAME_STATE.Menu, StaticVariables.mGameState);
		Assert.Equal("0", UI.txt_Score.text);
		Assert.Equal("7", UI.txt_BestScoreMenu.text);
		Assert.Contains("leaderboards: leaderboard_best_score 7", Printed(() => Click("Leaderboard")));
	}

	[Fact]
	public void RetryStartsANewGameFromZero ()
	{
		Launch();
		Play();
		// The outer ring makes the score 3, so Retry is seen to reset it to 0 and count a second
		// game.
		Hit("OuterCollier");
		GameOver();
		Click("Retry");
		Wait(0.5f);
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.False(UI.obj_LF.activeSelf);
		Assert.Equal(0, StaticVariables.i_ScoreVal);
		Assert.Equal("0", UI.txt_Score.text);
		Assert.Equal(2, StaticVariables.iTotalGamesPlayed);
		Assert.Equal(40, PathManager.Instance._pathObjectsWithPos.Count);
		// Score is set equal to the best, so the next hit beats it and plays the high score sound.
		StaticVariables.i_ScoreVal = StaticVariables.iBestScore;
		Assert.Contains("Sound: HighScore", Printed(() => Hit("OuterCollier")));
	}

	[Fact]
	public void CharactersAreSelectedOrShowTheirCondition ()
	{
		// One digit for each of the twelve characters; only the first two are unlocked, and a
		// locked one shows at alpha 0.3.
		StaticVariables.str_CharacterUnlockedState = "110000000000";
		// With 2048 MB of graphics memory the glow is on, so its spread can be checked after
		// selecting.
		SystemInfo.graphicsMemorySize = 2048;
		Launch();
		Click("Characters");
		Wait(0.5f);
		Assert.Equal(new[] { 1f, 1f, 0.3f }, UI._AllCharacters.Take(3).Select(c => c.alpha));
		Click("3");
		Assert.Equal("Play 0/10 games", UI.txt_UnlockCondition.text);
		Assert.Equal("Character3", UI.img_UnlockCharacterImg.sprite.name);
		Wait(0.5f);
		Click("4");
		// Button "4" shows the fixed condition at index 3, unlike character 3, whose condition
		// counts games.
		Assert.Equal(UI.str_UnlockConditions[3], UI.txt_UnlockCondition.text);
		Wait(0.5f);
		Click("OK");
		Assert.False(UI.obj_UnlockCharacters.activeSelf);
		Assert.Contains("Application: opened " + ExternalInterfaceHandler.Instance.str_MoreGamesURL, Printed(() => Click("MoreGames")));
		Click("2");
		Assert.Equal(2, StaticVariables.iSelectedCharacter);
		Assert.Equal("Character2", UI.img_SelectedCharacter.sprite.name);
		Assert.Equal(new[] { false, true, false }, Player.obj_Characters.Take(3).Select(c => c.activeSelf));
		Assert.Equal(0.2f, Player._glow.BlurSpreadInner);
		Wait(0.5f);
		Assert.Equal(e_GAME_STATE.Menu, StaticVariables.mGameState);
	}

	[Fact]
	public void OpeningTheMenuUnlocksCharactersAndSubmitsAchievements ()
	{
		// A best of 120 with 12 games played must unlock characters 3 and 4 on launch, showing
		// Character4 and the new-character mark.
		StaticVariables.iBestScore = 120;
		StaticVariables.iTotalGamesPlayed = 12;
		Launch();
		Assert.Equal("111100000000", StaticVariables.str_CharacterUnlockedState);
		Assert.True(UI.obj_CharactersUnlocked.activeSelf && UI.obj_NewCharacterIndication.activeSelf);
		Assert.Equal("Character4", UI.img_CharactersUnlocked.sprite.name);
		Click("OK");
		Assert.False(UI.obj_CharactersUnlocked.activeSelf);
		Click("SignIn");
		Click("Characters");
		Wait(0.5f);
		// Opening the characters screen clears the new-character mark.
		Click("Back");
		Wait(0.5f);
		Assert.False(UI.obj_NewCharacterIndication.activeSelf);
		Assert.EndsWith("achievements: achievement_0, achievement_1, achievement_2\n", Printed(() => Click("Achievements")));
	}

	[Fact]
	public void SoundsMutesAndUnmutes ()
	{
		Launch();
		Click("Sounds");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, StaticVariables.iSoundStatus);
		Assert.Equal("SoundOff", UI.img_Sound.sprite.name);
		Click("Sounds");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("SoundOn", UI.img_Sound.sprite.name);
	}

	[Fact]
	public void PurchasesTakeEffectOnlyWhenPaid ()
	{
		Launch();
		// With the store answering unpaid, neither purchase changes the unlock string or hides its
		// button.
		Click("UnlockAll");
		Click("NoAds");
		Assert.Equal("100000000000", StaticVariables.str_CharacterUnlockedState);
		Assert.True(UI.obj_UnlockBtn.activeSelf && UI.obj_NoAds.activeSelf);

		Billing.Store.AnswerPaid(true);
		Click("UnlockAll");
		Assert.Equal("111111111111", StaticVariables.str_CharacterUnlockedState);
		Assert.False(UI.obj_UnlockBtn.activeSelf);
		Assert.Contains("Ads: banner hidden", Printed(() => Click("NoAds")));
		// The no-ads choice is kept in PlayerPrefs, and a whole game afterwards prints no ad
		// lines.
		Assert.Equal("success", PlayerPrefs.GetString("NoAdsRequired"));
		Assert.False(UI.obj_NoAds.activeSelf);
		Assert.DoesNotContain("Ads:", Printed(() => { Play(); GameOver(); }));
	}

	[Fact]
	public void SharingMarksTheGameShared ()
	{
		Launch();
		Assert.Contains("Share: shared " + ExternalInterfaceHandler.Instance.str_StoreURL, Printed(() => Click("Share")));
		Assert.True(AdsManager.Instance.IsShared);
		Play();
		GameOver();
		// Sharing works from the game-over screen too, not only the menu.
		Assert.Contains("Share: shared", Printed(() => Click("Share")));
	}

	[Fact]
	public void SignInTogglesAndScoresAreKeptOnlyWhileSignedIn ()
	{
		Launch();
		Play();
		GameOver();
		Click("Menu");
		Wait(1);
		Click("SignIn");
		Assert.Equal("Sign Out", UI.str_SignIn.text);
		Assert.True(PlayGameServicesHandler.Instance.IsSignedIn());
		// The game was played before sign-in, so the leaderboard is empty.
		Assert.EndsWith("leaderboards: \n", Printed(() => Click("Leaderboard")));
		Click("SignIn");
		Assert.Equal("Sign In", UI.str_SignIn.text);
		// After signing out, achievements ask to sign in first.
		Assert.Contains("achievements: sign in first", Printed(() => Click("Achievements")));
	}

	[Fact]
	public void AFailedAdLoadIsLogged ()
	{
		// The callback runs before the first frame; an empty interstitial id makes the load fail,
		// and the failure is printed at game over.
		Launch(() => UnityEngine.Object.FindObjectsOfType<AdsManager>()[0].str_InterstitialId = "");
		Play();
		Assert.Contains("Ads: failed to load: no interstitial ad loaded", Printed(() => GameOver()));
	}

	/// <summary>
	/// Cases: 512/8192 and 1024/2048 MB give Low with no glow at level 0; 1024/4096 gives Medium at
	/// level 3; 2048 MB of graphics memory gives HighEnd at level 5 even with 1024 MB of system
	/// memory.
	/// </summary>
	[Theory]
	[InlineData(512, 8192, eDEVICEQUALITY.Low, false, 0)]
	[InlineData(1024, 2048, eDEVICEQUALITY.Low, false, 0)]
	[InlineData(1024, 4096, eDEVICEQUALITY.Medium, true, 3)]
	[InlineData(2048, 1024, eDEVICEQUALITY.HighEnd, true, 5)]
	public void MemoryPicksTheQuality (int graphics, int system, eDEVICEQUALITY quality, bool glow, int level)
	{
		SystemInfo.graphicsMemorySize = graphics;
		SystemInfo.systemMemorySize = system;
		Launch();
		Assert.Equal(quality, StaticVariables.mDeviceQuality);
		Assert.Equal("" + quality, Live("Quality")[0].GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(glow, Player._glow.enabled);
		Assert.Equal(level, QualitySettings.GetQualityLevel());
		// At Low the character renderer has no material, so the name is null; above Low it carries
		// the glow material.
		Assert.Equal(glow ? "Character1Glow" : null, Player.obj_Characters[0].GetComponent<Renderer>().material?.name);
	}

	[Fact]
	public void CameraFollowsThePlayerOnlyWhileEnabled ()
	{
		Launch();
		Transform cam = UI.camObj.transform;
		Vector3 still = cam.position;
		Wait(1);
		// The camera stays still in the menu.
		Assert.Equal(still, cam.position);
		Play();
		Wait(1);
		Vector3 target = Player.transform.position + new Vector3(-1, 0);
		Assert.NotEqual(still, cam.position);
		Assert.Equal(-10, cam.position.z, 0);
		// In play the camera keeps z at -10 and stays within 3 units of a point one unit left of
		// the player.
		Assert.InRange((cam.position - new Vector3(target.x, target.y, -10)).magnitude, 0, 3);
	}

	[Fact]
	public void EffectsRun ()
	{
		Launch();
		// After the launch second, the menu buttons have reached full scale and the character has
		// turned.
		Assert.Equal(Vector3.one, UI.obj_Menu.GetComponent<PopUpAnimation>().scaleBtns[0].transform.localScale);
		Assert.True(Player.obj_Characters[0].transform.rotation.eulerAngles.z > 0);
		Wait(3);
		// After 3 s exactly one Spark exists, and it is turned.
		Assert.Single(Live("Spark"));
		Assert.True(Live("Spark")[0].transform.rotation.eulerAngles.z > 0);
		Play();
		StaticVariables.i_ScoreVal = 60;
		// With the score at 60, a hit leaves one WhiteParticles object, which is gone 0.3 s later.
		Hit("OuterCollier");
		Assert.Single(Live("WhiteParticles"));
		Wait(0.3f);
		Assert.Empty(Live("WhiteParticles"));
		Transform rings = Ahead("Target").GetComponent<CenterObjectMovement>().objToMove.transform;
		float y = rings.localPosition.y;
		Wait(0.5f);
		// The target's rings move on their own within half a second.
		Assert.NotEqual(y, rings.localPosition.y);
	}
}
