/*
 * Shifts this object's RectTransform at start so it sits 58 units past the linked text's preferred
 * width.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjFollowText : MonoBehaviour
{
    [SerializeField]
    private Text textFollow;

    // Use this for initialization
	void Start ()
	{
		float widthText = textFollow.preferredWidth;

	    GetComponent<RectTransform>().localPosition = new Vector2(widthText + 58f, 0f);
	}
	
}
