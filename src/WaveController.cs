/*
 * StartWave stores the wave and runs Spawn, which places the enemies in a grid; once the last
 * should have arrived, Spawn turns acting on and posts EnemyInFormation. While acting, Update
 * fires one random behaviour of the wave at a time on a random eligible enemy, every
 * actionInterval seconds. OnWaveEnd stops both and posts WaveEnd, and DifficultIncrease halves the
 * interval.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Spawns a wave's enemies through Pooling, flies them into their formation places, then has free
/// enemies act by the wave's behaviours until the wave ends.
/// </summary>
public class WaveController : MonoBehaviour
{
    public static WaveController Instance;

    private const int COLUMNS = 6;
    private GameWave wave;
    private bool acting;
    private float actionInterval;
    private float actionTimer;

    void Awake()
    {
        Instance = this;
    }

    public void StartWave(GameWave wave)
    {
        this.wave = wave;
        // The interval goes back to 2 s each wave, undoing any halvings. actionTimer is kept, so
        // in the first wave the first action comes on the first acting frame.
        actionInterval = 2f;
        StartCoroutine(Spawn());
    }

    private IEnumerator Spawn()
    {
        acting = false;
        DifficultScaling scaling = GameData.Instance.difficultScaling;
        int count = wave.enemies.Count;
        // Even share, truncated: 100 gold over 6 enemies gives 16 each, and no enemies gives 0
        // instead of dividing by zero.
        int gold = count > 0 ? (int)(wave.waveGold / count) : 0;
        for (int i = 0; i < count; i++)
        {
            Enemy enemy = wave.enemies[i];
            // Six columns centred on x = 0 and 1.1 apart, with rows 1 unit down from MaxY - 2: i =
            // 7 sits at x = -1.65, y = MaxY - 3.
            Vector3 place = new Vector3((i % COLUMNS - (COLUMNS - 1) / 2f) * 1.1f, Static.MaxY - 2f - i / COLUMNS);
            BaseEnemy baseEnemy = Pooling.Instance.SpawnObject(enemy.enemyName, new Vector3(place.x, Static.MaxY + 2f), true, "Enemies/").GetComponent<BaseEnemy>();
            baseEnemy.enemyName = enemy.enemyName;
            baseEnemy.Init(enemy, wave.enemySlots[i]);
            baseEnemy.SetProp(enemy, wave.mobDifficult, wave.enemySlots[i], scaling);
            baseEnemy.goldCarry = enemy.enemyName.Equals("Hoarder") ? (int)wave.hoarderGold : gold;
            GameController.Instance.AddEnemy(baseEnemy);
            // Starts are staggered by 0.1 s and each move takes 1 s, so the wait below covers the
            // last arrival.
            baseEnemy.myTransform.DOMove(place, 1f).SetDelay(i * 0.1f).OnComplete(baseEnemy.StartSelfBehavior);
        }
        yield return new WaitForSeconds(1f + count * 0.1f);
        acting = true;
        this.PostEvent(EventID.EnemyInFormation);
    }

    void Update()
    {
        // acting is false before StartWave, so a null wave is never read.
        if (!acting || wave.behaviorTypes == null || wave.behaviorTypes.Count == 0)
        {
            return;
        }
        actionTimer -= Time.deltaTime;
        if (actionTimer > 0)
        {
            return;
        }
        actionTimer = actionInterval;
        BehaviorType type = wave.behaviorTypes[Random.Range(0, wave.behaviorTypes.Count)];
        BehaviorType component = type.Equals(BehaviorType.AimShooting) ? BehaviorType.Shoot : type;
        BaseEnemy enemy = GameController.Instance.enemies
            .Where(e => e.inScreen && e.behaviors.ContainsKey(component) && e.isFree)
            .OrderBy(e => Random.value).FirstOrDefault();
        if (enemy != null)
        {
            enemy.behaviors[component].Action(type.Equals(BehaviorType.AimShooting) ? ActionType.AimShoot : ActionType.Shoot);
        }
    }

    public void OnWaveEnd()
    {
        StopAllCoroutines();
        acting = false;
        this.PostEvent(EventID.WaveEnd);
    }

    /// <summary>
    /// The wave took too long: its enemies act twice as often and shoot faster.
    /// </summary>
    public void DifficultIncrease()
    {
        actionInterval /= 2f;
        foreach (BaseEnemy enemy in GameController.Instance.enemies)
        {
            enemy.ReassignMobBevior(wave.mobDifficult, GameData.Instance.difficultScaling, 1.5f);
        }
    }
}
