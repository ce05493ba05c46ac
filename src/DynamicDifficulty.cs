/*
 * Keeps separate fail score lists for normal and hard mode, both starting empty.
 */
using System.Collections.Generic;

public class DynamicDifficulty
{
    public List<FailScore> failScores = new List<FailScore>();
    public List<FailScore> failScoresHardMode = new List<FailScore>();
}
