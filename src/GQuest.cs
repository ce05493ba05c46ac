/*
 * Defines two quest kinds built on IQuestInfor. In-game quests count kills and level clears, and
 * out-of-game quests count menu actions such as login, sharing, gacha and evolving. Each
 * constructor fills dicAction with one UnityEvent per quest id, and IQuestInfor.InitQuest invokes
 * the event for the chosen id to set the text, the target count and the navigation action. Later
 * game events arrive through the overridden Update methods. These filter by the action type set at
 * init, raise curProgress, notify the listener and report completion when the count reaches the
 * target. questType and levelQuest must be set before InitQuest, since every init reads them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GQuestInGame : IQuestInfor
{
    /// <summary>
    /// Number of in-game quest ids. The constructor registers ids 0 to SUM_ACTION-1, and only ids 0
    /// to 3 get a listener, so raising this adds ids whose init does nothing.
    /// </summary>
    public static int SUM_ACTION = 4;
    /// <summary>
    /// -1 marks that a quest has no ship, enemy or level target; only the kill-with-ship quest and
    /// the two level quests replace these values.
    /// </summary>
    private int targetShip = -1;
    private int targetEnemy = -1;
    private int targetLevel = -1;
    /// <summary>
    /// Compared with useRetry in UpdateQuestPassLevel; the init methods set it to false only for id
    /// 3.
    /// </summary>
    private bool canRetry = false;
    /// <summary>
    /// Set by UpdateQuestUseTry for id 3 and cleared after each level pass.
    /// </summary>
    private bool useRetry = false;
    private int idQuestActived;
    public GQuestInGame()
    {
        questProperty = QUEST_PROPER.INGAME;
        dicAction = new Dictionary<int, UnityEvent>();

        // Ids map to init methods by position: 0 is any kill, 1 is a kill with a given ship, 2 is
        // passing a level and 3 is passing a level without retry.
        for (int i = 0; i < SUM_ACTION; i++)
        {
            UnityEvent e = new UnityEvent();
            switch (i)
            {
                case 0:
                    e.AddListener(InitQuestActKillEnemy);
                    break;
                case 1:
                    e.AddListener(InitQuestActKillEnemyUseXShip);
                    break;
                case 2:
                    e.AddListener(InitQuestActLevelPass);
                    break;
                case 3:
                    e.AddListener(InitQuestActLevelPassNotRetry);
                    break;
                default:
                    break;
            }
            dicAction.Add(i, e);
        }
    }

    void Start()
    {
    }

    void Update()
    {

    }

    void InitQuestActKillEnemy()
    {
        actInGame = ACTION_INGAME.KILL_ENEMY;
        name = "Kill enemy";
        desc = "Kill @sum@ enemy";
        targetShip = -1;
        targetEnemy = -1;
        targetLevel = -1;
        canRetry = true;

        // The kill target grows by 5 per quest level: levelQuest 1 gives 10 + 5 = 15 kills and
        // levelQuest 3 gives 25. Weekly quests multiply this by 10, giving 150 and 250.
        progress = (int)Mathf.Round(10 + 10 * (levelQuest * 0.5f));

        if (questType == QUEST_TYPE.WEEKLY_QUEST)
        {
            progress *= 10;
        }

        // The count is substituted after the weekly multiplier, so the text shows the final
        // target.
        desc = desc.Replace("@sum@", progress.ToString());

        // Id 0 navigates through FaderScene, while the other in-game quests load the LevelMap
        // scene directly in Single mode, which replaces the open scenes.
        SetAction(() =>
        {
            FaderScene.Instance.GotoScreen(SCREEN_NAME.LEVELMAP);
        });
    }

    void InitQuestActKillEnemyUseXShip()
    {
        actInGame = ACTION_INGAME.KILL_ENEMY;
        name = "Kill enemy";
        desc = "Kill @sum@ enemy use ship @ship@";
        // Both helpers return a fixed 1, so this quest tracks ship 1.
        targetShip = GetQuestShip();
        targetEnemy = GetTargetEnemy();
        targetLevel = -1;
        canRetry = true;

        progress = (int)Mathf.Round(10 + 10 * (levelQuest * 0.5f));

        if (questType == QUEST_TYPE.WEEKLY_QUEST)
        {
            progress *= 10;
        }

        name = name.Replace("@ship@", targetShip.ToString());
        desc = desc.Replace("@ship@", targetShip.ToString());
        desc = desc.Replace("@sum@", progress.ToString());

        SetAction(() =>
        {
            SceneManager.LoadScene("LevelMap", LoadSceneMode.Single);
        });
    }

    void InitQuestActLevelPass()
    {
        actInGame = ACTION_INGAME.PASS_LEVEL;
        name = "Pass level";
        desc = "Pass level @level@";
        targetShip = -1;
        targetEnemy = -1;
        // The target is the level after levelQuest, and progress equals levelQuest. With
        // levelQuest 1 the player must pass level 2 once, or 10 times for a weekly quest.
        targetLevel = levelQuest + 1;
        canRetry = true;

        desc = desc.Replace("@level@", targetLevel.ToString());

        progress = levelQuest;

        if (questType == QUEST_TYPE.WEEKLY_QUEST)
        {
            progress *= 10;
        }

        SetAction(() =>
        {
            SceneManager.LoadScene("LevelMap", LoadSceneMode.Single);
        });
    }

    void InitQuestActLevelPassNotRetry()
    {
        actInGame = ACTION_INGAME.PASS_LEVEL;
        name = "Pass level";
        desc = "Pass level @level@ and not retry";
        targetShip = -1;
        targetEnemy = -1;
        // Two levels ahead of levelQuest, unlike id 2, so levelQuest 1 targets level 3.
        targetLevel = levelQuest + 2;
        canRetry = false;

        desc = desc.Replace("@level@", targetLevel.ToString());
        progress = levelQuest;

        if (questType == QUEST_TYPE.WEEKLY_QUEST)
        {
            progress *= 10;
        }

        SetAction(() =>
        {
            SceneManager.LoadScene("LevelMap", LoadSceneMode.Single);
        });
    }

    int GetQuestShip()
    {
        return 1;
    }

    int GetTargetEnemy()
    {
        return 1;
    }

    /// <summary>
    /// Only ids 0 and 1 set KILL_ENEMY, so level quests return at once. Id 0 counts every kill, and
    /// id 1 counts a kill only while the selected ship id equals targetShip. Each counted kill
    /// notifies the listener through UpdateQuest before the completion check.
    /// </summary>
    public override void UpdateQuestKillEnemy(int enemy)
    {
        if (actInGame != ACTION_INGAME.KILL_ENEMY)
        {
            return;
        }

        switch (idQuest)
        {
            case 0:
                curProgress++;
                UpdateQuest();
                break;
            case 1:
                if (GameData.Instance.dataKeeper.CurrentSelectedShipId == targetShip)
                {
                    curProgress++;
                    UpdateQuest();
                }
                break;
            default:
                break;
        }

        // Completion is tested with equality, so UpdateLevel fires when the count lands exactly on
        // the target.
        if (curProgress == progress)
        {
            UpdateLevel();
        }
    }

    public override void UpdateQuestUseTry()
    {
        // Only the no-retry quest records a retry. The next level pass clears the flag.
        if (idQuest == 3)
        {
            useRetry = true;
        }
    }

    public override void UpdateQuestPassLevel()
    {
        if (actInGame != ACTION_INGAME.PASS_LEVEL)
        {
            return;
        }

        // Counting reads the live current level from UIPlayerInfor, so a pass counts only when it
        // is on targetLevel.
        switch (idQuest)
        {
            case 2:
                if (UIPlayerInfor.Instance.CurrentLevel == targetLevel)
                {
                    curProgress++;
                    UpdateQuest();
                }
                break;
            case 3:
                // canRetry is false for id 3, so a pass counts only when no retry has been
                // recorded since the last pass.
                if (UIPlayerInfor.Instance.CurrentLevel == targetLevel && (useRetry == canRetry))
                {
                    curProgress++;
                    UpdateQuest();
                }
                // Reset after every pass for id 3, counted or not, so a retry spoils only the pass
                // that follows it.
                useRetry = false;
                break;
            default:
                break;
        }

        if (curProgress == progress)
        {
            UpdateLevel();
        }
    }
}

/// <summary>
/// Out-of-game quests whose four ids map to login, share, gacha and evolve. Each call to
/// UpdateQuestOutGame with the matching action counts once.
/// </summary>
public class GQuestOutGame : IQuestInfor
{
    public static int SUM_ACTION = 4;
    public GQuestOutGame()
    {
        questProperty = QUEST_PROPER.OUTGAME;
        dicAction = new Dictionary<int, UnityEvent>();

        for (int i = 0; i < SUM_ACTION; i++)
        {
            UnityEvent e = new UnityEvent();
            switch (i)
            {
                case 0:
                    e.AddListener(InitQuestActLogin);
                    break;
                case 1:
                    e.AddListener(InitQuestActShare);
                    break;
                case 2:
                    e.AddListener(InitQuestActGacha);
                    break;
                case 3:
                    e.AddListener(InitQuestActEvolve);
                    break;
                default:
                    break;
            }
            dicAction.Add(i, e);
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void InitQuestActLogin()
    {
        name = "Login";
        desc = "Login now";
        actOutGame = ACTION_OUTGAME.LOGIN;
        // The target is the quest level itself, or ten times it for weekly quests: levelQuest 2
        // gives 2, or 20 for a weekly quest.
        progress = levelQuest;
        if (questType == QUEST_TYPE.WEEKLY_QUEST)
        {
            progress = levelQuest * 10;
        }

        // The stored action is what GetAction returns; for login it opens the player info screen.
        SetAction(() =>
        {
            Debug.Log("Login...");
            UINavigatorController.instance.ShowPlayerInfor_OnClick();
        });
    }

    void InitQuestActShare()
    {
        name = "Share facebook";
        desc = "Share facebook @sum@ time";
        actOutGame = ACTION_OUTGAME.SHARE;
        progress = levelQuest;
        if (questType == QUEST_TYPE.WEEKLY_QUEST)
        {
            progress = levelQuest * 10;
        }
        desc = desc.Replace("@sum@", progress.ToString());

        SetAction(() =>
        {
            Debug.Log("Share...");
        });
    }

    void InitQuestActGacha()
    {
        name = "Play gacha";
        desc = "Play gacha @sum@ time";
        actOutGame = ACTION_OUTGAME.GACHA;
        progress = levelQuest;
        if (questType == QUEST_TYPE.WEEKLY_QUEST)
        {
            progress = levelQuest * 10;
        }
        desc = desc.Replace("@sum@", progress.ToString());

        SetAction(() =>
        {
            UINavigatorController.instance.SwitchTab(TAB_TYPE.TAB_GACHA);
        });
    }

    void InitQuestActEvolve()
    {
        name = "Evolve ship";
        desc = "Evole a ship @sum@ time";
        actOutGame = ACTION_OUTGAME.EVOLVE;
        progress = levelQuest;
        if (questType == QUEST_TYPE.WEEKLY_QUEST)
        {
            progress = levelQuest * 10;
        }
        desc = desc.Replace("@sum@", progress.ToString());

        SetAction(() =>
        {
            UINavigatorController.instance.SwitchTab(TAB_TYPE.TAB_UPGRADE);
        });
    }

    /// <summary>
    /// Any action other than the one set at init is ignored, so each quest counts only its own
    /// kind. Completion uses the same exact-equality check as the in-game quests.
    /// </summary>
    public override void UpdateQuestOutGame(ACTION_OUTGAME act)
    {
        if (actOutGame != act)
        {
            return;
        }

        curProgress++;
        UpdateQuest();

        if (curProgress == progress)
        {
            UpdateLevel();
        }
    }
}
