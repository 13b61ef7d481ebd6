/*
 * Runs callbacks after a delay on one shared component: Instance returns the cached timer, else
 * one found in the scene, else one on a new object, and Wait starts a coroutine that waits sec
 * seconds of scaled game time before calling back.
 */
using System.Collections;
using UnityEngine;

public class InstantTimer : MonoBehaviour
{
    private static InstantTimer instance;

    /// <summary>
    /// The scene's own timer, or a new one when the scene has none.
    /// </summary>
    public static InstantTimer Instance
    {
        get
        {
            // The cache is checked on every call, so a timer destroyed with its scene compares as
            // null and is found or made anew.
            if (instance == null)
            {
                instance = FindObjectOfType<InstantTimer>();
            }
            if (instance == null)
            {
                instance = new GameObject("InstantTimer").AddComponent<InstantTimer>();
            }
            return instance;
        }
    }

    public void Wait(float sec, System.Action callback)
    {
        StartCoroutine(Delay(sec, callback));
    }

    IEnumerator Delay(float sec, System.Action callback)
    {
        yield return new WaitForSeconds(sec);
        callback();
    }
}
