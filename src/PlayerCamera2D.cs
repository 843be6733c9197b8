/*
 * Eases the camera toward Target plus offSetPos at depth zDepth, covering FollowSpeed times the
 * step time of the remaining gap each physics step.
 */
using UnityEngine;

public class PlayerCamera2D : MonoBehaviour {
	
	public Transform Target;
	public Vector3 offSetPos;
	public float FollowSpeed = 2;
	public float zDepth =-10;
	public float yDepth =-10;
	
	void FixedUpdate()
	{
		Vector3 destPos = Target.position + offSetPos ;
		
		destPos.z = zDepth;

		transform.position = Vector3.Lerp(transform.position,destPos,FollowSpeed * Time.deltaTime);
	}
	
}
