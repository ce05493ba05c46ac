/*
 * Base quest holding a quest type, with a CheckProgress for subclasses to override, which does
 * nothing here.
 */
using SimpleJSON;
using UnityEngine;

public class Quest
{
    protected QuestType questType;

    public Quest()
    {
    }

    virtual public void CheckProgress()
    {
    }
}
