using UnityEngine;

public class BGInGame : MonoBehaviour
{
    public static BGInGame Instance;
    public int CurrentMapId;

    public void NextMap()
    {
        throw new System.NotImplementedException();
    }

    public void PrevMap()
    {
        throw new System.NotImplementedException();
    }

    public void EndlessNextMap()
    {
        throw new System.NotImplementedException();
    }
}
