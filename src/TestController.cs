/*
 * Keeps the last awakened instance in a static field so other code can show its test panel.
 */
using UnityEngine;

public class TestController : MonoBehaviour
{
    public static TestController Instance;
    [SerializeField] GameObject testPanel;

    void Awake()
    {
        Instance = this;
    }

    public void ShowTestPanel()
    {
        testPanel.SetActive(true);
    }
}
