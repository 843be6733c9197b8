/*
 * Recreates the game's scene in code. Build empties the engine, creates each object through Make,
 * and fills the scripts' public and serialized fields with references to one another, all before
 * any Awake or Start runs on the next Engine.Frame. Page, Label and Picture wrap Make for the UI,
 * and PathSegment, Target and ColorChanger build the pieces that the PathManager pools. Objects
 * under the inactive Prefabs holder, and the pages (which are made inactive), keep their scripts
 * asleep until they are copied or shown, because the engine wakes only objects that are active in
 * the hierarchy.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using SciFiArsenal;

/// <summary>
/// Builds what the engine would load from the game's scene file: every object, component and
/// inspector value that the scripts expect. Sprites, clips and materials are blank placeholders.
/// </summary>
public static class Scene
{
	public static void Build ()
	{
		// Drops every object of a former scene and resets the clock and frame count, so that a
		// second Build starts from nothing rather than adding to old objects.
		Engine.Clear();
		// Prefabs wait under an inactive holder; Instantiate makes live root copies of them.
		Transform prefabs = Make("Prefabs", null).transform;
		// Switched off before any prefab is made under it, so Engine.Frame, which walks only
		// objects active in the hierarchy, never wakes or updates the prefab templates themselves.
		prefabs.gameObject.SetActive(false);

		GameObject player = Make("Player", null, -0.5f, -1.5f, typeof(Rigidbody2D), typeof(LineRenderer), typeof(BoxCollider2D), typeof(PlayerController));
		player.layer = 10;
		player.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
		player.GetComponent<LineRenderer>().sharedMaterial = new Material { name = "Rope" };
		PlayerController pc = player.GetComponent<PlayerController>();
		pc.obj_Characters = Enumerable.Range(1, 12).Select(i => Make("Character" + i, player.transform, 0, 0, typeof(Renderer), typeof(CharacterRotationScript))).ToArray();
		foreach (GameObject model in pc.obj_Characters)
		{
			model.SetActive(false);
			model.GetComponent<CharacterRotationScript>().isZ_Rotation = true;
		}
		// One value per model slot: i runs from 1 to 12, so index 0 gets 0.1 and index 11 gets
		// 1.2.
		pc.f_GlowVal = Enumerable.Range(1, 12).Select(i => 0.1f * i).ToArray();
		pc.obj_hitPoint = Make("HitPoint", null, 0, 0, typeof(Rigidbody2D));
		pc.obj_hitPoint.GetComponent<Rigidbody2D>().isKinematic = true;
		pc.obj_WhiteParticles = Make("WhiteParticles", prefabs, 0, 0, typeof(Light), typeof(SciFiLightFade));
		pc.obj_GreenParticles = Make("GreenParticles", prefabs, 0, 0, typeof(Light), typeof(SciFiLightFade));
		pc.obj_LineParticles = Make("LineParticles", prefabs, 0, 0, typeof(Light), typeof(SciFiLightFade));
		// The spark sits under the holder, so the Trail's SciFiLoopScript holds an inactive
		// template rather than a live object.
		GameObject spark = Make("Spark", prefabs, 0, 0, typeof(SciFiRotation));
		spark.GetComponent<SciFiRotation>().rotateVector = new Vector3(0, 0, 90);
		Make("Trail", player.transform, 0, 0, typeof(SciFiLoopScript)).GetComponent<SciFiLoopScript>().chosenEffect = spark;

		GameObject cam = Make("Main Camera", null, -1.5f, -1.5f, typeof(PlayerCamera2D), typeof(QualitySettingsInGame), typeof(MK.Glow.MKGlowFree));
		// Make always sets z to 0, so the position is set again to put the camera 10 units back on
		// z.
		cam.transform.localPosition = new Vector3(-1.5f, -1.5f, -10);
		PlayerCamera2D follow = cam.GetComponent<PlayerCamera2D>();
		follow.Target = player.transform;
		follow.offSetPos = new Vector3(-1, 0, 0);
		pc._glow = cam.GetComponent<MK.Glow.MKGlowFree>();
		QualitySettingsInGame quality = cam.GetComponent<QualitySettingsInGame>();
		// The same array object as obj_Characters, not a copy. mat_Glow then gets one material per
		// model, named like Character1Glow.
		quality.Players = pc.obj_Characters;
		quality.mat_Glow = pc.obj_Characters.Select(m => new Material { name = m.name + "Glow" }).ToArray();
		// A child of the camera, so its position is the camera's plus (0, -4): it starts at (-1.5,
		// -5.5), and its 60-wide box spans x from -31.5 to 28.5.
		GameObject fire = Make("Fire", cam.transform, 0, -4, typeof(BoxCollider2D));
		fire.tag = "Enemy";
		fire.GetComponent<BoxCollider2D>().size = new Vector2(60, 1);

		PathManager path = Make("PathManager", null, 0, 0, typeof(PathManager)).GetComponent<PathManager>();
		path.obj_PathRef = player.transform;
		// Pools of 45 path segments, 3 targets and 2 colour changers, each built by a helper below
		// as a separate root object.
		path._defaultPathObjects = Enumerable.Range(0, 45).Select(i => PathSegment()).ToList();
		path._defaultParticlesObjects = Enumerable.Range(0, 3).Select(i => Target()).ToList();
		path._defaultColorChangerObjects = Enumerable.Range(0, 2).Select(i => ColorChanger()).ToList();

		GameObject sounds = Make("Sounds", null, 0, 0, typeof(AudioSource), typeof(AudioSource), typeof(SoundsHandler));
		SoundsHandler sh = sounds.GetComponent<SoundsHandler>();
		// GetComponents returns components in the order they were added, so index 0 is the
		// background source and index 1 is the effects source. Both fields are private, hence
		// SetPrivate.
		SetPrivate(sh, "_BGSoundsource", sounds.GetComponents<AudioSource>()[0]);
		SetPrivate(sh, "_EffectsSoundssource", sounds.GetComponents<AudioSource>()[1]);
		sh._BGSounds = new[] { Clip("MenuMusic"), Clip("Theme1Music"), Clip("Theme2Music") };
		// Each public field of type AudioClip gets a clip named after the field without its
		// leading underscores, so a field _Hit would get a clip named Hit. Array fields such as
		// _BGSounds do not match.
		foreach (FieldInfo f in typeof(SoundsHandler).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			f.SetValue(sh, Clip(f.Name.TrimStart('_')));

		Transform canvas = Make("Canvas", null).transform;
		quality.txt_Graphics = Label("GraphicsMemory", canvas);
		quality.txt_System = Label("SystemMemory", canvas);
		quality.txt_Settings = Label("Quality", canvas);
		UIHandler ui = Make("UI", canvas, 0, 0, typeof(UIHandler)).GetComponent<UIHandler>();
		ui.camObj = cam;
		ui.fadeAlpha = Make("Fade", canvas, 0, 0, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
		ui.spr_Sounds = new[] { Art("SoundOff"), Art("SoundOn") };
		ui.spr_Character2D = Enumerable.Range(1, 12).Select(i => Art("Character" + i)).ToArray();
		ui.str_UnlockConditions = new[] { "", "Best score over 50", "Play 11 games", "Best score of 100", "Play 35 games", "Best score of 250",
			"Play 50 games", "Best score of 350", "Play 100 games", "Best score of 500", "Play 500 games", "Best score of 650" };
		ui.string_apprecation = new[] { "PERFECT", "AWESOME", "GREAT" };
		ui._ColorsInenvi_Normal = new[] { new Color(0.1f, 0.1f, 0.3f), new Color(0.3f, 0.1f, 0.1f), new Color(0.1f, 0.3f, 0.1f), new Color(0.2f, 0.1f, 0.3f) };
		ui._ColorsInenvi_Light = new[] { new Color(0.3f, 0.6f, 1), new Color(1, 0.4f, 0.3f), new Color(0.4f, 1, 0.4f), new Color(0.8f, 0.4f, 1) };
		ui.obj_Colorchange = new[] { Make("Background", null, 0, 0, typeof(Renderer)), Make("PathLine", null, 0, 0, typeof(Renderer)) };
		foreach (GameObject g in ui.obj_Colorchange)
			g.GetComponent<Renderer>().sharedMaterial = new Material { name = g.name };

		ui.obj_Menu = Page("Menu", canvas, "Play", "Characters", "Sounds");
		// Added after Page has made the menu inactive, so this script's Awake waits until the menu
		// is first shown.
		ui.obj_Menu.AddComponent<CharacterUnlockConditions>();
		Transform menu = ui.obj_Menu.transform;
		ui.txt_BestScoreMenu = Label("BestScore", menu);
		ui.img_SelectedCharacter = Picture("SelectedCharacter", menu);
		ui.img_Sound = Picture("Sound", menu);
		ui.str_SignIn = Label("SignIn", menu);
		ui.obj_UnlockBtn = Make("UnlockAll", menu);
		ui.obj_FBShare = Make("Share", menu);
		ui.obj_NoAds = Make("NoAds", menu);
		ui.obj_NewCharacterIndication = Make("NewCharacter", menu);
		Label("NewCharacterLabel", ui.obj_NewCharacterIndication.transform, "NEW");
		ui.obj_CharactersUnlocked = Page("CharacterUnlocked", menu, "OK");
		ui.img_CharactersUnlocked = Picture("UnlockedCharacter", ui.obj_CharactersUnlocked.transform);

		ui.obj_InGame = Page("InGame", canvas);
		Transform inGame = ui.obj_InGame.transform;
		ui.txt_Score = Label("Score", inGame, "0");
		// Built with the constructor rather than Make because it needs a CanvasGroup beside its
		// Text. Passing RectTransform makes that the object's transform, and setting the parent
		// afterwards leaves the local position at zero.
		ui.txt_ScoreFade = new GameObject("ScoreFade", typeof(RectTransform), typeof(Text), typeof(CanvasGroup)).GetComponent<Text>();
		ui.txt_ScoreFade.transform.parent = inGame;
		ui.txt_Apprecation = Label("Praise", inGame);
		ui.txt_Apprecation.gameObject.SetActive(false);
		ui.obj_Instruction = Label("Instruction", inGame, "Hold to swing, release to fly").gameObject;

		ui.obj_Resume = Page("Resume", canvas, "Yes", "No");
		ui.img_ResumeTimer = Picture("TimerFill", ui.obj_Resume.transform);
		ui.txt_ResumeTimer = Label("Timer", ui.obj_Resume.transform);

		ui.obj_LF = Page("LevelFailed", canvas, "Menu", "Retry");
		ui.txt_LFscoreVal = Label("LFScore", ui.obj_LF.transform);
		ui.txt_LFBestScore = Label("LFBest", ui.obj_LF.transform);
		// The rate and share popups are children of the level-failed page, so they can be active
		// in the hierarchy only while that page is.
		ui.obj_Rate = Page("RatePopup", ui.obj_LF.transform, "Rate", "CloseRate");
		ui.txt_Rate = Label("RateMessage", ui.obj_Rate.transform);
		ui.obj_Share = Page("SharePopup", ui.obj_LF.transform, "Share", "CloseShare");
		ui.txt_Share = Label("ShareMessage", ui.obj_Share.transform);

		ui.obj_Characters = Page("Characters", canvas, "Back", "MoreGames");
		// Twelve tiles named 1 to 12, each with a CanvasGroup, in the same order as the character
		// models.
		ui._AllCharacters = Enumerable.Range(1, 12).Select(i => Make("" + i, ui.obj_Characters.transform, 0, 0, typeof(CanvasGroup)).GetComponent<CanvasGroup>()).ToArray();
		ui.obj_UnlockCharacters = Page("UnlockPopup", ui.obj_Characters.transform, "OK");
		ui.txt_UnlockCondition = Label("UnlockCondition", ui.obj_UnlockCharacters.transform);
		ui.img_UnlockCharacterImg = Picture("UnlockCharacter", ui.obj_UnlockCharacters.transform);

		// The services' Awake methods run on the first Engine.Frame, after Build, so the ids set
		// below are already in place when AdsManager.Awake loads its ads.
		GameObject services = Make("Services", null, 0, 0, typeof(ExternalInterfaceHandler), typeof(AdsManager), typeof(PlayGameServicesHandler));
		ExternalInterfaceHandler external = services.GetComponent<ExternalInterfaceHandler>();
		external.str_StoreURL = "https://store.example/apps/this-game";
		external.str_MoreGamesURL = "https://store.example/developer/games";
		external.str_UnlockAllProductId = "unlock_all_characters";
		external.str_NoAdsProductId = "no_ads";
		AdsManager ads = services.GetComponent<AdsManager>();
		ads.str_BannerId = "banner-unit";
		ads.str_InterstitialId = "interstitial-unit";
		ads.str_RewardedVideoId = "rewarded-unit";
		ads.rateLevels = new System.Collections.Generic.List<int> { 3, 8, 15 };
		ads.shareLevels = new System.Collections.Generic.List<int> { 5, 12 };
		ads.rateMessage = "Enjoying the game? Rate it!";
		ads.shareMessage = "Share the game with your friends!";
		PlayGameServicesHandler games = services.GetComponent<PlayGameServicesHandler>();
		games.str_LeaderboardId = "leaderboard_best_score";
		// SubmitAchievement indexes this array directly, so the valid achievement indexes are 0 to
		// 9.
		games.str_AchievementIds = Enumerable.Range(0, 10).Select(i => "achievement_" + i).ToArray();
	}

	/// <summary>
	/// x and y become the local position, so they are offsets from the parent, or world values for
	/// a root. Components are added in the order given, after the Transform that the constructor
	/// makes first.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x = 0, float y = 0, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>An inactive page whose named buttons scale in with its PopUpAnimation.</summary>
	static GameObject Page (string name, Transform parent, params string[] buttons)
	{
		GameObject page = Make(name, parent, 0, 0, typeof(PopUpAnimation));
		// The buttons are made, still active, under the page before it is switched off, so they
		// come alive with the page. PopUpAnimation gets them in the order they are named.
		page.GetComponent<PopUpAnimation>().scaleBtns = buttons.Select(b => Make(b, page.transform)).ToArray();
		page.SetActive(false);
		return page;
	}

	static Text Label (string name, Transform parent, string text = "")
	{
		Text t = Make(name, parent, 0, 0, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Picture (string name, Transform parent) { return Make(name, parent, 0, 0, typeof(Image)).GetComponent<Image>(); }

	static Sprite Art (string name) { return new Sprite { name = name }; }

	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	/// <summary>A private field that the scene serializes ([SerializeField]).</summary>
	static void SetPrivate (object target, string field, object value)
	{
		// The field is looked up on the target's runtime type. A misspelt name makes GetField
		// return null, and SetValue then throws a NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>A path segment: its collider stands above the path line, and its hit position is the collider's underside.</summary>
	static Transform PathSegment ()
	{
		// Made at x 25 as a root of its own. The 10-tall collider, raised by its offset of 5,
		// spans y 0 to 10 above the segment's origin, which is where HitPosition sits.
		GameObject segment = Make("Path", null, 25, 0, typeof(BoxCollider2D), typeof(HitPointCreationObject));
		BoxCollider2D box = segment.GetComponent<BoxCollider2D>();
		box.size = new Vector2(0.5f, 10);
		box.offset = new Vector2(0, 5);
		segment.GetComponent<HitPointCreationObject>()._hitPosition = Make("HitPosition", segment.transform).transform;
		return segment.transform;
	}

	/// <summary>A target: the centre band between two edge bands, all triggers on the rope-ignored layer 10.</summary>
	static Transform Target ()
	{
		// The bands touch without overlapping. The inner one, 0.4 tall at y 0, spans -0.2 to 0.2.
		// Each outer one, 0.5 tall at y plus or minus 0.45, spans 0.2 to 0.7 or -0.7 to -0.2.
		GameObject target = Make("Target", null, 100, 0, typeof(CenterObjectMovement));
		GameObject center = Make("Rings", target.transform);
		target.GetComponent<CenterObjectMovement>().objToMove = center;
		foreach (float y in new[] { 0.45f, 0f, -0.45f })
			Trigger(y == 0 ? "InnerCollier" : "OuterCollier", center.transform, y, new Vector2(0.3f, y == 0 ? 0.4f : 0.5f));
		return target.transform;
	}

	/// <summary>A colour changer: a gate as tall as the play area, at its own height.</summary>
	static Transform ColorChanger ()
	{
		GameObject changer = Make("ColorChanger", null, 75, 0);
		Trigger("Collider_ColorChange", changer.transform, 0, new Vector2(0.3f, 100));
		return changer.transform;
	}

	static void Trigger (string name, Transform parent, float y, Vector2 size)
	{
		GameObject g = Make(name, parent, 0, y, typeof(BoxCollider2D));
		g.layer = 10;
		// The parent joins layer 10 too, so for a target it is the Rings holder, not the Target
		// root, that gets the layer. Each repeated call sets the same value again.
		parent.gameObject.layer = 10;
		BoxCollider2D box = g.GetComponent<BoxCollider2D>();
		box.size = size;
		box.isTrigger = true;
	}
}
