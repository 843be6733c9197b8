/*
 * Coroutine to be run with StartCoroutine. It hides every button and waits for delay, then pops
 * each button to full size over 0.15 s, 0.1 s apart, and sets the game state 0.1 s after the last.
 */
using UnityEngine;
using System.Collections;

public class PopUpAnimation : MonoBehaviour {
	
	public GameObject[] scaleBtns;
	
	public IEnumerator OnEntryAnimation (e_GAME_STATE mSt,float delay = 0f)
	{
		
		foreach(GameObject ob in scaleBtns)
		{
			ob.transform.localScale = Vector3.zero;
		}

        yield return new WaitForSeconds(delay);
		
		foreach(GameObject ob  in scaleBtns)
		{
			iTween.ScaleTo(ob,iTween.Hash("scale",Vector3.one,"time",0.15f,"easetype",iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds (0.1f);
		
		StaticVariables.mGameState = mSt;
		
	}
	
}
