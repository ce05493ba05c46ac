/*
 * Maps screens to scene names and loads them; Update spins the icon only after StartRunAniloading
 * has been called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen: its icon turns while it runs, and it opens the scene of a SCREEN_NAME.
/// </summary>
public class LoadingController : MonoBehaviour
{
    [SerializeField] Transform loadingIcon;
    bool running;

    public static string GetSceneName(SCREEN_NAME screen)
    {
        switch (screen)
        {
            case SCREEN_NAME.PLAY: return "SceneIngame";
            case SCREEN_NAME.HARDMODEPLAY: return "SceneHardMode";
            case SCREEN_NAME.ENDLESSPLAY: return "SceneEndless";
            case SCREEN_NAME.TESTSHIP: return "SceneTestShip";
            case SCREEN_NAME.LEVELMAP: return "LevelMap";
            // Every screen not listed above, HOME for example, opens SceneHome.
            default: return "SceneHome";
        }
    }

    void Update()
    {
        if (running)
        {
            // Unscaled time keeps the icon turning clockwise at one turn per second, even when the
            // time scale is zero.
            loadingIcon.Rotate(0f, 0f, -360f * Time.unscaledDeltaTime);
        }
    }

    public void StartRunAniloading()
    {
        running = true;
    }

    public void StartLoadingScreen(SCREEN_NAME screen)
    {
        SceneManager.LoadScene(GetSceneName(screen));
    }
}
