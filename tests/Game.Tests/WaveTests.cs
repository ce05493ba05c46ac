using System.Collections.Generic;
using SimpleJSON;
using Xunit;

public class WaveTests
{
    [Fact]
    public void CampaignWaveSurvivesJsonRoundTrip()
    {
        var wave = new Wave { waveType = WaveType.Elite, waveName = "w1", formationName = "f1" };
        wave.enemySets.Add(new EnemySet { useDifficultScaling = true, enemies = new Dictionary<string, string> { { "0", "Diver" }, { "3", "Tanker" } } });

        var back = new Wave(JSON.Parse(wave.ToJsonNode().ToString()));

        Assert.Equal(WaveType.Elite, back.waveType);
        Assert.Equal("w1", back.waveName);
        Assert.Equal("f1", back.formationName);
        var set = Assert.Single(back.enemySets);
        Assert.True(set.useDifficultScaling);
        Assert.Equal(wave.enemySets[0].enemies, set.enemies);
    }
}
