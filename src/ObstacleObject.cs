/*
 * Converts an obstacle group to and from a compact JSON object with short keys: "lp" for position,
 * "on" for the node list, "ot" for the type, "pn" for pair strings and "fs" for float speed. The
 * JSONNode constructor builds one ObstacleNode per entry, and ToJsonNode writes the same layout
 * back. Rotation and movement settings are stored only when their flag is 1. Otherwise fixed
 * defaults fill them on load, so after a round trip a non-rotating or non-moving node gets those
 * defaults back. Only x and y are stored, and z always loads as 0.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SimpleJSON;
using Newtonsoft.Json.Linq;

public class ObstacleObject
{
    public ObstacleType obstacleType;
    public Vector3 localPosition = Vector3.zero;
    public List<ObstacleNode> obstacleNodes = new List<ObstacleNode>();
    public List<string> pairNodes = new List<string>();
    public float floatSpeed = 1.0F;

    /// <summary>
    /// Leaves every field at its initializer: zero position, empty lists and float speed 1.
    /// </summary>
    public ObstacleObject()
    {

    }

    /// <summary>
    /// Required keys are read without checks. The optional "mdl", "ad" and "fs" keys are compared
    /// with null to detect absence, and fall back to 0, false and 1.
    /// </summary>
    public ObstacleObject(JSONNode node)
    {
        var position = node["lp"].AsArray;
        localPosition = new Vector3(position[0], position[1], 0);

        var nodes = node["on"].AsArray;
        for (int i = 0; i < nodes.Count; i++)
        {
            ObstacleNode obstacleNode = new ObstacleNode();
            obstacleNode.nodeId = nodes[i]["ni"].AsInt;
            obstacleNode.obstacleName = nodes[i]["on"].Value;

            var nodePosition = nodes[i]["lp"].AsArray;
            obstacleNode.localPosition = new Vector3(nodePosition[0], nodePosition[1], 0);

            // Flags are stored as integers, and any value other than 1 counts as false.
            obstacleNode.isRotate = nodes[i]["r"].AsInt == 1;
            if (obstacleNode.isRotate)
            {
                obstacleNode.armCount = nodes[i]["ac"].AsInt;
                obstacleNode.startAngle = nodes[i]["sa"].AsFloat;
                obstacleNode.armLength = nodes[i]["al"].AsFloat;
                obstacleNode.rotateSpeed = nodes[i]["rs"].AsFloat;
                // Splits the sign of "rs" into a direction: -30 gives direction -1 and speed 30,
                // while 0 or 30 gives direction 1.
                obstacleNode.rotateDirection = (obstacleNode.rotateSpeed < 0) ? -1 : 1;
                obstacleNode.rotateSpeed = Mathf.Abs(obstacleNode.rotateSpeed);
            }
            else
            {
                // Defaults for a non-rotating node are one arm of length 2.5 at angle 0, with
                // speed 40 and direction -1.
                obstacleNode.armCount = 1;
                obstacleNode.startAngle = 0;
                obstacleNode.armLength = 2.5F;
                obstacleNode.rotateSpeed = 40;
                obstacleNode.rotateDirection = -1;
            }

            obstacleNode.isMoving = nodes[i]["m"].AsInt == 1;
            if (obstacleNode.isMoving)
            {
                obstacleNode.looping = nodes[i]["l"].AsInt == 1;
                obstacleNode.offset = nodes[i]["os"].AsFloat;
                var direction = nodes[i]["md"].AsArray;
                obstacleNode.moveDirection = new Vector2(direction[0], direction[1]);
                obstacleNode.moveSpeed = nodes[i]["ms"].AsFloat;
                obstacleNode.moveDelay = (nodes[i]["mdl"] != null) ? nodes[i]["mdl"].AsFloat : 0;
            }
            else
            {
                // Defaults for a non-moving node are looping, offset 2, and moving right at speed
                // 1 with no delay.
                obstacleNode.looping = true;
                obstacleNode.offset = 2.0F;
                obstacleNode.moveDirection = Vector2.right;
                obstacleNode.moveSpeed = 1;
                obstacleNode.moveDelay = 0;
            }

            obstacleNode.autoDestroy = ((nodes[i]["ad"] == null) ? false : nodes[i]["ad"].AsInt == 1);

            obstacleNodes.Add(obstacleNode);
        }

        // The integer is cast to ObstacleType without a range check.
        obstacleType = (ObstacleType)node["ot"].AsInt;
        var pairs = node["pn"].AsArray;
        for (int i = 0; i < pairs.Count; i++)
        {
            pairNodes.Add(pairs[i].Value);
        }


        floatSpeed = node["fs"] == null ? 1.0F : node["fs"].AsFloat;
    }

    public JSONNode ToJsonNode()
    {
        JSONNode node = new JSONObject();

        // The array is built by formatting text and parsing it back, so the float text is written
        // in the invariant culture to parse as JSON numbers.
        node.Add("lp", JSONNode.Parse(string.Format(CultureInfo.InvariantCulture, "[{0},{1}]", localPosition.x, localPosition.y)).AsArray);

        JSONArray nodes = new JSONArray();
        for (int i = 0; i < obstacleNodes.Count; i++)
        {
            ObstacleNode obstacleNode = obstacleNodes[i];

            JSONNode nodeJson = new JSONObject();

            nodeJson.Add("ni", obstacleNode.nodeId);
            nodeJson.Add("on", obstacleNode.obstacleName);
            nodeJson.Add("lp", JSONNode.Parse(string.Format(CultureInfo.InvariantCulture, "[{0},{1}]", obstacleNode.localPosition.x, obstacleNode.localPosition.y)).AsArray);
            nodeJson.Add("r", obstacleNode.isRotate ? 1 : 0);
            if (obstacleNode.isRotate)
            {
                nodeJson.Add("ac", obstacleNode.armCount);
                nodeJson.Add("sa", obstacleNode.startAngle);
                nodeJson.Add("al", obstacleNode.armLength);
                // Recombines speed and direction into one signed number, so 30 and -1 write -30.
                nodeJson.Add("rs", obstacleNode.rotateSpeed * obstacleNode.rotateDirection);
            }
            nodeJson.Add("m", obstacleNode.isMoving ? 1 : 0);
            if (obstacleNode.isMoving)
            {
                nodeJson.Add("l", obstacleNode.looping ? 1 : 0);
                nodeJson.Add("os", obstacleNode.offset);
                nodeJson.Add("md", JSONNode.Parse(string.Format(CultureInfo.InvariantCulture, "[{0},{1}]", obstacleNode.moveDirection.x, obstacleNode.moveDirection.y)).AsArray);
                nodeJson.Add("ms", obstacleNode.moveSpeed);
                // "mdl" is always written for moving nodes, and "ad" is written for every node as
                // 0 or 1.
                nodeJson.Add("mdl", obstacleNode.moveDelay);
            }

            nodeJson.Add("ad", obstacleNode.autoDestroy ? 1 : 0);

            nodes.Add(nodeJson);
        }

        node.Add("on", nodes);
        node.Add("ot", (int)obstacleType);
        JSONArray pairs = new JSONArray();
        for (int i = 0; i < pairNodes.Count; i++)
        {
            pairs.Add(pairNodes[i]);
        }
        node.Add("pn", pairs);
        node.Add("fs", floatSpeed);

        return node;
    }
}
