/*
 * Spins the object every frame about its own local axes, turning each enabled axis at
 * _fRotationSpeed degrees per second.
 */
using UnityEngine;

public class CharacterRotationScript : MonoBehaviour {

    public bool isX_Rotation, isY_Rotation, isZ_Rotation;
    private float _xRotation, _yRotation, _zRotation;
    public float _fRotationSpeed = 10f;

  // Update is called once per frame
  void Update ()
  {
      if (isX_Rotation)
			{
          // Scaling by frame time keeps the speed independent of frame rate: a speed of 10 at 60
          // fps gives about 0.17 degrees per frame.
          _xRotation = Time.deltaTime * _fRotationSpeed;
			}
			if (isY_Rotation)
			{
          _yRotation = Time.deltaTime * _fRotationSpeed;
			}
			if (isZ_Rotation)
			{
          _zRotation = Time.deltaTime * _fRotationSpeed;
			}
		transform.Rotate (_xRotation, _yRotation, _zRotation, Space.Self);
	}

}
