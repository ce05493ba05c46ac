using UnityEngine;

/// <summary>
/// The map backgrounds behind play: one is shown at a time, CurrentMapId counting from 1. A campaign
/// level shows the map of its group of five levels; endless moves on after each boss.
/// </summary>
public class BGInGame : MonoBehaviour
{
    public static BGInGame Instance;
    public int CurrentMapId;
    [SerializeField] private GameObject[] maps;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        CurrentMapId = (Mathf.Max(1, UINaviInGame.Instance.GetCurLevel()) - 1) / 5 % maps.Length + 1;
        ShowMap();
    }

    public void NextMap()
    {
        CurrentMapId = CurrentMapId % maps.Length + 1;
        ShowMap();
    }

    public void PrevMap()
    {
        CurrentMapId = (CurrentMapId + maps.Length - 2) % maps.Length + 1;
        ShowMap();
    }

    public void EndlessNextMap()
    {
        NextMap();
    }

    private void ShowMap()
    {
        for (int i = 0; i < maps.Length; i++)
        {
            maps[i].SetActive(i == CurrentMapId - 1);
        }
    }
}
