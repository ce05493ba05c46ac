/*
 * Holds a named 2D movement path with its DOTween easing and path type, and converts it to and
 * from a JSON object keyed "n", "pth", "ea" and "pt". The JSON constructor and ToJsonNode mirror
 * each other, so a path survives a round trip.
 */
using UnityEngine;
using DG.Tweening;
using SimpleJSON;

public class Path
{
    public string name;
    public Vector3[] path;
    public Ease ease;
    public PathType pathType;

    public Path()
    {

    }

    public Path(JSONNode jsonNode)
    {
        name = jsonNode["n"].Value;
        JSONArray arrayPath = jsonNode["pth"].AsArray;
        path = new Vector3[arrayPath.Count];
        for (int i = 0; i < arrayPath.Count; i++)
        {
            // Each point is stored as a two-number array [x, y], and z is always set to 0, so
            // ToJsonNode loses nothing when it writes only x and y.
            path[i] = new Vector3(arrayPath[i].AsArray[0], arrayPath[i].AsArray[1], 0);
        }
        ease = (Ease)jsonNode["ea"].AsInt;
        pathType = (PathType)jsonNode["pt"].AsInt;
    }

    public JSONNode ToJsonNode()
    {
        JSONNode node = new JSONObject();
        node.Add("n", name);
        JSONArray pathPos = new JSONArray();
        for (int i = 0; i < path.Length; i++)
        {
            JSONArray pos = new JSONArray();
            pos.Add(path[i].x);
            pos.Add(path[i].y);
            pathPos.Add(pos);
        }
        node.Add("pth", pathPos);
        node.Add("ea", (int)ease);
        node.Add("pt", (int)pathType);
        return node;
    }
}
