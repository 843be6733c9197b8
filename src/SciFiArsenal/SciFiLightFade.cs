/*
 * Fades a Light on the same object linearly from its starting intensity to zero over life seconds,
 * then, if killAfterLife is set, destroys the whole object.
 */
using UnityEngine;

namespace SciFiArsenal
{
    public class SciFiLightFade : MonoBehaviour
    {
        private Light li;
        private float initIntensity;
        [Header("Seconds to dim the light")] public float life = 0.2f;
        public bool killAfterLife = true;

        // Use this for initialization
        void Start()
        {
            if (gameObject.GetComponent<Light>())
            {
                li = gameObject.GetComponent<Light>();
                // Captured once so that each frame removes a fixed share of the starting
                // brightness.
                initIntensity = li.intensity;
            }
            else
            {
                print("No light object found on " + gameObject.name);
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Each frame subtracts initIntensity × deltaTime / life. For example, intensity 2 and
            // life 0.2 with 0.02 s frames lose 0.2 per frame and reach zero after 10 frames.
            if (gameObject.GetComponent<Light>())
            {
                //fade out the light
                li.intensity -= initIntensity * (Time.deltaTime / life);
                //destroy within limits
                if (killAfterLife)
                    if (li.intensity <= 0)
                    {
                        // Removes the entire GameObject, not just the Light.
                        Destroy(gameObject);
                    }
            }
        }
    }
}
