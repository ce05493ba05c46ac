/*
 * Sets a GridLayoutGroup's horizontal spacing at start so its columns spread across the screen
 * width scaled to a reference height.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIGridLayoutGroupFixSpacingByScreenWidth : MonoBehaviour
{
    public int width = 720;
    public int height = 1280;
    // Start is called before the first frame update
    void Start()
    {
        GridLayoutGroup gl = transform.GetComponent<GridLayoutGroup>();
        // Example: reference width 720, cell width 200 and three columns give (720 − 600) / 4 =
        // 30.
        int spacing = (Screen.width * height / Screen.height - (int)gl.cellSize.x * gl.constraintCount) / (gl.constraintCount + 1);

        gl.spacing = new Vector2(spacing, gl.spacing.y);
    }
}
