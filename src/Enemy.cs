/*
 * Serializable enemy data. The copy constructor builds a new behaviors list, so editing the copy's
 * behaviors leaves the source unchanged.
 */
using System.Collections.Generic;

[System.Serializable]
public class Enemy
{
    public string enemyName;
    public EnemyType enemyType;
    public float baseHP;
    public List<BehaviorType> behaviors;
    public bool developing;

    public Enemy()
    {
    }

    public Enemy(Enemy other)
    {
        enemyName = other.enemyName;
        enemyType = other.enemyType;
        baseHP = other.baseHP;
        behaviors = new List<BehaviorType>(other.behaviors);
        developing = other.developing;
    }
}
