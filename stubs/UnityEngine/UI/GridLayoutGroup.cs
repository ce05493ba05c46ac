// Stand-in for Unity's UnityEngine.UI.GridLayoutGroup: holds the grid's numbers; lays nothing out.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : MonoBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount = 2;
    }
}
