/*
 * Either snaps the target object back to its local origin or sets it bobbing up and down, removing
 * any iTween already on it first so two motions never run at once.
 */
using UnityEngine;

public class CenterObjectMovement : MonoBehaviour {

	public GameObject objToMove;

	public void SetObjectMovement(bool isMove = false)
	{
		if(objToMove.GetComponent<iTween>())
		{
			Destroy(objToMove.GetComponent<iTween>());
		}

		if(!isMove)
		{
			objToMove.transform.localPosition = Vector3.zero;
		}
		else
		{
			// Starting at -0.25 makes the ping-pong run between -0.25 and 0.25, taking two seconds
			// each way.
			objToMove.transform.localPosition = new Vector3(0, -0.25f, 0f);
			iTween.MoveTo(objToMove, iTween.Hash("y", 0.25f,
			                                     "easetype", iTween.EaseType.linear,
			                                     "looptype", iTween.LoopType.pingPong,
			                                     "time", 2f,
			                                     "islocal", true));
		}
	}
}
