/*
 * Exposes one Inspector-assignable Transform field and has no behavior of its own.
 */
using UnityEngine;

public class HitPointCreationObject : MonoBehaviour {

	public Transform _hitPosition;
}
