/*
 * Repeatedly spawns chosenEffect at this object's position and rotation, keeps each copy for
 * loopTimeLimit seconds, then destroys it and spawns the next, without end.
 */
using UnityEngine;
using System.Collections;

namespace SciFiArsenal
{
    public class SciFiLoopScript : MonoBehaviour
    {
        public GameObject chosenEffect;
        public float loopTimeLimit = 2.0f;
       
        // Use this for initialization
        void Start()
        {
            PlayEffect();
        }

        public void PlayEffect()
        {
            StartCoroutine("EffectLoop");
        }

        IEnumerator EffectLoop()
        {
            GameObject effectPlayer = Instantiate(chosenEffect, transform.position, transform.rotation);
            yield return new WaitForSeconds(loopTimeLimit);
            Destroy(effectPlayer);
            // Restarts through a fresh coroutine, so a call to PlayEffect from elsewhere starts a
            // second loop that overlaps this one.
            PlayEffect();
        }
    }
}
