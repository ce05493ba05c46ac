using UnityEngine;

public class QuestInGame : MonoBehaviour
{
    public bool SetContent()
    {
        throw new System.NotImplementedException();
    }
}
