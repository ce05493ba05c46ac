using System.Collections.Generic;

[System.Serializable]
public class Enemy
{
    public string enemyName;
    public EnemyType enemyType;
    public float baseHP;
    public List<BehaviorType> behaviors;
    public bool developing;

    public Enemy(Enemy other)
    {
        throw new System.NotImplementedException();
    }
}
