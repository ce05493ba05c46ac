/*
 * Shows or hides the hard-mode background object in response to two dispatcher events, registering
 * both listeners once when the component starts.
 */
using UnityEngine;

public class BackgroundMainController : MonoBehaviour
{
    [SerializeField] private GameObject bgHardMode;
    private void Start()
    {
        EventDispatcher.Instance.RegisterListener(EventID.CHANGE_BG_HARD_MODE, _ =>
        {
            bgHardMode.SetActive(true);
        });
        
        EventDispatcher.Instance.RegisterListener(EventID.CHANGE_BG_NORMAL, _ =>
        {
            bgHardMode.SetActive(false);
        });
    }
}
