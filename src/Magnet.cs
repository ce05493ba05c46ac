using UnityEngine;

/// <summary>
/// Pulls the dropped items within magnetRange of the ship (every item with useMaxRange) toward it,
/// while pulling is on.
/// </summary>
public class Magnet : MonoBehaviour
{
    public float magnetRange;
    public bool useMaxRange;
    [SerializeField]
    private float pullSpeed = 10f;
    private bool pulling = true;

    void FixedUpdate()
    {
        if (!pulling)
        {
            return;
        }
        foreach (Item item in FindObjectsOfType<Item>())
        {
            Transform itemTransform = item.transform;
            if (useMaxRange || Vector2.Distance(itemTransform.position, transform.position) <= magnetRange)
            {
                itemTransform.position = Vector2.MoveTowards(itemTransform.position, transform.position, pullSpeed * Time.fixedDeltaTime);
            }
        }
    }

    public void CheckItem()
    {
        pulling = true;
    }

    public void CancelPull()
    {
        pulling = false;
    }
}
