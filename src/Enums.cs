/// <summary>
/// Named choices that the scripts pass around: screens, quality tiers, sounds, and external and ad
/// calls.
/// </summary>
public enum e_GAME_STATE { None, Menu, GamePlay, Resume, LevelFailed, Characters }

public enum eDEVICEQUALITY { Low, Medium, HighEnd }

/// <summary>The first three index SoundsHandler._BGSounds.</summary>
public enum eBGSoundSource { Menu, Theme1, Theme2, NOSound }

public enum eEffectSoundSource { Button, LevelFail, CenterHit, Hit, FirePass1, FirePass2, Rope1, Rope2, HighScore }

/// <summary>
/// ExternalInterfaceHandler handles every value: the first seven in OnExternalCallFromGame, the
/// last five in OnPGSRelatedCalls.
/// </summary>
public enum eBUTTON_CALL_STATE { ResumeVideoAds, UnlockAllLevelsAndUpgrades, NoAds, Rate, FBShare, FB_Share_NEWSDK, MoreGames, SignIn, ShowLeaderboard, ShowAchievement, SubmitScore, SubmitAchievement }

public enum eADS_STATE { Menu, GamePlay, LevelComplete }
