using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SimpleJSON;
using Newtonsoft.Json.Linq;

/// <summary>
/// One obstacle group read from or written to compact level JSON; the constructor and ToJsonNode
/// must use the same short keys.
/// </summary>
public class ObstacleObject
{
    public ObstacleType obstacleType;
    public Vector3 localPosition = Vector3.zero;
    public List<ObstacleNode> obstacleNodes = new List<ObstacleNode>();
    public List<string> pairNodes = new List<string>();
    public float floatSpeed = 1.0F;

    public ObstacleObject()
    {

    }

    public ObstacleObject(JSONNode node)
    {
        // Only x and y are stored; z is always forced to 0 on load.
        var arr = node["lp"].AsArray;
        localPosition = new Vector3(arr[0], arr[1], 0);

        var arr1 = node["on"].AsArray;
        for (int i = 0; i < arr1.Count; i++)
        {
            ObstacleNode obstacleNode = new ObstacleNode();
            obstacleNode.nodeId = arr1[i]["ni"].AsInt;
            obstacleNode.obstacleName = arr1[i]["on"].Value;

            var arr2 = arr1[i]["lp"].AsArray;
            obstacleNode.localPosition = new Vector3(arr2[0], arr2[1], 0);

            // Rotation fields are read only when "r" is 1; otherwise fixed defaults fill them so
            // later code never sees unset values.
            obstacleNode.isRotate = arr1[i]["r"].AsInt == 1;
            if (obstacleNode.isRotate)
            {
                obstacleNode.armCount = arr1[i]["ac"].AsInt;
                obstacleNode.startAngle = arr1[i]["sa"].AsFloat;
                obstacleNode.armLength = arr1[i]["al"].AsFloat;
                // The sign of "rs" carries direction: -40 gives rotateDirection -1 and rotateSpeed
                // 40.
                obstacleNode.rotateSpeed = arr1[i]["rs"].AsFloat;
                obstacleNode.rotateDirection = (obstacleNode.rotateSpeed < 0) ? -1 : 1;
                obstacleNode.rotateSpeed = Mathf.Abs(obstacleNode.rotateSpeed);
            }
            else
            {
                obstacleNode.armCount = 1;
                obstacleNode.startAngle = 0;
                obstacleNode.armLength = 2.5F;
                obstacleNode.rotateSpeed = 40;
                obstacleNode.rotateDirection = -1;
            }

            // Movement fields are read only when "m" is 1; otherwise defaults are used.
            obstacleNode.isMoving = arr1[i]["m"].AsInt == 1;
            if (obstacleNode.isMoving)
            {
                obstacleNode.looping = arr1[i]["l"].AsInt == 1;
                obstacleNode.offset = arr1[i]["os"].AsFloat;
                var arr3 = arr1[i]["md"].AsArray;
                obstacleNode.moveDirection = new Vector2(arr3[0], arr3[1]);
                obstacleNode.moveSpeed = arr1[i]["ms"].AsFloat;
                // "mdl" may be absent in older data, so it falls back to 0.
                obstacleNode.moveDelay = (arr1[i]["mdl"] != null) ? arr1[i]["mdl"].AsFloat : 0;
            }
            else
            {
                obstacleNode.looping = true;
                obstacleNode.offset = 2.0F;
                obstacleNode.moveDirection = Vector2.right;
                obstacleNode.moveSpeed = 1;
                obstacleNode.moveDelay = 0;
            }

            // Missing "ad" means false.
            obstacleNode.autoDestroy = ((arr1[i]["ad"] == null) ? false : arr1[i]["ad"].AsInt == 1);

            obstacleNodes.Add(obstacleNode);
        }

        obstacleType = (ObstacleType)node["ot"].AsInt;
        var arr4 = node["pn"].AsArray;
        for (int i = 0; i < arr4.Count; i++)
        {
            pairNodes.Add(arr4[i].Value);
        }


        // Missing "fs" means a float speed of 1.
        floatSpeed = node["fs"] == null ? 1.0F : node["fs"].AsFloat;
    }

    public JSONNode ToJsonNode()
    {
        JSONNode node = new JSONObject();

        // The array is built by formatting text and parsing it back, so the float text is written
        // in the invariant culture to parse as JSON numbers.
        node.Add("lp", JSONNode.Parse(string.Format(CultureInfo.InvariantCulture, "[{0},{1}]", localPosition.x, localPosition.y)).AsArray);

        JSONArray jsonArr1 = new JSONArray();
        for (int i = 0; i < obstacleNodes.Count; i++)
        {
            ObstacleNode obstacleNode = obstacleNodes[i];

            JSONNode node1 = new JSONObject();

            node1.Add("ni", obstacleNode.nodeId);
            node1.Add("on", obstacleNode.obstacleName);
            node1.Add("lp", JSONNode.Parse(string.Format(CultureInfo.InvariantCulture, "[{0},{1}]", obstacleNode.localPosition.x, obstacleNode.localPosition.y)).AsArray);
            node1.Add("r", obstacleNode.isRotate ? 1 : 0);
            // Rotation and movement keys are written only when enabled, matching the conditional
            // read in the constructor.
            if (obstacleNode.isRotate)
            {
                node1.Add("ac", obstacleNode.armCount);
                node1.Add("sa", obstacleNode.startAngle);
                node1.Add("al", obstacleNode.armLength);
                // Speed and direction are folded back into one signed value, e.g. 40 * -1 writes
                // -40.
                node1.Add("rs", obstacleNode.rotateSpeed * obstacleNode.rotateDirection);
            }
            node1.Add("m", obstacleNode.isMoving ? 1 : 0);
            if (obstacleNode.isMoving)
            {
                node1.Add("l", obstacleNode.looping ? 1 : 0);
                node1.Add("os", obstacleNode.offset);
                node1.Add("md", JSONNode.Parse(string.Format(CultureInfo.InvariantCulture, "[{0},{1}]", obstacleNode.moveDirection.x, obstacleNode.moveDirection.y)).AsArray);
                node1.Add("ms", obstacleNode.moveSpeed);
                // "mdl" is always written when moving, even when it is 0.
                node1.Add("mdl", obstacleNode.moveDelay);
            }

            node1.Add("ad", obstacleNode.autoDestroy ? 1 : 0);

            jsonArr1.Add(node1);
        }

        node.Add("on", jsonArr1);
        node.Add("ot", (int)obstacleType);
        JSONArray jsonArr2 = new JSONArray();
        for (int i = 0; i < pairNodes.Count; i++)
        {
            jsonArr2.Add(pairNodes[i]);
        }
        node.Add("pn", jsonArr2);
        node.Add("fs", floatSpeed);

        return node;
    }
}
