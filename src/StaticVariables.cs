/*
 * Holds game-wide state. The properties read and write PlayerPrefs on every access, so their
 * values survive restarts, while the plain fields live only in memory.
 */
using UnityEngine;


public static class StaticVariables
{
	
	public static int i_ScoreVal = 0;

	public static string str_CharacterUnlockedState 
    { 
        get { return PlayerPrefs.GetString("FRF_CharactersUnlock","100000000000"); } 
        set { PlayerPrefs.SetString("FRF_CharactersUnlock",value); } 
    } 
	
	
	public static int iBestScore 
    { 
        get { return PlayerPrefs.GetInt("FRF_BestScore",0); } 
        set { PlayerPrefs.SetInt("FRF_BestScore",value); } 
    } 
	
	
	public static int iSelectedCharacter 
    { 
        // One-based; PlayerController subtracts 1 to index its arrays.
        get { return PlayerPrefs.GetInt("FRF_CharacterSelected",1); } 
        set { PlayerPrefs.SetInt("FRF_CharacterSelected",value); } 
    } 
	
	public static int iSoundStatus 
    { 
        // 1 means sound on and 0 off; SoundsHandler uses the value directly as the listener
        // volume.
        get { return PlayerPrefs.GetInt("FRF_Sound",1); } 
        set { PlayerPrefs.SetInt("FRF_Sound",value); } 
    } 
	
	
	public static int iTotalGamesPlayed 
    { 
        get { return PlayerPrefs.GetInt("FRF_GameCount",0); } 
        set { PlayerPrefs.SetInt("FRF_GameCount",value); } 
    } 
	
	public static e_GAME_STATE mGameState = e_GAME_STATE.GamePlay;
	
	
	/// <summary>
	/// Base vertical drift for CreatePath, used as is while the best score is 50 or below.
	/// </summary>
	public static float f_MiniVariationVal = 0.2f;
	
	public static eDEVICEQUALITY mDeviceQuality = eDEVICEQUALITY.Low;
	

}
