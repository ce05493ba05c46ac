/*
 * Checks that level data written through SimpleJSON reads back to equal values, for a campaign
 * wave with enemy sets and for an obstacle with a moving node. Each test builds the object in
 * code, writes it with ToJsonNode, turns that into text, and parses it. It then passes the parsed
 * node to the type's constructor and compares fields.
 */
using System.Collections.Generic;
using System.Globalization;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class WaveTests
{
    [Fact]
    public void CampaignWaveSurvivesJsonRoundTrip()
    {
        var wave = new Wave { waveType = WaveType.Elite, waveName = "w1", formationName = "f1" };
        // The enemies map, keyed by strings such as "0" and "3", must read back equal to the one
        // written.
        wave.enemySets.Add(new EnemySet { useDifficultScaling = true, enemies = new Dictionary<string, string> { { "0", "Diver" }, { "3", "Tanker" } } });

        var back = new Wave(JSON.Parse(wave.ToJsonNode().ToString()));

        Assert.Equal(WaveType.Elite, back.waveType);
        Assert.Equal("w1", back.waveName);
        Assert.Equal("f1", back.formationName);
        var set = Assert.Single(back.enemySets);
        Assert.True(set.useDifficultScaling);
        Assert.Equal(wave.enemySets[0].enemies, set.enemies);
    }

    [Fact]
    public void ObstacleSurvivesJsonRoundTripWhereTheDecimalSeparatorIsAComma()
    {
        // A copy of the invariant culture with a comma decimal separator becomes the current
        // culture. Any float written or parsed through the current culture would then change 1.5
        // to "1,5" and break the round trip.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = comma;
        try
        {
            // Fractional values such as 1.5, -2.25 and -0.75 make a separator problem show up in
            // the compared vectors.
            var obstacle = new ObstacleObject { localPosition = new Vector3(1.5f, -2.25f), pairNodes = { "1.2" } };
            obstacle.obstacleNodes.Add(new ObstacleNode { nodeId = 1, obstacleName = "Barrier", localPosition = new Vector3(0.5f, 1),
                isMoving = true, offset = 2, moveDirection = new Vector2(0.5f, -0.75f), moveSpeed = 1 });

            var back = new ObstacleObject(JSON.Parse(obstacle.ToJsonNode().ToString()));

            Assert.Equal(obstacle.localPosition, back.localPosition);
            Assert.Equal(obstacle.obstacleNodes[0].localPosition, back.obstacleNodes[0].localPosition);
            Assert.Equal(obstacle.obstacleNodes[0].moveDirection, back.obstacleNodes[0].moveDirection);
        }
        finally
        {
            // Restored in finally so later tests run under the culture they started with, even
            // when an assert fails.
            CultureInfo.CurrentCulture = culture;
        }
    }
}
