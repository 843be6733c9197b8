/*
 * Each time the object is enabled, it checks the stored best score and games-played count against
 * fixed thresholds. For each threshold met, it flips that character's '0' flag to '1' in the
 * unlock-state string and reports through UIHandler whether anything unlocked and which character
 * came last. The rewritten string goes back to StaticVariables only when something changed. It
 * then requests achievement submissions through ExternalInterfaceHandler for every threshold
 * already passed, whether or not the unlock was new.
 */
using UnityEngine;

public class CharacterUnlockConditions : MonoBehaviour {

	void OnEnable () 
	{
        string str_CurrentlyUnlockedState = StaticVariables.str_CharacterUnlockedState;
        int iBestScore = StaticVariables.iBestScore;
        int iTotalGamesPlayed = StaticVariables.iTotalGamesPlayed;
        // Cleared first so it reflects only this pass; it also acts below as the signal that the
        // string must be rewritten.
        UIHandler.Instance.isShowUnlockedCharacter = false;

        // Flags are set on this copy while every check reads the original string, so an unlock
        // earlier in the same pass does not affect the later checks.
        char[] c_UnlockedCharacter = str_CurrentlyUnlockedState.ToCharArray();

        // Character number i+1 maps to string position i, and position 0 is never checked. The
        // string must be at least 12 characters long, or Substring(11, 1) throws.
        if (str_CurrentlyUnlockedState.Substring(1, 1) == "0")
        {
            // This score check uses > 50, while the later ones use >=, so a best score of exactly
            // 50 does not unlock position 1.
            if (iBestScore > 50)
            {
                c_UnlockedCharacter[1] = '1';
                UIHandler.Instance.isShowUnlockedCharacter = true;
                // Each later unlock overwrites this value, so it ends at the highest character
                // unlocked in this pass. For example, a best score of 120 and 12 games, with
                // positions 1 to 3 at '0', unlocks all three and leaves the value at 4.
                UIHandler.Instance.iLastUnlockedCharacter = 2;
            }
        }

        if (str_CurrentlyUnlockedState.Substring(2, 1) == "0")
        {
            if (iTotalGamesPlayed > 10)
            {
                c_UnlockedCharacter[2] = '1';
                UIHandler.Instance.isShowUnlockedCharacter = true;
                UIHandler.Instance.iLastUnlockedCharacter = 3;
            }
        }

        if (str_CurrentlyUnlockedState.Substring(3, 1) == "0")
        {
            if (iBestScore >= 100)
            {
                c_UnlockedCharacter[3] = '1';
                UIHandler.Instance.isShowUnlockedCharacter = true;
                UIHandler.Instance.iLastUnlockedCharacter = 4;
            }
        }

        if (str_CurrentlyUnlockedState.Substring(4, 1) == "0")
        {
            if (iTotalGamesPlayed >= 35)
            {
                c_UnlockedCharacter[4] = '1';
                UIHandler.Instance.isShowUnlockedCharacter = true;
                UIHandler.Instance.iLastUnlockedCharacter = 5;
            }
        }

        if (str_CurrentlyUnlockedState.Substring(5, 1) == "0")
        {
            if (iBestScore >= 250)
            {
                c_UnlockedCharacter[5] = '1';
                UIHandler.Instance.isShowUnlockedCharacter = true;
                UIHandler.Instance.iLastUnlockedCharacter = 6;
            }
        }

        if (str_CurrentlyUnlockedState.Substring(6, 1) == "0")
        {
            if (iTotalGamesPlayed >= 50)
            {
                c_UnlockedCharacter[6] = '1';
                UIHandler.Instance.isShowUnlockedCharacter = true;
                UIHandler.Instance.iLastUnlockedCharacter = 7;
            }
        }

        if (str_CurrentlyUnlockedState.Substring(7, 1) == "0")
        {
            if (iBestScore >= 350)
            {
                c_UnlockedCharacter[7] = '1';
                UIHandler.Instance.isShowUnlockedCharacter = true;
                UIHandler.Instance.iLastUnlockedCharacter = 8;
            }
        }

        if (str_CurrentlyUnlockedState.Substring(8, 1) == "0")
        {
            if (iTotalGamesPlayed >= 100)
            {
                c_UnlockedCharacter[8] = '1';
                UIHandler.Instance.isShowUnlockedCharacter = true;
                UIHandler.Instance.iLastUnlockedCharacter = 9;
            }
        }

        if (str_CurrentlyUnlockedState.Substring(9, 1) == "0")
        {
            if (iBestScore >= 500)
            {
                c_UnlockedCharacter[9] = '1';
                UIHandler.Instance.isShowUnlockedCharacter = true;
                UIHandler.Instance.iLastUnlockedCharacter = 10;
            }
        }

        if (str_CurrentlyUnlockedState.Substring(10, 1) == "0")
        {
            if (iTotalGamesPlayed >= 500)
            {
                c_UnlockedCharacter[10] = '1';
                UIHandler.Instance.isShowUnlockedCharacter = true;
                UIHandler.Instance.iLastUnlockedCharacter = 11;
            }
        }

        if (str_CurrentlyUnlockedState.Substring(11, 1) == "0")
        {
            if (iBestScore >= 650)
            {
                c_UnlockedCharacter[11] = '1';
                UIHandler.Instance.isShowUnlockedCharacter = true;
                UIHandler.Instance.iLastUnlockedCharacter = 12;
            }
        }
        if (UIHandler.Instance.isShowUnlockedCharacter)
        {
            // Rebuilds the string character by character from the modified array, keeping its
            // length and order.
            str_CurrentlyUnlockedState = string.Empty;
            foreach (var item in c_UnlockedCharacter)
            {
                str_CurrentlyUnlockedState += item;
            }
            StaticVariables.str_CharacterUnlockedState = str_CurrentlyUnlockedState;
        }


        // These requests repeat on every enable for all thresholds already passed, not only new
        // ones. Even IDs follow the best score and odd IDs follow games played.
        if (iBestScore > 50)
        {
            ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement, 0);
        }
        // Because the check is strict >, a best score of exactly 100 unlocks position 3 above but
        // does not request achievement 2 here.
        if (iBestScore > 100)
        {
            ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement, 2);
        }
        if (iBestScore > 250)
        {
            ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement, 4);
        }
        if (iBestScore > 350)
        {
            ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement, 6);
        }
        if (iBestScore > 500)
        {
            ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement, 8);
        }

        if (iTotalGamesPlayed > 10)
        {
            ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement, 1);
        }
        if (iTotalGamesPlayed > 35)
        {
            ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement, 3);
        }
        if (iTotalGamesPlayed > 50)
        {
            ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement, 5);
        }
        if (iTotalGamesPlayed > 100)
        {
            ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement, 7);
        }
        if (iTotalGamesPlayed > 500)
        {
            ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement, 9);
        }
    }
}
