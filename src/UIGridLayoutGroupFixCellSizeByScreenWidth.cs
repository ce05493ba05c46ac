/*
 * Sets a GridLayoutGroup's cell width at start from the screen's width scaled to a reference
 * height.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIGridLayoutGroupFixCellSizeByScreenWidth : MonoBehaviour
{
    public int width = 720;
    public int height = 1280;
    public int numberGrid = 3;
    public int widthGrid = 190;
    // Start is called before the first frame update
    void Start()
    {
        GridLayoutGroup gl = transform.GetComponent<GridLayoutGroup>();
        // Example: a 1080x1920 screen with height 1280 gives a width of 720, spacing (720 − 190 ×
        // 3) / 4 = 37, and cell width 720 − 74 = 646.
        int spacing = (Screen.width * height / Screen.height - widthGrid * numberGrid) / (numberGrid + 1);
        int cellWidth = Screen.width * height / Screen.height - (2 * spacing);
        gl.cellSize = new Vector2(cellWidth, gl.cellSize.y);
    }
}
