// The host: does Unity's part for the game in src/ on the stand-in engine (stubs/UnityEngine).
// It registers the scene builders, loads the first scene, runs frames, sends the phone's focus and pause, and reads
// commands: wait SECONDS | press Type.Method [args] | mouse down X Y | mouse up | key KEY | click NAME | type NAME TEXT
// | show | quit
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const string FirstScene = "SceneStart";

    public static int Main(string[] args)
    {
        GameServer.Server.Start();
        RegisterScenes();
        SceneManager.LoadScene(FirstScene);
        Engine.Step();
        Engine.SendApplicationFocus(true);
        Engine.Run(1f);
        var commands = args.Length > 0 ? string.Join(" ", args).Split(';') : ReadLines(Console.In);
        foreach (var line in commands)
        {
            if (!Execute(line.Trim()))
            {
                break;
            }
        }
        // The phone closing the game: paused, then focus lost, then quit.
        Engine.SendApplicationPause(true);
        Engine.SendApplicationFocus(false);
        Engine.SendApplicationQuit();
        return 0;
    }

    static System.Collections.Generic.IEnumerable<string> ReadLines(TextReader reader)
    {
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            yield return line;
        }
    }

    /// Scene name -> the game's root components that live in that scene.
    public static void RegisterScenes()
    {
        Engine.RegisterScene(FirstScene, () =>
        {
            // The persistent objects that the boot path expects, then the start itself.
            Spawn(typeof(Localization.LocalizationManager), typeof(UILocalization), typeof(SoundManager), typeof(OutGameSound),
                typeof(GameData), typeof(EventDispatcher), typeof(AssetLoader), typeof(UIPlayerInfor), typeof(CheckLiveTime),
                typeof(AnalyticsManager), typeof(AnalyticDataCollector), typeof(PopupManager), typeof(PopupManagerAbi),
                typeof(NotificationManager), typeof(FaderScene), typeof(AdsManager), typeof(FBManager), typeof(Purchaser),
                typeof(SyncDataManager), typeof(BMain), typeof(ToastMessage), typeof(TordeFen.CrossAdsManager), typeof(FindAll), typeof(StartingScene));
            UnityEngine.Object.FindObjectOfType<FindAll>().AllInventoryItem = Resources.Load<InventoryItem>("Data/Configs/ListItem");
            // The two splash images that "inusesplash" (default 1) picks from: blank art.
            var start = UnityEngine.Object.FindObjectOfType<StartingScene>();
            SetField(start, "bgImages", new[] { new Sprite(), new Sprite() });
            // The testers' build (GAME_TESTERS=1) opens the config panel at start; it starts hidden with its three buttons.
            Static.inTesting = Environment.GetEnvironmentVariable("GAME_TESTERS") == "1";
            Engine.Fill(start.gameObject);
            var panel = Field<ConfigTestPanel>(start, "configTestPanel");
            panel.gameObject.SetActive(false);
            foreach (var call in new UnityEngine.Events.UnityAction[] { panel.ClearButton, panel.ApplyButton, panel.LoadButton })
            {
                var button = new GameObject(call.Method.Name).AddComponent<Button>();
                button.transform.SetParent(panel.transform, false);
                button.onClick.AddListener(call);
            }
            // The game's own ad screen starts hidden, as in the scene, with its own camera.
            var ads = new GameObject("AdsScene");
            ads.SetActive(false);
            ads.transform.SetParent(UnityEngine.Object.FindObjectOfType<AdsManager>().transform);
            ads.AddComponent<AdsSceneController>();
            Kids(ads, 1, typeof(Camera));
        });
        Engine.RegisterScene(LoadingController.GetSceneName(SCREEN_NAME.HOME), BuildHome);
        Engine.RegisterScene(LoadingController.GetSceneName(SCREEN_NAME.LEVELMAP), BuildHome);
        foreach (var play in new[] { SCREEN_NAME.PLAY, SCREEN_NAME.HARDMODEPLAY, SCREEN_NAME.TESTSHIP })
        {
            SCREEN_NAME screen = play;
            Engine.RegisterScene(LoadingController.GetSceneName(play), () =>
            {
                BuildPlay(typeof(GameController));
                BuildPlayFlow(screen == SCREEN_NAME.HARDMODEPLAY, screen == SCREEN_NAME.TESTSHIP);
            });
        }
        Engine.RegisterScene(LoadingController.GetSceneName(SCREEN_NAME.ENDLESSPLAY), () =>
        {
            BuildPlay(typeof(EndlessController));
            BuildPlayFlow(false, false);
        });
    }

    // A play scene: its controller, UI and sound, the main camera over the play area (whose half-extents are Static's
    // bounds), the dummy target of homing shots, and the player's ship as ShipController finds it, at its place in the
    // screen, entering from below it on revive: effects under
    // child 0, one ship model a SHIP_NAME under child 1 (named as the ship data names it, its guns above the hit box),
    // the shield with its animation and three parts.
    static void BuildPlay(Type controller)
    {
        Spawn(controller, typeof(UINaviInGame), typeof(InGameSound), typeof(DummyTarget));
        MainCamera();
        UnityEngine.Object.FindObjectOfType<DummyTarget>().transform.position = new Vector3(0, 15);
        var ship = new GameObject("PlayerShip") { tag = "Ship", layer = LayerMask.NameToLayer("Ship") };
        ship.transform.position = new Vector3(0, -3);
        ship.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        ship.AddComponent<Magnet>();
        GameObject models = Kids(ship, 2)[1];
        var ships = new System.Collections.Generic.List<BaseShip>();
        foreach (SHIP_NAME name in Enum.GetValues(typeof(SHIP_NAME)))
        {
            GameObject model = Kids(models, 1, ShipKind(name))[0];
            model.name = GameData.Instance.ships["Ship" + ((int)name + 1).ToString("00")].shipName;
            GameObject[] guns = Kids(model, 2);
            guns[0].transform.localPosition = new Vector3(0, 1.2f);
            guns[1].transform.localPosition = new Vector3(0, 1.8f);
            BaseShip baseShip = model.GetComponent<BaseShip>();
            SetField(baseShip, "mainGuns", new[] { guns[0].transform });
            SetField(baseShip, "turretGuns", new[] { guns[1].transform });
            if (baseShip is ShipCorvus)
            {
                SetField(baseShip, "cloneSpawnPositions", Kids(model, 4).Select(g => g.transform).ToArray());
            }
            ships.Add(baseShip);
        }
        GameObject shield = Kids(ship, 1, typeof(Animation))[0];
        Kids(shield, 3);
        var shipController = ship.AddComponent<ShipController>();
        SetField(shipController, "listShips", ships);
        SetField(shipController, "shipShield", shield);
        SetField(shipController, "inScreenPosition", ship.transform.position);
        SetField(shipController, "startPosition", new Vector3(0, -7));
    }

    // The scene's camera, over the screen's centre.
    static void MainCamera()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
    }

    // A play scene's flow and HUD: the scene's mode flags, the endless behaviour weights, WaveController, UIInGame,
    // ItemUI, BGInGame, and UINaviInGame's popups with the children that their code reads by index; the pause menu's
    // toggles call its Toogle_OnCLick.
    static void BuildPlayFlow(bool hardMode, bool testShip)
    {
        Spawn(typeof(WaveController), typeof(UIInGame), typeof(ItemUI), typeof(BGInGame));
        var gc = UnityEngine.Object.FindObjectOfType<GameController>();
        gc.isHardMode = hardMode;
        gc.isTestShip = testShip;
        if (gc is EndlessController)
        {
            SetField(gc, "randomBehaviors", new[]
            {
                new RandomBehavior { behaviorScript = BehaviorScript.MixedBalance, percento = 40, waveType = WaveType.Formation },
                new RandomBehavior { behaviorScript = BehaviorScript.MixedDiveFocus, percento = 15, waveType = WaveType.Formation },
                new RandomBehavior { behaviorScript = BehaviorScript.StalkWave, percento = 15, waveType = WaveType.Stalk },
                new RandomBehavior { behaviorScript = BehaviorScript.FreeWave, percento = 15, waveType = WaveType.Free },
                new RandomBehavior { behaviorScript = BehaviorScript.AsteroidWave, percento = 15, waveType = WaveType.Meteor }
            });
        }
        // The popups are roots of their own, filled before their parts are added, so that no field takes a part of
        // another popup; their reward row is a prefab.
        var ui = UnityEngine.Object.FindObjectOfType<UINaviInGame>();
        Popup<PopupEndTestShip>(ui, "popupEndTestShip").gameObject.SetActive(false);
        var menu = Popup<PopupMenuInGame>(ui, "popupMenu");
        var die = Popup<PopupDieCountDown>(ui, "popupDieCountDown");
        var lose = Popup<PopupDefeat>(ui, "popupLose");
        var over = Popup<PopupGameOverEndless>(ui, "popupGameOverEndless");
        var victory = Popup<PopupVictory>(ui, "popupVictory");
        Popup<QuestInGame>(ui, "popupQuestInGame");
        Engine.Fill(ui.gameObject);
        Kids(Field<GameObject>(ui, "bar_power"), 5, typeof(Image), typeof(Animation));
        foreach (string name in new[] { "tog_sound", "tog_music", "tog_control" })
        {
            Toggle toggle = Field<Toggle>(menu, name);
            Kids(toggle.gameObject, 3)[2].AddComponent<Text>();
            toggle.onValueChanged.AddListener(on => menu.Toogle_OnCLick(toggle));
        }
        Kids(Field<GameObject>(menu, "oneStar"), 3);
        Kids(Field<GameObject>(menu, "twoStar"), 3);
        foreach (GameObject row in Kids(Field<GameObject>(menu, "threeStar"), 3, typeof(Text)))
        {
            Kids(Kids(row, 2)[1], 1, typeof(Text));
        }
        Kids(Kids(Field<Button>(die, "btn_Revive").gameObject, 3)[0], 2)[1].AddComponent<Text>();
        Kids(Field<Button>(die, "btn_ReviveAds").gameObject, 3);
        GameObject selector = Field<GameObject>(die, "shipSelectorPrefab");
        selector.AddComponent<Image>();
        selector.AddComponent<Button>();
        Kids(selector, 1, typeof(Image));
        Kids(selector, 1);
        Kids(selector, 1, typeof(Text));
        Kids(Kids(Field<Button>(lose, "btnBooster").gameObject, 1)[0], 4);
        Field<Button>(lose, "btnUpgrade").gameObject.AddComponent<BuffTooltip>();
        GameObject[] received = Kids(Kids(Field<Transform>(lose, "popupReceivedBooster").gameObject, 1)[0], 3, typeof(Image));
        Kids(received[2], 1, typeof(Image));
        Field<Button>(over, "btnUpgrade").gameObject.AddComponent<BuffTooltip>();
        Kids(Kids(Field<Button>(over, "btnDoubleGold").gameObject, 1)[0], 2);
        GameObject reward = Resources.Load<GameObject>("Prefabs/UI/RewardVictory");
        SetField(over, "prefabReward", reward);
        SetField(victory, "prefabReward", reward);
    }

    // The ship class that flies a SHIP_NAME.
    public static Type ShipKind(SHIP_NAME name)
    {
        return name == SHIP_NAME.FIZARD ? typeof(ShipFizard) : name == SHIP_NAME.PROXIMO ? typeof(ShipProximo)
            : name == SHIP_NAME.CORVUS ? typeof(ShipCorvus) : name == SHIP_NAME.CRYO ? typeof(ShipCryo) : typeof(ShipCorsair);
    }

    // A popup as a root object of its own, set into the owner's field (a GameObject or the popup) and filled.
    static T Popup<T>(Component owner, string field) where T : Component
    {
        var popup = new GameObject(field).AddComponent<T>();
        bool asObject = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FieldType == typeof(GameObject);
        SetField(owner, field, asObject ? (object)popup.gameObject : popup);
        Engine.Fill(popup.gameObject);
        return popup;
    }

    // The main menu: its camera, UINavigatorController with the parts of its scene that its code finds by child index,
    // and its tab bar (one tab a TAB_TYPE, named after it: icon, selection mark, lock overlay... as children, and a
    // twin in listTab2Tut), and the background that follows the play mode.
    static void BuildHome()
    {
        MainCamera();
        Spawn(typeof(BackgroundMainController));
        var nav = new GameObject("UINavigatorController").AddComponent<UINavigatorController>();
        Engine.Fill(nav.gameObject);
        nav.transform.GetChild(0).gameObject.AddComponent<BuffTooltip>();
        Field<Button>(nav, "btnBack").transform.SetParent(Kids(nav.gameObject, 1)[0].transform, false);
        Kids(nav.g_tab_level_map, 3, typeof(BuffTooltip));
        Kids(nav.img_ava.gameObject, 2, typeof(Image));
        foreach (var group in Kids(nav.g_tabs_quest, 2))
        {
            Kids(group, 2);
        }
        foreach (string effect in new[] { "effectGold1", "effectGold2", "effectCrystal1", "effectCrystal2" })
        {
            Kids(Field<GameObject>(nav, effect), 1, typeof(Animation));
        }
        var types = new[] { TAB_TYPE.TAB_SHOP, TAB_TYPE.TAB_UPGRADE, TAB_TYPE.TAB_PLAY, TAB_TYPE.TAB_QUEST, TAB_TYPE.TAB_GACHA };
        Kids(Field<GameObject>(nav, "listTab2Tut"), types.Length);
        var tabs = Kids(nav.listViewTab, types.Length, typeof(Image), typeof(Button), typeof(ButtonPressed)).Select(t => t.GetComponent<Button>()).ToList();
        for (int i = 0; i < tabs.Count; i++)
        {
            Kids(tabs[i].gameObject, 4, typeof(Image));
            tabs[i].GetComponent<ButtonPressed>().tabType = types[i];
            tabs[i].name = types[i].ToString();
        }
        SetField(nav, "listTabs", tabs);
        SetField(nav, "btnTabShop", tabs[0]);
        SetField(nav, "btnTabGacha", tabs[4]);
        BuildHomeScreens(nav);
    }

    // What the home's screens hold besides their filled fields: the canvas that popups go under, the tooltip prefab with
    // its text, the coin effects' own animations; in the layer prefabs (cached, so done once) the endless button's hold
    // area, the settings' on/off children and the ship carousel's item prefab.
    static void BuildHomeScreens(UINavigatorController nav)
    {
        new GameObject("UICanvas");
        nav.prefabToolTip.SetActive(false);
        nav.prefabToolTip.AddComponent<Tooltip>();
        Kids(nav.prefabToolTip, 1, typeof(Text));
        Engine.Fill(nav.prefabToolTip);
        Field<GameObject>(nav, "effectGold2").AddComponent<Animation>();
        Field<GameObject>(nav, "effectCrystal2").AddComponent<Animation>();
        var home = Resources.Load<GameObject>("Layers/UIHomeController").GetComponent<UIHomeController>();
        if (Field<Button>(home, "btnEndless").GetComponent<BuffTooltip>() != null)
        {
            return;
        }
        Field<Button>(home, "btnEndless").gameObject.AddComponent<BuffTooltip>();
        Field<Tooltip>(home, "toolTip").gameObject.SetActive(false);
        var settings = Resources.Load<GameObject>("Layers/UISettingController").GetComponent<UISettingController>();
        foreach (string button in new[] { "btSound", "btMusic", "btControl" })
        {
            Kids(Field<GameObject>(settings, button), 2);
        }
        SetField(Resources.Load<GameObject>("Layers/UIUpgradeController").GetComponentInChildren<SliderSelectShip>(true), "prefabItemSlider",
            Resources.Load<GameObject>("Prefabs/UI/ItemSelectShip"));
    }

    // What a prefab file would hold: children found by index, with their components.
    public static GameObject[] Kids(GameObject parent, int count, params Type[] types)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            var child = new GameObject(parent.name + i);
            child.transform.SetParent(parent.transform, false);
            foreach (var type in types)
            {
                child.AddComponent(type);
            }
            return child;
        }).ToArray();
    }

    static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    public static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void Spawn(params Type[] types)
    {
        foreach (var type in types)
        {
            new GameObject(type.Name).AddComponent(type);
        }
    }

    static bool Execute(string line)
    {
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return true;
        }
        try
        {
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Engine.Run(Number(parts[1]));
                    break;
                case "show":
                    Show();
                    break;
                case "press":
                    Press(parts[1], parts.Skip(2).ToArray());
                    Engine.Step();
                    break;
                case "mouse":
                    // A finger: its touch begins, moves or ends, and the mouse follows it, as on a phone.
                    bool down = parts[1] == "down";
                    Vector3 at = down ? new Vector3(Number(parts[2]), Number(parts[3])) : Input.mousePosition;
                    TouchPhase phase = !down ? TouchPhase.Ended : Input.GetMouseButton(0) ? TouchPhase.Moved : TouchPhase.Began;
                    Input.SetTouches(new Touch { position = at, deltaPosition = at - Input.mousePosition, phase = phase });
                    Input.SetMouse(down, at);
                    Engine.Step();
                    break;
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), parts[1]));
                    Engine.Step();
                    break;
                case "click":
                    Click(Active(parts[1]));
                    Engine.Step();
                    break;
                case "type":
                    var input = Active(parts[1], typeof(InputField)).GetComponent<InputField>();
                    input.text = string.Join(" ", parts.Skip(2));
                    input.onEndEdit.Invoke(input.text);
                    Engine.Step();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e));
        }
        return true;
    }

    static void Press(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        var component = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
            .FirstOrDefault(c => c.GetType().Name == typeName);
        // With none live, a public static method of the game's own MonoBehaviour type, as the editor's menu calls it.
        Type type = component?.GetType() ?? typeof(StartingScene).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName
            && t.IsSubclassOf(typeof(MonoBehaviour)) && t.GetMethods(BindingFlags.Public | BindingFlags.Static).Any(m => m.Name == methodName));
        if (type == null)
        {
            Console.WriteLine("no live " + typeName);
            return;
        }
        var method = type.GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            Console.WriteLine("no method " + target + " with " + args.Length + " arguments");
            return;
        }
        var values = method.GetParameters().Select((p, i) => Argument(p.ParameterType, args[i])).ToArray();
        method.Invoke(component, values);
    }

    // A pressed method's argument: null, an active object by name (or its component of the parameter's type), an enum
    // value's name, or a plain value.
    static object Argument(Type type, string text)
    {
        if (text == "null")
        {
            return null;
        }
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            GameObject go = Active(text);
            return type == typeof(GameObject) ? go : go.GetComponent(type);
        }
        return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    static float Number(string text)
    {
        return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
    }

    // The active object of that name, or of that path "Parent/Child" where a name repeats, with a component of the type
    // if one is given; the newest where several are.
    static GameObject Active(string path, Type type = null)
    {
        string[] names = path.Split('/');
        return UnityEngine.Object.FindObjectsOfType<GameObject>().LastOrDefault(g => Named(g.transform, names, names.Length - 1)
            && (type == null || g.GetComponent(type) != null))
            ?? throw new ArgumentException("no active " + path);
    }

    static bool Named(Transform t, string[] names, int i)
    {
        return t != null && t.name == names[i] && (i == 0 || Named(t.parent, names, i - 1));
    }

    // A finger's tap: pointer down and up on the object's handlers, then its Button's click or its Toggle's flip.
    static void Click(GameObject go)
    {
        var data = new PointerEventData(EventSystem.current);
        foreach (var handler in go.GetComponents<IPointerDownHandler>())
        {
            handler.OnPointerDown(data);
        }
        foreach (var handler in go.GetComponents<IPointerUpHandler>())
        {
            handler.OnPointerUp(data);
        }
        var button = go.GetComponent<Button>();
        if (button != null && button.enabled && button.interactable)
        {
            button.onClick.Invoke();
        }
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null && toggle.interactable)
        {
            toggle.isOn = !toggle.isOn;
        }
    }

    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (var go in UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
            .Select(t => t.gameObject).Where(g => g.transform.parent == null))
        {
            Console.WriteLine("object: " + go.name);
        }
        // The open screens and popups: the active children of the layer holder and of the canvas.
        GameObject layers = LayerManager.instance != null ? LayerManager.instance.gameObject : null;
        foreach (GameObject holder in new[] { layers, GameObject.Find("UICanvas") }.Where(h => h != null))
        {
            foreach (Transform screen in holder.transform)
            {
                if (screen.gameObject.activeSelf)
                {
                    Console.WriteLine("screen: " + screen.name);
                }
            }
        }
        foreach (var text in UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>()
            .Where(t => !string.IsNullOrEmpty(t.text)))
        {
            Console.WriteLine("text: " + text.name + " = " + text.text);
        }
    }
}
