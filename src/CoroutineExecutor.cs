/*
 * Starts and stops coroutines on a shared host object, so code with no MonoBehaviour of its own
 * can run them. Instance creates the host on first access and keeps it across scene loads.
 */
using UnityEngine;
using System.Collections;

public class CoroutineExecutor : MonoBehaviour {
    static CoroutineExecutor instance;
    public static CoroutineExecutor Instance {
        get {
            // Unity's bool check treats a destroyed host as missing, so a new one is created.
            if (!instance) {
                GameObject container = new GameObject("CoroutineExecutor");
                instance = container.AddComponent<CoroutineExecutor>();
                DontDestroyOnLoad(container);
            }

            return instance;
        }
    }

    public Coroutine ExecuteCoroutine(IEnumerator enumerator) {
        return StartCoroutine(enumerator);
    }

    public void StopRoutine(Coroutine routine) {
        StopCoroutine(routine);
    }

    public void StopAllRoutines() {
        StopAllCoroutines();
    }
}
