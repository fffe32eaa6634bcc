// The program's start: does the engine player's part on the engine stand-in (the scene and prefab tables), then runs frames and typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public const string FirstScene = "Init";
    const float Settle = 2f, MenuTimeLimit = 60f;
    static string scene;
    static HashSet<string> panels = new HashSet<string>();
    static readonly List<Component> made = new List<Component>();
    static readonly MethodInfo AddMethod = typeof(Program).GetMethod(nameof(Add), BindingFlags.NonPublic | BindingFlags.Static);

    public static int Main(string[] args)
    {
        Boot();
        Console.Write(Menu());
        for (string line; !EngineHost.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit";)
        {
            Console.Write(Run(line));
        }
        return 0;
    }

    public static void Boot()
    {
        scene = null;
        panels.Clear();
        Scenes();
        Prefabs();
        EngineHost.LoadScene(FirstScene);
        Report();
    }

    // Runs the first scene until the main menu is open (within a time limit) and settled; returns the screen.
    public static string Menu()
    {
        Frames(MenuTimeLimit, PanelMainMenu.bePanelActive);
        Frames(Settle);
        return (PanelMainMenu.bePanelActive() ? "" : "the main menu did not open within " + MenuTimeLimit + " s\n") + Screen();
    }

    // One typed command; returns what it prints.
    public static string Run(string command)
    {
        string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "", argument = words.Length > 1 ? words[1].Trim() : "";
        switch (verb)
        {
            case "click":
                GameObject target = Find(argument);
                if (target == null) return "no active object named " + argument + "\n";
                PointerEventData pointer = new PointerEventData(EventSystem.current);
                // As the event system does, an exception in a handler is logged and the player goes on.
                try
                {
                    ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerDownHandler);
                    ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerUpHandler);
                    if (!ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerClickHandler)) return argument + " takes no click\n";
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
                break;
            case "back":
                EngineHost.PressKey(KeyCode.Escape);
                break;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Frames(seconds);
                return "";
            case "screen":
                return Screen();
            case "quit":
            case "":
                return "";
            default:
                return "commands: click NAME, back, wait SECONDS, screen, quit\n";
        }
        Frames(Settle);
        return EngineHost.QuitRequested ? "the game quit\n" : "";
    }

    // The active objects as an indented tree, with their Text values and which are buttons.
    public static string Screen()
    {
        StringBuilder text = new StringBuilder("scene " + EngineHost.ActiveScene + ", " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s\n");
        foreach (Transform root in Roots())
        {
            Tree(root, 0, text);
        }
        return text.ToString();
    }

    static void Tree(Transform node, int depth, StringBuilder text)
    {
        if (!node.gameObject.activeInHierarchy) return;
        text.Append(' ', depth * 2).Append(node.name);
        foreach (Text label in node.gameObject.GetComponents<Text>()) text.Append(" \"").Append(label.text).Append('"');
        if (node.gameObject.GetComponents<IPointerClickHandler>().Length > 0) text.Append(" [button]");
        text.Append('\n');
        for (int i = 0; i < node.childCount; i++) Tree(node.GetChild(i), depth + 1, text);
    }

    // The roots of the active objects; every object the engine makes is untagged unless the scripts tag it.
    static List<Transform> Roots()
    {
        List<Transform> roots = new List<Transform>();
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Untagged"))
        {
            Transform root = g.transform;
            while (root.parent != null) root = root.parent;
            if (!roots.Contains(root)) roots.Add(root);
        }
        return roots;
    }

    // The deepest active object of that name, the latest made if several.
    static GameObject Find(string name)
    {
        GameObject found = null;
        int foundDepth = -1;
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Untagged"))
        {
            int depth = 0;
            for (Transform t = g.transform.parent; t != null; t = t.parent) depth++;
            if (g.name == name && depth >= foundDepth) { found = g; foundDepth = depth; }
        }
        return found;
    }

    static void Frames(float seconds, Func<bool> until = null)
    {
        for (float end = Time.unscaledTime + seconds - EngineHost.FrameStep / 2; Time.unscaledTime < end && !EngineHost.QuitRequested && (until == null || !until());)
        {
            EngineHost.Frame();
            Report();
        }
    }

    // Prints the scene loads and the panels that open or close on the canvases.
    static void Report()
    {
        if (scene != EngineHost.ActiveScene) Console.WriteLine("scene " + (scene = EngineHost.ActiveScene));
        if (!UiMgr.self) return;
        HashSet<string> open = new HashSet<string>();
        foreach (GameObject canvas in new[] { UiMgr.self.uiCanvas, UiMgr.self.uiCanvas_BG.gameObject, UiMgr.self.uiCanvas_UP.gameObject })
        {
            foreach (Transform panel in Enumerable.Range(0, canvas.transform.childCount).Select(canvas.transform.GetChild))
            {
                if (panel.gameObject.activeInHierarchy && panel != Data.self.uiPool?.transform) open.Add(panel.name);
            }
        }
        foreach (string name in open) if (!panels.Contains(name)) Console.WriteLine("panel " + name + " opened");
        foreach (string name in panels) if (!open.Contains(name)) Console.WriteLine("panel " + name + " closed");
        panels = open;
    }

    // The scene table: the root objects the scripts find by name and the scripts on them.
    static void Scenes()
    {
        EngineHost.RegisterScene(FirstScene, () =>
        {
            // ToolUpdate, the only writer of Tool.time (energy, timers, combos), runs all the time and before the other scripts.
            GameObject initSet = new GameObject("InitSet");
            Add<ToolUpdate>(initSet);
            Add<InitSet>(initSet);
            // The managers that are not DontDestroyOnLoad ride on the persistent Data object, so every scene has them.
            GameObject data = new GameObject("Data");
            Add<Data>(data); Add<ADManager>(data); Add<RoleDataConfig>(data); Add<Constant>(data); Add<ShowGiftBox>(data); Add<TeachMgr>(data); Add<UIPathMgr>(data); Add<ReadXml>(data);
            GameObject sound = new GameObject("SoundEffectMgr");
            Add<SoundEffectMgr>(sound); Add<SoundSpecialEffectMgr>(sound);
            Add<EnargyMgr>(new GameObject("EnargyMgr"));
            UiMgr ui = Add<UiMgr>(new GameObject("UiMgr"));
            ui.uiCanvas = Canvas(ui.gameObject, "uiCanvas");
            ui.uiCanvas_BG = Add<ControlShowNum>(Canvas(ui.gameObject, "uiCanvas_BG"));
            ui.uiCanvas_UP = Add<ControlShowNum>(Canvas(ui.gameObject, "uiCanvas_UP"));
            ui.panelLoading = Add<PanelLoading>(Child(ui.uiCanvas, "PanelLoading", false));
            ui.panelShowTips = Add<PanelShowTips>(Child(ui.uiCanvas, "PanelShowTips", false));
        });
        EngineHost.RegisterScene("UIScene", () =>
        {
            Add<Pool>(Rect(new GameObject("UiPool")));
            Add<Pool>(new GameObject("PathPool")).isDontDestroyOnLoad = true;
            Add<PanelCarport>(new GameObject("PanelCarport"));
        });
        EngineHost.RegisterScene("Data", () =>
        {
            Add<Pool>(new GameObject("ObjectPool")).isDontDestroyOnLoad = true;
            Add<ChapterMgr>(new GameObject("ChapterMgr"));
            Add<GamePlayers>(new GameObject("GamePlayers"));
            Add<RabbitMgr>(new GameObject("RabbitMgr"));
            Add<WeatherMgr>(new GameObject("WeatherMgr"));
        });
        // Every level scene named by the chapter settings holds the same objects.
        foreach (JsonData chapter in JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Settings", "ChapterMgr.json")))["chaptersCtrl"])
        {
            EngineHost.RegisterScene((string)chapter["chapterName"], () =>
            {
                Add<StartPoint>(new GameObject("StartPoint"));
                Add<FlyShootModel>(new GameObject("FlyShootModel"));
                Add<CameraMgr>(new GameObject("CameraMgr"));
                Add<StoryDialogMgr>(new GameObject("StoryDialogMgr"));
            });
        }
        EngineHost.RegisterScene("Clear", () => { });
        EngineHost.RegisterScene("PanelCarport", () => { });
    }

    // The prefab table: each path the scripts load and the script its root carries.
    static void Prefabs()
    {
        Panel<InitGame>("InitGame");
        Panel<PanelMainMenu>("PanelMainMenu");
        Panel<PanelSelectTank>("PanelSelectRole");
        Panel<PanelSelectPlane>("PanelSelectCar");
        Panel<PanelSelectMember>("PanelSelectMember");
        Panel<PanelTankUpdate>("PanelUpLVRole");
        Panel<PanelPlaneUpdate>("PanelUpLVCar");
        Panel<PanelUpdate>("PanelUpdate");
        Panel<PanelSelectChapter>("PanelSelectChapter");
        Panel<PanelLevelGoal>("Panellevelgoal");
        Panel<GamePanel>("GamePanel");
        Panel<PanelGameSuccess>("PanelSuccess");
        Panel<PanelGameFail>("PanelFail");
        Panel<PanelGameRelive>("PanelGameRelive");
        Panel<PanelGameRepair>("PanelGameRepair");
        Panel<PanelRepairTips>("PanelrepairTips");
        Panel<PanelBuyRoleTips>("PanelBuyRoleTips");
        Panel<PanelStoryDialog>("PanelStoryDialog");
        Panel<PanelTeach>("PanelTeach");
        Panel<PanelTryUseRole>("PanelTryUse");
        Panel<SkipCamera>("Skip");
        Panel<PanelLevelGoalEndLess>("PanelEndLessGoal");
        Panel<PanelEndLessGetTreasure>("PanelEndLessGetTreasure");
        Panel<PanelEndLessSettle>("PanelEndLessSettle");
        Panel<PanelSupply>("PanelEndLessSupply");
        Panel<PanelGameShop>("Shop");
        Panel<PanelLucky>("Lucky");
        Panel<PanelLuckyGaiLv>("PanelLuckyGaiLv");
        Panel<PanelLuckyGet>("PanelLuckyGet");
        Panel<PanelLotteryGet>("PanelLotteryGet");
        Panel<PanelTicketTips>("PanelTicketTips");
        Panel<PanelDadgeTips>("PanelDadgeTips");
        Panel<PanelHeartTips>("PanelheartTips");
        Panel<PanelRMBTips>("PanelRMBTips");
        Panel<PanelBackPacket>("PanelBackPacket");
        Panel<PanelBackPacketTips>("PanelBackPacketTips");
        Panel<PanelGameOption>("PanelGameOption");
        Panel<PanelOnlineReward>("PanelOnlineReward");
        Panel<PanelBanHao>("PanelBanHao");
        Panel<PanelSevenLogin>("PanelSevenLogin");
        Panel<PanelGetReward>("PanelSevenLoginGet");
        Panel<PanelShowVideo>("PanelSevenLoginVideo");
        Panel<PanelBuyGift_01>("PanelGift_0.1");
        Panel<PanelBuyGift_01>("PanelGift_0.01");
        Panel<PanelGiftCarAll>("PanelGiftTankAll_30");
        Panel<PanelGiftLHQ>("PanelGiftLHQ_0.01");
        Panel<PanelGiftNoNormal>("PanelGiftNoNormal");
        Panel<PanelGiftRole2WD>("PanelGiftRole2WD_30");
        Panel<PanelGiftRoleAll>("PanelGiftRoleAll_25");
        Panel<PanelGiftRoleAll>("PanelGiftRoleAll_25_2");
        Panel<PanelGiftYSQ>("PanelGifYSQ_20");
        Panel<PanelPushBuyCar>("PanelPushZhanShenJiJia");
        Panel<PanelPushBuyCar>("PanelPushXinJiJiJia");
        Panel<PanelPushBuyRole>("PanelPushLYY");
        Panel<PanelPushBuyRole>("PanelPushHJXYY");
        Panel<PanelVip>("PanelVIP");
        Panel<PanelVip>("PanelVIP_Gold");
        Panel<PanelVip>("PanelVIP_ZhiZun");
        foreach (string path in new[] { "Car/ChangeCarPath", "Car/GetOffCarPath", "Car/LockCarPath" })
        {
            EngineHost.RegisterPrefab(path, root => Add<Spring>(Child(Add<SpringPath>(root).gameObject, "Spring")));
        }
        foreach (weatherType type in Enum.GetValues(typeof(weatherType)))
        {
            EngineHost.RegisterPrefab("Weather/" + type, root => { });
            EngineHost.RegisterPrefab("Weather/" + type + "_big", root => { });
        }
    }

    // What a script's object holds besides its settings, where the scripts need it: the entries of the
    // lists they index (empty clips, sprites and placeholder objects), hidden sub-panels, the copies'
    // templates, and the buttons the inspector wires to its methods.
    static readonly Dictionary<Type, Action<Component>> Parts = new Dictionary<Type, Action<Component>>
    {
        [typeof(InitGame)] = Part<InitGame>(p =>
        {
            p.sceneAniList = new[] { Add<Animator>(Child(p.gameObject, "sceneAni")) };
            Buttons(p, "BtnBack");
            p.btnBack = p.transform.Find("BtnBack");
        }),
        [typeof(SoundEffectMgr)] = Part<SoundEffectMgr>(p =>
        {
            p.E_UI_Tank = new AudioClip[Data.MaxPlayer];
            p.E_UI_CarI_PlayerI = Enumerable.Range(0, Data.MaxCar).Select(i => new SoundEffectMgr.PlayerI_Audio { playerI_Audio = new AudioClip[Data.MaxPlayer] }).ToList();
            p.E_Settle_Star = new AudioClip[3];
            p.E_Pass_Level = new AudioClip[1];
        }),
        // Two names per role, below and above its stage level.
        [typeof(RoleDataConfig)] = Part<RoleDataConfig>(p =>
        {
            foreach (RoleData role in p.sheepsDataConfig.Concat(p.carsDataConfig).Concat(p.rabbitsDataConfig)) role.nameByLV = new Sprite[2];
        }),
        [typeof(Constant)] = Part<Constant>(p =>
        {
            p.roleHeadImg = new Sprite[Data.MaxPlayer];
            p.carHeadImg = new Sprite[Data.MaxCar];
            p.panterHeadImg = new Sprite[Data.MaxRabbit];
            p.starLvImg = new Sprite[1];
        }),
        [typeof(PanelShowTips)] = Part<PanelShowTips>(p =>
        {
            ShowWordTips word = Add<ShowWordTips>(Child(p.gameObject, "showWordTips", false));
            word.thisTF = (RectTransform)word.transform;
            p.showWordTips = word.gameObject;
            p.showRoleUpLvAni = Add<ShowTips>(Child(p.gameObject, "showRoleUpLvAni", false)).gameObject;
        }),
        // One template per sheep, car and rabbit; Awake makes the clones.
        [typeof(PanelCarport)] = Part<PanelCarport>(p =>
        {
            p.DoRotateYuan = Add<DoRotate>(Child(p.gameObject, "DoRotateYuan"));
            p.driverMovePath = Add<SpringPath>(Child(p.gameObject, "driverMovePath"));
            p.driverMoveBackPath = Add<SpringPath>(Child(p.gameObject, "driverMoveBackPath"));
            p.driverCreate = Enumerable.Range(0, Data.MaxPlayer).Select(i =>
            {
                UiDriver driver = Add<UiDriver>(Child(p.gameObject, "driver" + i, false));
                driver.roleName = (RoleName)(i + 1);
                return driver;
            }).ToList();
            p.vehicleCreate = Enumerable.Range(0, Data.MaxCar).Select(i => Add<UiVehicle>(Child(p.gameObject, "vehicle" + i, false))).ToList();
            p.rabbitCreate = Children(p.gameObject, "rabbit", Data.MaxRabbit, false).ToList();
            p.rabbitPosTFs = Children(p.gameObject, "rabbitPos", Data.MaxRabbit);
        }),
        [typeof(SpringPath)] = Part<SpringPath>(p => p.pathPointTFs = Children(p.gameObject, "point", 2)),
        [typeof(PanelMainMenu)] = Part<PanelMainMenu>(p => p.cdKeyPanel = Add<CDKeyPanel>(Child(p.gameObject, "cdKeyPanel", false))),
        [typeof(PanelOnlineReward)] = Part<PanelOnlineReward>(p => Buttons(p, "BtnReward", "BtnBack")),
        [typeof(PanelBanHao)] = Part<PanelBanHao>(p => Buttons(p, "BtnBack")),
        [typeof(LoginReward)] = Part<LoginReward>(p =>
        {
            p.loginsTF = Children(p.gameObject, "login", 7);
            p.gousTF = Children(p.gameObject, "gou", 7);
        }),
        [typeof(PanelGameOption)] = Part<PanelGameOption>(p =>
        {
            Buttons(p, "BtnBack", "BtnMusic", "BtnHelp", "BtnAbout", "BtnMore");
            p.btnMore = p.transform.Find("BtnMore");
            p.panelOptoin = Child(p.gameObject, "panelOptoin").transform;
            p.panelAbout = Add<PanelGameAbout>(Child(p.gameObject, "panelAbout", false));
            p.panelHelp = Add<PanelGameHelp>(Child(p.gameObject, "panelHelp", false));
            p.panelAbout.optionTF = p.panelHelp.optionTF = p.panelOptoin;
        }),
        [typeof(PanelGameAbout)] = Part<PanelGameAbout>(p => Buttons(p, "exitPanel")),
        [typeof(PanelGameHelp)] = Part<PanelGameHelp>(p => Buttons(p, "exitPanel")),
        [typeof(PanelTeach)] = Part<PanelTeach>(p =>
        {
            Buttons(p, "BtnTeach");
            p.btnTeackTF = p.transform.Find("BtnTeach");
        }),
        [typeof(PanelLucky)] = Part<PanelLucky>(p => Add<LuckyData>(p.gameObject)),
        [typeof(PanelGameShop)] = Part<PanelGameShop>(p => Buttons(p, "BtnBack", "BtnGold", "BtnDiamond", "BtnGift")),
        [typeof(PanelStoryDialog)] = Part<PanelStoryDialog>(p => Buttons(p, "BtnTouch")),
        [typeof(SortCompent)] = Part<SortCompent>(p => p.roleLvTX = new[] { Add<Text>(Child(p.gameObject, "roleLvTX")) }),
    };

    static Action<Component> Part<T>(Action<T> part) where T : Component
    {
        return component => part((T)component);
    }

    static void Panel<T>(string name) where T : Component
    {
        EngineHost.RegisterPrefab("UI/Panel/" + name, root =>
        {
            made.Clear();
            Add<T>(Rect(root));
            Wire();
        });
    }

    // A component as the tables add it: with its settings file applied before the engine fills the rest.
    static T Add<T>(GameObject gameObject) where T : Component
    {
        T component = gameObject.AddComponent<T>();
        Settings.Apply(component);
        if (Parts.TryGetValue(typeof(T), out Action<Component> part)) part(component);
        made.Add(component);
        return component;
    }

    // A panel's fields typed as a game script, wired as in the prefab: to the script on the object or a parent,
    // else to a child named after the field that carries the script, wired the same way.
    static void Wire()
    {
        for (int i = 0; i < made.Count; i++)
        {
            foreach (FieldInfo field in made[i].GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type type = field.FieldType;
                if (type.Assembly == typeof(UiMgr).Assembly && type.IsSubclassOf(typeof(Component)) && !type.IsAbstract && !field.IsDefined(typeof(NonSerializedAttribute))
                    && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && (Object)field.GetValue(made[i]) == null)
                {
                    field.SetValue(made[i], Parent(made[i].transform, type) ?? AddMethod.MakeGenericMethod(type).Invoke(null, BindingFlags.DoNotWrapExceptions, null, new object[] { Child(made[i].gameObject, field.Name) }, null));
                }
            }
        }
    }

    static Component Parent(Transform transform, Type type)
    {
        for (; transform != null; transform = transform.parent)
        {
            foreach (Component component in transform.gameObject.GetComponents<Component>())
            {
                if (type.IsInstanceOfType(component)) return component;
            }
        }
        return null;
    }

    static GameObject Rect(GameObject gameObject)
    {
        gameObject.AddComponent<RectTransform>();
        return gameObject;
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject child = new GameObject(name);
        if (parent.transform is RectTransform) child.AddComponent<RectTransform>();
        child.transform.SetParent(parent.transform, false);
        child.SetActive(active);
        return child;
    }

    static Transform[] Children(GameObject parent, string name, int count, bool active = true)
    {
        return Enumerable.Range(0, count).Select(i => Child(parent, name + i, active).transform).ToArray();
    }

    // A canvas holds real panels, so a name it lacks is not made up for it.
    static GameObject Canvas(GameObject parent, string name)
    {
        GameObject canvas = Child(parent, name);
        Rect(canvas).AddComponent<Canvas>();
        EngineHost.SetPlaceholder(canvas, false);
        return canvas;
    }

    // The buttons the inspector wires to the script's methods, one child each, named by the method.
    static void Buttons(MonoBehaviour script, params string[] methods)
    {
        foreach (string method in methods)
        {
            InspectorCall call = Child(script.gameObject, method).AddComponent<InspectorCall>();
            call.target = script;
            call.method = method;
        }
    }
}

// A button's call as the inspector stores it: kept when the prefab is instantiated, unlike a listener added by code.
public class InspectorCall : MonoBehaviour, IPointerClickHandler
{
    public MonoBehaviour target;
    public string method;

    public void OnPointerClick(PointerEventData eventData)
    {
        target.GetType().GetMethod(method, Type.EmptyTypes).Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
