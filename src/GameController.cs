using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public List<BaseEnemy> enemies;
    public List<LevelWave> WaveLists;
    public int currentLevelNumber;
    public int currentWaveIndex;
    public int collectedGold;
    public int TotalHoarder;
    public int KilledHoarder;
    public bool hoarderVanished;
    public bool FailConditionTwo;
    public bool IsWinLevel;
    public bool GameOver;
    public bool isGameEnd;
    public bool isHardMode;
    public bool isTestShip;
    public bool pausing;
    public bool showTutorial;
    public bool waveTiming;
    public bool dropItemPauseCountDownWhileWaveEnd;
    public float dropItemDisappearRate;
    public float powerupCountDownRate;

    protected System.Random random;
    protected List<LevelDropItem> levelDropItems;
    protected GameObject floatingBG;
    protected Text waveTimerText;
    protected float currentPowerUpDropRate;
    protected float defaultPowerUpDropRate;
    protected float bossDifficult;
    protected float nextWaveDelay;
    protected float maxTimePerWave;
    protected float waveTimer;
    protected bool difficultIncreaseTriggered;
    protected int greatRatingCount;
    protected int coolRatingCount;

    public ShipController PlayerShip
    {
        get { throw new System.NotImplementedException(); }
    }

    public Transform ShipTransform
    {
        get { throw new System.NotImplementedException(); }
    }

    public virtual bool isEndless
    {
        get { throw new System.NotImplementedException(); }
    }

    public virtual bool IsLastWave
    {
        get { throw new System.NotImplementedException(); }
    }

    public virtual GameWave CurrentGameWave
    {
        get { throw new System.NotImplementedException(); }
    }

    protected virtual void Start()
    {
        throw new System.NotImplementedException();
    }

    protected virtual void OnApplicationQuit()
    {
        throw new System.NotImplementedException();
    }

    public virtual void RestartGame()
    {
        throw new System.NotImplementedException();
    }

    public virtual void StartLevel()
    {
        throw new System.NotImplementedException();
    }

    protected virtual IEnumerator WaveEnd()
    {
        throw new System.NotImplementedException();
    }

    protected virtual IEnumerator WaveTimer()
    {
        throw new System.NotImplementedException();
    }

    public virtual int StopWaveTiming()
    {
        throw new System.NotImplementedException();
    }

    public virtual void GameLose()
    {
        throw new System.NotImplementedException();
    }

    public void LevelWin()
    {
        throw new System.NotImplementedException();
    }

    public int getCurWave()
    {
        throw new System.NotImplementedException();
    }

    public Transform EnemyNearestToObject(Transform obj)
    {
        throw new System.NotImplementedException();
    }

    public void AddEnemy(BaseEnemy enemy)
    {
        throw new System.NotImplementedException();
    }

    public void RemoveEnemy(BaseEnemy enemy, bool killed)
    {
        throw new System.NotImplementedException();
    }

    public void AddEnemyBullet(Bullet bullet)
    {
        throw new System.NotImplementedException();
    }

    public void ClearAllEnemy()
    {
        throw new System.NotImplementedException();
    }

    public void DropGold(BaseEnemy enemy, Vector3 position)
    {
        throw new System.NotImplementedException();
    }

    public void SetDropRate(int maxDrop, float dropRate)
    {
        throw new System.NotImplementedException();
    }

    public void FailScorePlayerSurrender()
    {
        throw new System.NotImplementedException();
    }

    public void FailScoreRevive(bool paid, int price)
    {
        throw new System.NotImplementedException();
    }

    protected void RegisterEvent()
    {
        throw new System.NotImplementedException();
    }

    protected void LoadObjectToPool()
    {
        throw new System.NotImplementedException();
    }

    protected void ResetScene()
    {
        throw new System.NotImplementedException();
    }

    protected void SetEnemyByWaveDiffcult(ref List<EnemySlot> slots, ref List<Enemy> enemyList, Formation formation, Difficult difficult)
    {
        throw new System.NotImplementedException();
    }

    protected void ReplaceCreepWithHoarder(ref List<Enemy> enemyList, ref GameWave wave, float hoarderGold)
    {
        throw new System.NotImplementedException();
    }
}
