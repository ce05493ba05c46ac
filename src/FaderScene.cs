/*
 * Changes scenes behind a fade and survives scene loads: GotoScreen and RestartScene both start
 * FadeTo, which covers the screen, waits briefly, loads the scene, then uncovers it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades the screen out, opens the next scene and fades back in.
/// </summary>
public class FaderScene : MonoBehaviour
{
    public static FaderScene Instance;
    [SerializeField] UIFader fader;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void GotoScreen(SCREEN_NAME screen)
    {
        StartCoroutine(FadeTo(LoadingController.GetSceneName(screen)));
    }

    public void RestartScene()
    {
        StartCoroutine(FadeTo(SceneManager.GetActiveScene().name));
    }

    IEnumerator FadeTo(string scene)
    {
        fader.FadeIn();
        // A realtime wait, so the fade also finishes while the time scale is 0.
        yield return new WaitForSecondsRealtime(0.2f);
        SceneManager.LoadScene(scene);
        // LoadScene completes on the next frame, so the cover is lifted only after the new scene
        // is in place.
        yield return null;
        fader.FadeOut();
    }
}
