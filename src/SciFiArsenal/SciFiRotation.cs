using UnityEngine;

namespace SciFiArsenal
{
    public class SciFiRotation : MonoBehaviour
    {
        public enum spaceEnum
        {
            Local,
            World
        }

        public spaceEnum rotateSpace;
        [Header("Rotate axises by degrees per second")] public Vector3 rotateVector = Vector3.zero;
        
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            //rotate locally
            if (rotateSpace == spaceEnum.Local)
            {
                // Rotate defaults to Space.Self, so this turns about the object's own axes;
                // deltaTime keeps the rate in degrees per second.
                transform.Rotate(rotateVector * Time.deltaTime);
            }
            //rotate in world space
            if (rotateSpace == spaceEnum.World)
            {
                transform.Rotate((rotateVector * Time.deltaTime), Space.World);

            }
        }
    }
}
