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
    static GameObject held;
    static PointerEventData touch;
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
        held = null;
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
        // A press's or a swipe's object and side.
        string side = argument.EndsWith(" left") ? "left" : argument.EndsWith(" right") ? "right" : "", name = argument.Substring(0, argument.Length - side.Length).Trim();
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
            case "press":
                held = Find(name);
                if (held == null) return "no active object named " + name + "\n";
                touch = Touch(held, side);
                // As a touch: pointer-down and the start of a possible drag; the pointer stays put while held, so no drag event follows.
                Press(held, ExecuteEvents.pointerDownHandler);
                Press(held, ExecuteEvents.initializePotentialDrag);
                EngineHost.PointerHeld = true;
                break;
            // A finger down at the object's centre drags to its side and lifts there.
            case "swipe":
                GameObject area = Find(name);
                if (area == null) return "no active object named " + name + "\n";
                touch = Touch(area, "");
                Press(area, ExecuteEvents.pointerDownHandler);
                Press(area, ExecuteEvents.beginDragHandler);
                touch = Touch(area, side);
                Press(area, ExecuteEvents.dragHandler);
                Press(area, ExecuteEvents.endDragHandler);
                Press(area, ExecuteEvents.pointerUpHandler);
                break;
            case "release" when held != null:
                EngineHost.PointerHeld = false;
                Press(held, ExecuteEvents.pointerUpHandler);
                Press(held, ExecuteEvents.endDragHandler);
                held = null;
                break;
            // Nothing pressed: nothing to let go.
            case "release":
                return "";
            case "type":
                string[] typed = argument.Split(' ', 2);
                InputField field = Find(typed[0])?.GetComponent<InputField>();
                if (field == null) return "no active input field named " + typed[0] + "\n";
                field.text = typed.Length > 1 ? typed[1] : "";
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
                return "commands: click NAME, press NAME [left|right], release, swipe NAME left|right, type NAME TEXT, back, wait SECONDS, screen, quit\n";
        }
        Frames(Settle);
        return EngineHost.QuitRequested ? "the game quit\n" : "";
    }

    // A button pressed or let go by the held touch; as the event system does, an exception in a handler is logged.
    static void Press<T>(GameObject button, ExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler
    {
        try { ExecuteEvents.Execute(button, touch, functor); }
        catch (Exception e) { Debug.LogError(e); }
    }

    // Where a press touches: objects have no screen rect here, so at the object's position taken as screen pixels, or left or right
    // of it by half the move pad's radius (150 of the 960 units across the screen that the pad measures in). The pointer moves there.
    static PointerEventData Touch(GameObject target, string side)
    {
        float offset = side == "left" ? -150 : side == "right" ? 150 : 0;
        EngineHost.PointerPosition = (Vector2)target.transform.position + new Vector2(offset * UnityEngine.Screen.width / 960, 0);
        return new PointerEventData(EventSystem.current) { position = EngineHost.PointerPosition };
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
        // A number drawn in digit pictures reads as the digits shown.
        if (node.GetComponent<SpriteNumber>()) text.Append(" \"").Append(string.Concat(node.GetComponentsInChildren<Image>().Where(i => i.sprite).Select(i => i.sprite.name))).Append('"');
        if (node.gameObject.GetComponents<IPointerClickHandler>().Length > 0) text.Append(" [button]");
        text.Append('\n');
        for (int i = 0; i < node.childCount; i++) Tree(node.GetChild(i), depth + 1, text);
    }

    // The roots of the active objects.
    static IEnumerable<Transform> Roots()
    {
        return EngineHost.Objects.Where(g => g.activeInHierarchy && g.transform.parent == null).Select(g => g.transform);
    }

    // The deepest active object of that name, the latest made if several.
    static GameObject Find(string name)
    {
        GameObject found = null;
        int foundDepth = -1;
        foreach (GameObject g in EngineHost.Objects.Where(g => g.activeInHierarchy))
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
            Add<SpriterNumberMgr>(new GameObject("SpriterNumberMgr"));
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
                // The level's camera, the main camera at its depth.
                GameObject camera = new GameObject("CameraMgr") { tag = "MainCamera" };
                camera.AddComponent<Camera>().depth = -1;
                CameraMgr cameraMgr = Add<CameraMgr>(camera);
                // Its start and end doors, the bounds the player walks in: 100 units behind and ahead of the start point.
                (cameraMgr.doorS, cameraMgr.doorE) = (new GameObject("doorS").transform, new GameObject("doorE").transform);
                (cameraMgr.doorS.position, cameraMgr.doorE.position) = (new Vector3(0, 0, -100), new Vector3(0, 0, 100));
                Add<StoryDialogMgr>(new GameObject("StoryDialogMgr"));
                if ((string)chapter["chapterName"] == "EndLess") EndLessLevel();
            });
        }
        EngineHost.RegisterScene("Clear", () => { });
        EngineHost.RegisterScene("PanelCarport", () => { });
    }

    // The endless level's driver and the templates its settings name: road tiles, a wave whose room ends the wave, a road sign and the supply station;
    // and the car that follows the player, which the supply station repairs.
    static void EndLessLevel()
    {
        EndLessModeMgr endLess = Add<EndLessModeMgr>(new GameObject("EndLessModeMgr"));
        GameObject road = Child(endLess.gameObject, "Road1"), wave = Child(endLess.gameObject, "Enemy1"), sign = Child(endLess.gameObject, "RoadSigns"), station = Child(endLess.gameObject, "Station");
        Add<SingleRoad>(road).trigger = Add<RoadCreatTrigger>(Child(road, "trigger"));
        EnemyCreat room = Add<EnemyCreat>(Child(Child(wave, "rooms"), "room"));
        room.isEndAttackRoom = true;
        room.DoorTFs = Children(room.gameObject, "door", 2);
        Add<RoadSigns>(sign).icon = new[] { Child(sign, "icon") };
        // The station's controller: beTransform enters its intro, where StationAni hands control back once the intro is over.
        Animator stationAni = Add<Animator>(Child(station, "stationAni"));
        stationAni.transitions.Add(("beTransform", 1, "Transform"));
        stationAni.behaviours.Add(("Transform", new StationAni()));
        Add<Station>(station);
        endLess.prefabList.AddRange(new[] { road, wave, sign, station });
        // The follow car's controller, in its stand state from the start.
        FollowC follow = Add<FollowC>(new GameObject("FollowC"));
        follow.myAnimator = Add<Animator>(Child(follow.gameObject, "myAnimator"));
        follow.myAnimator.Play("Stand");
        follow.myAnimator.behaviours.Add(("Stand", new StandFollowC()));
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
        // Each digit picture named by its digit.
        [typeof(SpriterNumberMgr)] = Part<SpriterNumberMgr>(p =>
        {
            foreach (FieldInfo field in typeof(SpriterNumberMgr).GetFields().Where(f => f.FieldType == typeof(Sprite[]))) field.SetValue(p, Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray());
        }),
        // Five digit slots.
        [typeof(SpriteNumber)] = Part<SpriteNumber>(p =>
        {
            foreach (Transform digit in Children(p.gameObject, "digit", 5)) Add<Image>(digit.gameObject);
        }),
        [typeof(SoundEffectMgr)] = Part<SoundEffectMgr>(p =>
        {
            p.E_UI_Tank = new AudioClip[Data.MaxPlayer];
            p.E_UI_CarI_PlayerI = Enumerable.Range(0, Data.MaxCar).Select(i => new SoundEffectMgr.PlayerI_Audio { playerI_Audio = new AudioClip[Data.MaxPlayer] }).ToList();
            p.E_Settle_Star = new AudioClip[3];
            p.E_Pass_Level = p.E_EndlessSuccess = new AudioClip[1];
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
            // The camera's controller: StateI n enters the camera state named by CameraChange n.
            p.cameraAnimator = Add<Animator>(Child(p.gameObject, "cameraAnimator"));
            foreach (PanelCarport.CameraChange state in Enum.GetValues(typeof(PanelCarport.CameraChange))) p.cameraAnimator.transitions.Add(("StateI", (int)state, state.ToString()));
            p.driverMovePath = Add<SpringPath>(Child(p.gameObject, "driverMovePath"));
            p.driverMoveBackPath = Add<SpringPath>(Child(p.gameObject, "driverMoveBackPath"));
            // The sheep are prefabs, so each clone wakes and takes its animator when it is made.
            p.driverCreate = Enumerable.Range(0, Data.MaxPlayer).Select(i => Prefab("PanelCarport/driver" + i, root =>
            {
                Add<UiDriver>(root).roleName = (RoleName)(i + 1);
                // Its controller: StateI n enters its idle (0), its idle in the car (31), or the clip it plays once and waits on:
                // the greeting UI_come (Happy), the special idle UI_IdleSpecial (Special), with the partner UI_interact (Rabbit_Come).
                Animator animator = Add<Animator>(Child(root, "myAnimator"));
                foreach ((int state, string clip) in new[] { (0, "UI_Idle"), (31, "UI_CarIdle"), (39, "UI_come"), (40, "UI_IdleSpecial"), (41, "UI_interact") }) animator.transitions.Add(("StateI", state, clip));
            }).GetComponent<UiDriver>()).ToList();
            // Each car has its default seat, entry 0 of its seat list.
            p.vehicleCreate = Enumerable.Range(0, Data.MaxCar).Select(i =>
            {
                UiVehicle vehicle = Add<UiVehicle>(Child(p.gameObject, "vehicle" + i, false));
                vehicle.driverParentInfoLst.Add(new DriverParentInfo());
                // Its controller: StateI 0 its idle, 39 and 40 the greeting and the special idle it plays once and waits on.
                Animator animator = vehicle.myAnimator = Add<Animator>(Child(vehicle.gameObject, "myAnimator"));
                foreach ((int state, string clip) in new[] { (0, "UI_Idle"), (39, "UI_come"), (40, "UI_IdleSpecial") }) animator.transitions.Add(("StateI", state, clip));
                return vehicle;
            }).ToList();
            p.rabbitCreate = Children(p.gameObject, "rabbit", Data.MaxRabbit, false).Select(t => Add<UiRabbit>(t.gameObject).transform).ToList();
            p.rabbitPosTFs = Children(p.gameObject, "rabbitPos", Data.MaxRabbit);
        }),
        // The slide area's EventTrigger entries: begin-drag, drag and pointer-click.
        [typeof(SlideEventTrigger)] = Part<SlideEventTrigger>(p =>
        {
            InspectorPress entries = p.gameObject.AddComponent<InspectorPress>();
            (entries.target, entries.beginDrag, entries.drag, entries.click) = (p, "SetBeginDrag", "SetDrag", "PointClick");
        }),
        [typeof(SpringPath)] = Part<SpringPath>(p => p.pathPointTFs = Children(p.gameObject, "point", 2)),
        [typeof(PanelMainMenu)] = Part<PanelMainMenu>(p =>
        {
            // The CD-key panel: its key field and the buttons the inspector wires to its methods.
            p.cdKeyPanel = Add<CDKeyPanel>(Child(p.gameObject, "cdKeyPanel", false));
            p.cdKeyPanel.keyInput = Add<InputField>(Child(p.cdKeyPanel.gameObject, "keyInput"));
            Buttons(p.cdKeyPanel, "BtnOK", "BtnBack");
            // The 360 button is the object its channel check shows, with the channel's texture.
            p.btn360TF = (p.btn360 = Child(p.gameObject, "btn360")).AddComponent<RawImage>().transform;
        }),
        // Saved inactive: its map's tiles read PanelSelectChapter.self, which OpenPanel sets before showing it. Tile images (locked, current, passed) for every chapter type.
        [typeof(PanelSelectChapter)] = Part<PanelSelectChapter>(p =>
        {
            p.gameObject.SetActive(false);
            BtnYSQ ysq = Add<BtnYSQ>(Child(p.gameObject, "btnYSQTF"));
            // Its animator: Open enters the open state it waits for.
            (ysq.myAnimator = Add<Animator>(Child(ysq.gameObject, "myAnimator"))).transitions.Add(("Open", 1, "RedParket_Open"));
            p.btnYSQTF = ysq.transform;
            // Its button controller, on the same buttons as in the prefab (the endless button is only its own).
            BtnControlSelectChapter control = Add<BtnControlSelectChapter>(p.gameObject);
            foreach (FieldInfo field in typeof(BtnControlSelectChapter).GetFields().Where(f => f.FieldType == typeof(Button)))
            {
                Button button = Add<Button>(Child(p.gameObject, field.Name));
                field.SetValue(control, button);
                typeof(PanelSelectChapter).GetField(field.Name)?.SetValue(p, button.gameObject);
            }
            Sprite[] images = new[] { "locked", "current", "passed" }.Select(n => new Sprite { name = n }).ToArray();
            p.chapterImgType = Enum.GetValues(typeof(ChapterTargetType)).Cast<ChapterTargetType>().Select(type => new PanelSelectChapter.ChapterBtnType { targetType = type, chapterImg = images }).ToArray();
        }),
        // One count and one chosen mark per card of cardItems.
        [typeof(CardControl)] = Part<CardControl>(p =>
        {
            p.cardNums = Enumerable.Range(0, 3).Select(i => Add<Text>(Child(p.gameObject, "cardNum" + i))).ToArray();
            p.cardUses = Children(p.gameObject, "cardUse", 3, false);
        }),
        // One look per partner, and its button the inspector wires to BtnSelect(i); the partners' show, a place for each.
        [typeof(PanelSelectMember)] = Part<PanelSelectMember>(p =>
        {
            p.roleUIShow = Add<RoleUIShow>(Child(p.gameObject, "roleUIShow"));
            (p.roleUIShow.roleType, p.roleUIShow.rabbitPos) = (RoleType.T_Rabbit, Children(p.roleUIShow.gameObject, "rabbitPos", Data.MaxRabbit));
            p.memberUIShows = Enumerable.Range(0, Data.MaxRabbit).Select(i => new PanelSelectMember.MemberUIShow()).ToArray();
            for (int i = 0; i < Data.MaxRabbit; i++) Call(Child(p.gameObject, "BtnSelect" + i), p, "BtnSelect", i);
        }),
        // The map's pages of five chapter tiles each, on a strip in a viewport one page wide; the scroll view tells the map when the
        // strip moves; the arrows are the panel's.
        [typeof(ChaptersMap)] = Part<ChaptersMap>(p =>
        {
            p.viewPort = (RectTransform)Child(p.gameObject, "viewPort").transform;
            p.chapters = p.chaptersTF = (RectTransform)Child(p.viewPort.gameObject, "chaptersTF").transform;
            Transform[] pages = Children(p.chapters.gameObject, "page", Data.self.ChapterMaxNum / 5);
            p.chaptersTF.sizeDelta = new Vector2(p.viewPort.rect.width * pages.Length, p.viewPort.rect.height);
            InspectorScroll scroll = p.gameObject.AddComponent<InspectorScroll>();
            (scroll.content, scroll.target, scroll.method) = (p.chaptersTF, p, "adjustChaptersMap");
            BtnControlSelectChapter control = p.transform.parent.GetComponent<BtnControlSelectChapter>();
            (p.btnLeft, p.btnRight) = (control.btnLeft, control.btnRight);
            for (int i = 0; i < Data.self.ChapterMaxNum; i++)
            {
                ChapterItem tile = Add<ChapterItem>(Child(pages[i / 5].gameObject, "chapter" + i));
                (tile.btn, tile.starsTF) = (tile.gameObject.AddComponent<Button>(), Children(tile.gameObject, "star", 3));
            }
        }),
        [typeof(PanelOnlineReward)] = Part<PanelOnlineReward>(p => Buttons(p, "BtnReward", "BtnBack")),
        [typeof(PanelBanHao)] = Part<PanelBanHao>(p => Buttons(p, "BtnBack")),
        [typeof(LoginReward)] = Part<LoginReward>(p =>
        {
            p.loginsTF = Children(p.gameObject, "login", 7);
            p.gousTF = Children(p.gameObject, "gou", 7);
        }),
        // The buttons it shows and hides are the seven-day panel's own.
        [typeof(LoginInAni)] = Part<LoginInAni>(p =>
        {
            PanelSevenLogin panel = p.GetComponentInParent<PanelSevenLogin>();
            p.btnReward = (panel.btnGet = Add<Button>(Child(panel.gameObject, "btnGet"))).transform;
            p.btnVip = (panel.btnVipGet = Add<Button>(Child(panel.gameObject, "btnVipGet"))).transform;
            p.btnVideo = (panel.btnVideo = Add<Button>(Child(panel.gameObject, "btnVideo"))).transform;
        }),
        // A slot for each item of the longest reward list shown (PanelShowVideo's two).
        [typeof(PanelGetReward)] = Part<PanelGetReward>(p => p.rewardItems = Children(p.gameObject, "rewardItem", 2, false).Select(t => new PanelGetReward.RewardItem
        {
            rewardItem = t.gameObject, rewardImg = Add<Image>(t.gameObject), rewardNum = Add<Text>(t.gameObject), appearAni = Add<Animator>(t.gameObject), appearParticle = Child(t.gameObject, "appearParticle", false)
        }).ToList()),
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
            // Hidden until a step opens it (SetTeachEnum shows it, setHideTeach hides it).
            p.gameObject.SetActive(false);
        }),
        // Its rates buttons, wired to BtnGaiLv with 0 (normal) and 1 (special).
        [typeof(PanelLucky)] = Part<PanelLucky>(p =>
        {
            Add<LuckyData>(p.gameObject);
            for (int i = 0; i < 2; i++) Call(Child(p.gameObject, "BtnGaiLv" + i), p, "BtnGaiLv", i);
        }),
        [typeof(PanelLuckyGaiLv)] = Part<PanelLuckyGaiLv>(p => Buttons(p, "BtnBack")),
        // A slot for each reward of the largest draw (LuckyData's findNums 10).
        [typeof(PanelLuckyGet)] = Part<PanelLuckyGet>(p =>
        {
            p.rewardItems = Children(p.gameObject, "rewardItem", 10, false);
            p.rewardItemImg = p.rewardItems.Select(t => Add<Image>(t.gameObject)).ToArray();
            p.rewardItemNum = p.rewardItems.Select(t => Add<Text>(t.gameObject)).ToArray();
        }),
        [typeof(PanelGameShop)] = Part<PanelGameShop>(p => Buttons(p, "BtnBack", "BtnGold", "BtnDiamond", "BtnGift")),
        // A buy button for each pack the settings list; the gift tab has a column for each of its seven gifts.
        [typeof(GoldScrollView)] = Part<GoldScrollView>(p => p.btnBuyTF = Children(p.gameObject, "btnBuy", p.goldBuyDatas.Length).Select(t => Add<Button>(t.gameObject)).ToArray()),
        [typeof(DiamondScrollView)] = Part<DiamondScrollView>(p => p.btnBuyTF = Children(p.gameObject, "btnBuy", p.diamondBuyDatas.Length).Select(t => Add<Button>(t.gameObject)).ToArray()),
        [typeof(GiftScrollView)] = Part<GiftScrollView>(p =>
        {
            p.columns = Children(p.gameObject, "column", 7).Select(t => t.gameObject).ToArray();
            p.itemImgSprs = new Texture[7];
            p.itemImgs = p.columns.Select(c => Add<RawImage>(Child(c, "itemImg"))).ToArray();
            p.btnBuyTF = p.columns.Select((c, i) => Add<Button>(Child(c, "btnBuy" + i))).ToArray();
            p.costTXs = p.columns.Select(c => Add<Text>(Child(c, "costTX"))).ToArray();
            p.alreadyBuyTF = p.columns.Select(c => Child(c, "alreadyBuy").transform).ToArray();
        }),
        // The top bar with the diamond, coin and energy counts.
        [typeof(PanelSelectTank)] = Part<PanelSelectTank>(p => Add<TopCompent>(Child(p.gameObject, "topCompent"))),
        // The tiers each VIP prefab sells (both, gold, supreme), each with its buy button and price card.
        [typeof(PanelVip)] = Part<PanelVip>(p =>
        {
            p.showType = (PanelVip.VIPShowType)Array.IndexOf(new[] { PanelVip.panelName_ALL, PanelVip.panelName_HJ, PanelVip.panelName_ZZ }, p.name);
            ItemEnum[] tiers = p.showType == PanelVip.VIPShowType.黄金VIP ? new[] { ItemEnum.VIP1 } : p.showType == PanelVip.VIPShowType.超级至尊VIP ? new[] { ItemEnum.VIP2 } : new[] { ItemEnum.VIP1, ItemEnum.VIP2 };
            p.vipDetialList = tiers.Select(vip =>
            {
                BuyVipPanel card = Add<BuyVipPanel>(Child(p.gameObject, "buyVipPanel" + (int)vip));
                card.vipItemEnum = vip;
                return new PanelVip.VipShowDetial { vipEnum = vip, btnVip = Child(p.gameObject, "btnVip" + (int)vip), buyVipPanel = card };
            }).ToArray();
        }),
        // The backpack's slots, each wired to BtnItem with its index.
        [typeof(PanelBackPacket)] = Part<PanelBackPacket>(p =>
        {
            p.itemShowContect = Child(p.gameObject, "itemShowContect").transform;
            for (int i = 0; i < p.itemShowList.Count; i++) Call(Child(p.itemShowContect.gameObject, "BtnItem" + i), p, "BtnItem", i);
        }),
        // What each gift prefab sells: its pack, or its role 4 or 5; the car pack shows one car.
        [typeof(PanelBuyGift_01)] = Part<PanelBuyGift_01>(p => p.giftItemID = p.name == PanelBuyGift_01.panelName ? ItemEnum.QIANGGUO : ItemEnum.Gift_Limit),
        [typeof(PanelPushBuyRole)] = Part<PanelPushBuyRole>(p => p.roleI = p.name == PanelPushBuyRole.panelName_LYY ? 4 : 5),
        [typeof(PanelPushBuyCar)] = Part<PanelPushBuyCar>(p => (p.roleType, p.roleI) = (RoleType.T_Car, p.name == PanelPushBuyCar.panelName_XJ ? 4 : 5)),
        [typeof(PanelGiftCarAll)] = Part<PanelGiftCarAll>(p => p.roleUiShowSingle = new[] { Add<RoleUiShowSingle>(Child(p.gameObject, "roleUiShowSingle")) }),
        // A preview for each pack it sells (113 to 117).
        [typeof(PanelGiftNoNormal)] = Part<PanelGiftNoNormal>(p => p.giftShows = Children(p.gameObject, "giftShow", 5).Select(t => t.gameObject).ToArray()),
        // A name for each slot index the backpack's settings give.
        [typeof(PanelBackPacketTips)] = Part<PanelBackPacketTips>(p => p.itemName = Children(p.gameObject, "itemName", 4).Select(t => Add<Text>(t.gameObject)).ToArray()),
        // The story-dialog frame with one speaker of one face; the engine fills its other parts.
        // The start button is the one its controller wires, and it carries the endless start.
        [typeof(PanelLevelGoalEndLess)] = Part<PanelLevelGoalEndLess>(p =>
        {
            p.btnStartTF = Add<BtnEndless>(Child(p.gameObject, "btnEndless")).transform;
            Add<BtnControlLevelGoalEndLess>(p.gameObject).btnEndless = Add<Button>(p.btnStartTF.gameObject);
        }),
        // The chest's three reward slots (coins, fragments, diamonds), the two role pictures (sheep, car) and the role's take button.
        [typeof(PanelEndLessGetTreasure)] = Part<PanelEndLessGetTreasure>(p =>
        {
            Buttons(p, "GetRewardRole");
            p.getRewardAni = Children(p.gameObject, "getRewardAni", 3, false).Select(t => t.gameObject).ToArray();
            p.rewardAnis = p.getRewardAni.Select(Add<Animator>).ToArray();
            p.rewardIMG = p.getRewardAni.Select(Add<Image>).ToArray();
            p.rewardNumTX = p.getRewardAni.Select(Add<Text>).ToArray();
            p.RewardRoleSPRs = new Sprite[2];
        }),
        // A stand and a place for the model of each sheep, and of each car.
        [typeof(ShowTanks)] = Part<ShowTanks>(p =>
        {
            p.uiTanks = Children(p.gameObject, "uiTank", Data.MaxPlayer, false);
            p.tanksItem = Children(p.gameObject, "tanksItem", Data.MaxPlayer);
        }),
        [typeof(ShowPlanes)] = Part<ShowPlanes>(p =>
        {
            p.uiPlane = Children(p.gameObject, "uiPlane", Data.MaxCar, false);
            p.planesItems = Children(p.gameObject, "planesItem", Data.MaxCar);
        }),
        // The supply station's tip lines, repair texts and buy texts, and a picture per sheep then per car.
        [typeof(PanelSupply)] = Part<PanelSupply>(p =>
        {
            p.RewardTipWords = Children(p.gameObject, "rewardTipWord", 3, false);
            p.RepairTX = Children(p.gameObject, "repairTX", 3, false).Select(t => Add<Text>(t.gameObject)).ToArray();
            p.BuyTX = Children(p.gameObject, "buyTX", 2).Select(t => Add<Text>(t.gameObject)).ToArray();
            p.SupplyItemIMGs = new Sprite[Data.MaxPlayer + Data.MaxCar];
            // It opens on the paused game: its animations run on unscaled time.
            p.BgAni = Add<Animator>(Child(p.gameObject, "BgAni"));
            p.repairRoleAni = Add<Animator>(Child(p.gameObject, "repairRoleAni"));
            p.BgAni.unscaledTime = p.repairRoleAni.unscaledTime = true;
        }),
        // Its button controller: play again (the button its reveal shows) and back to the garage are the panel's, unlock, upgrade
        // and repair its settlement strip's. The VIP button.
        [typeof(PanelEndLessSettle)] = Part<PanelEndLessSettle>(p =>
        {
            Buttons(p, "BtnVip");
            BtnControlEndLessSettle control = Add<BtnControlEndLessSettle>(p.gameObject);
            p.btnNextTF = (control.btnNext = Add<Button>(Child(p.gameObject, "BtnNext"))).transform;
            control.btnBack = Add<Button>(Child(p.gameObject, "BtnBack"));
            SettleBtnContrl strip = p.settleBtnContrl = Add<SettleBtnContrl>(Child(p.gameObject, "settleBtnContrl"));
            control.btnUnLock = Add<Button>((strip.btnUnLock = Add<ShowCostBtn>(Child(strip.gameObject, "btnUnLock"))).gameObject);
            control.btnUpLV = Add<Button>((strip.btnUpLv = Add<ShowCostBtn>(Child(strip.gameObject, "btnUpLv"))).gameObject);
            control.btnRepair = Add<Button>((strip.btnRepair = Add<ShowCostBtn>(Child(strip.gameObject, "btnRepair"))).gameObject);
        }),
        // The win and fail screens' VIP button.
        [typeof(PanelGameSuccess)] = Part<PanelGameSuccess>(p => Buttons(p, "BtnVip")),
        [typeof(PanelGameFail)] = Part<PanelGameFail>(p => Buttons(p, "BtnVip")),
        [typeof(PanelStoryDialog)] = Part<PanelStoryDialog>(p =>
        {
            Buttons(p, "BtnTouch");
            p.dialogUIConfigs = new[] { new PanelStoryDialog.DialogUIConfig { dialogContentList = new[] { new PanelStoryDialog.DialogTF { dialogText = Add<DoDialogAni>(Child(p.gameObject, "dialogText")), dialogRoleFace = new[] { Child(p.gameObject, "face") } } } } };
        }),
        // The skip button; its helicopter is the level's, set when one flies, so the panel's own stays asleep.
        [typeof(SkipCamera)] = Part<SkipCamera>(p =>
        {
            Buttons(p, "Skip");
            p.hp = Add<Helicopter>(Child(p.gameObject, "hp", false));
        }),
        // The combo picture of each hit type the combo settings name.
        [typeof(HitAni)] = Part<HitAni>(p => p.aniImgs = new[] { new Sprite { name = "hit0" }, new Sprite { name = "hit1" } }),
        // The voice of the HUD's one skill.
        [typeof(UiMgr)] = Part<UiMgr>(p => p.playerSkillAudios = new[] { new UiMgr.SkillAudio { audioClips = new AudioClip[1] } }),
        // The health bar every creature takes from the UI pool, with its normal and warning sprites; the role models the
        // endless result panels show, one per sheep and per car.
        [typeof(Data)] = Part<Data>(p =>
        {
            p.BiontHpObj = Prefab("Data/BiontHpObj", root => Add<BiontHp>(Rect(root)).HpSprite = new Sprite[2]);
            p.UiRole_Tank = Enumerable.Range(0, Data.MaxPlayer).Select(i => Prefab("Data/UiRole_Tank" + i, root => Add<UiRole>(root)).transform).ToArray();
            p.UiRole_Plane = Enumerable.Range(0, Data.MaxCar).Select(i => Prefab("Data/UiRole_Plane" + i, root => Add<UiRole>(root)).transform).ToArray();
        }),
        // The HUD: a skill image per car; the pause button, and the stop panel's continue and quit, hidden until paused;
        // the attack button held down and let go; the skill button; a partner button per rabbit.
        [typeof(GamePanel)] = Part<GamePanel>(p =>
        {
            p.skillBtnImgSpr = new Texture[Data.MaxCar];
            // The fly mode's panel, hidden until the fly mode shows it; its boss warning has two pictures.
            p.flyShootPanel = Add<FlyRunPanel>(Child(p.gameObject, "flyShootPanel", false)).gameObject;
            p.flyShootPanel.GetComponent<FlyRunPanel>().bossTexs = new Texture[2];
            Call(Child(p.gameObject, "pauseBtn"), p, "stopGame");
            p.stopPanel = Child(p.gameObject, "stopPanel", false).transform;
            Call(Child(p.stopPanel.gameObject, "continueBtn"), p, "continueGame");
            Call(Child(p.stopPanel.gameObject, "quitBtn"), p, "reStartGame");
            p.backMainMenuTip = Add<BackMainMenuTip>(Child(p.gameObject, "backMainMenuTip", false)).transform;
            p.attackBtn = Add<EventTrigger>(Child(p.gameObject, "attackBtn"));
            InspectorPress press = p.attackBtn.gameObject.AddComponent<InspectorPress>();
            (press.target, press.down, press.up) = (p, "AttackBtnDown", "AttackBtnUp");
            p.skillBtn = Add<SkillBtn>(Child(p.gameObject, "skillBtn"));
            p.skillBtn.skillBtn = Add<Button>(Child(p.skillBtn.gameObject, "skillBtn"));
            Call(p.skillBtn.skillBtn.gameObject, p, "SetReleaseSkills", 0);
            p.memberUseControl = Add<MemberUseControl>(Child(p.gameObject, "memberUseControl"));
            p.memberUseControl.memberBtnList = Enumerable.Range(0, Data.MaxRabbit).Select(i => Add<PlayMemberBtn>(Call(Child(p.memberUseControl.gameObject, "memberBtn" + i), p, "SetUseMember", i))).ToList();
            // The top goal bar, on the HUD's task display: a group per goal with its counters; the endless waves' group hidden until
            // the endless mode shows it.
            TopTaskShow top = Add<TopTaskShow>(Child(p.gameObject, "taskTopShow"));
            p.taskTopShow = top.gameObject;
            top.taskShow = p.taskShow = Add<TaskShow>(Child(p.gameObject, "taskShow"));
            Func<string, Transform> group = name => Child(top.gameObject, name).transform;
            Func<Transform, string, SpriteNumber> number = (parent, name) => Add<SpriteNumber>(Child(parent.gameObject, name));
            top.saveCageTF = group("saveCageTF");
            (top.saveCageNum, top.saveCageNumTarget) = (number(top.saveCageTF, "saveCageNum"), number(top.saveCageTF, "saveCageNumTarget"));
            top.killAnimalAllTF = group("killAnimalAllTF");
            (top.killAnimalNum, top.killAnimalNumTarget) = (number(top.killAnimalAllTF, "killAnimalNum"), number(top.killAnimalAllTF, "killAnimalNumTarget"));
            top.killAnimalWaveTF = group("killAnimalWaveTF");
            (top.killWaveNum, top.killWaveNumTarget) = (number(top.killAnimalWaveTF, "killWaveNum"), number(top.killAnimalWaveTF, "killWaveNumTarget"));
            top.limitTimeNum = number(top.limitTimeTF = group("limitTimeTF"), "limitTimeNum");
            top.endLessWaveNum = number(top.endLessWaveTF = group("endLessWaveTF"), "endLessWaveNum");
            top.endLessWaveTF.gameObject.SetActive(false);
        }),
        // A blank prefab per sheep (Driver with its Sheep, off until it rides) and per car (Vehicle with its boarding and
        // landing springs; car 5 a car and a robot form), each with the player's controller: the state scripts named
        // <State>Player, car 5's car form its own (<State>Car5, its skill's loop SkillLoopCar5) in their place, its robot form
        // its Ani_Robot6_<State> beside them.
        [typeof(GamePlayers)] = Part<GamePlayers>(p =>
        {
            p.players = Enumerable.Range(0, Data.MaxPlayer).Select(i => Prefab("GamePlayers/player" + i, root =>
            {
                Driver driver = Add<Driver>(root);
                (driver.id, driver.myAnimator) = (i, Controller(root, typeof(Player.StateEnum), s => new[] { Script(s + "Player") }));
                // Its rider's states, <State>OnCar.
                foreach (Sheep.StateType state in Enum.GetValues(typeof(Sheep.StateType))) driver.myAnimator.transitions.Add(("StateI", (int)state, state + "OnCar"));
                Add<Sheep>(root).enabled = false;
            })).ToArray();
            p.cars = Enumerable.Range(0, Data.MaxCar).Select(i => Prefab("GamePlayers/car" + i, root =>
            {
                if (i != 5) Car(root, i, s => new[] { Script(s + "Player") });
                else
                {
                    Player_CarAndRobot forms = Add<Player_CarAndRobot>(root);
                    forms.playerCar = Car(Child(root, "playerCar"), i, s => new[] { Script((s == "Skill" ? "SkillLoop" : s) + "Car5") ?? Script(s + "Player") });
                    forms.playerRobort = Car(Child(root, "playerRobort"), i, s => new[] { Script(s + "Player"), Script("Ani_Robot6_" + s) });
                }
            })).ToArray();
        }),
        // The endless mode's start sign, hidden until the endless mode shows it.
        [typeof(TaskShow)] = Part<TaskShow>(p => p.taskEndLessStart = Child(p.gameObject, "taskEndLessStart", false)),
        // A blank prefab per partner, of the partner's own class (0 RabbitXyy to 5 RabbitGoldXyy, as its born points name it), with
        // the partner's controller: on each state its own state script where it has one (<State><letter>tt: Death DeadStart or
        // Dead, DeadMid DeadLoop), else the shared one (<State>Rabbit: Death DeadRabbit, IdleSpecial SpecialIdleRabbit); and a born
        // point per partner, about the player.
        [typeof(RabbitMgr)] = Part<RabbitMgr>(p =>
        {
            Type[] partners = { typeof(RabbitXyy), typeof(RabbitNyy), typeof(RabbitFyy), typeof(RabbitMyy), typeof(RabbitLyy), typeof(RabbitGoldXyy) };
            p.allRabbit = Enumerable.Range(0, Data.MaxRabbit).Select(i => Prefab("RabbitMgr/rabbit" + i, root =>
            {
                RabbitBase rabbit = (RabbitBase)AddScript(partners[i], root);
                // The point its shots and bombs leave from.
                rabbit.shootpoint = new[] { Child(root, "shootpoint") };
                string letter = partners[i].Name.Substring(6, partners[i].Name.Length - 8);
                (rabbit.id, rabbit.myAnimator) = (i, Controller(root, typeof(RabbitBase.StateEnum), s =>
                {
                    string[] names = s switch { "Death" => new[] { "DeadStart", "Dead" }, "DeadMid" => new[] { "DeadLoop" }, "IdleSpecial" => new[] { "SpecialIdle" }, _ => new[] { s } };
                    return new[] { names.Select(n => Script(n + letter + "tt")).FirstOrDefault(t => t != null) ?? Script(names.Last() + "Rabbit") };
                }));
            }).GetComponent<RabbitBase>()).ToList();
            p.bornTarParent = Child(p.gameObject, "bornTarParent").transform;
            RabbitBornTra[][] born = Children(p.bornTarParent.gameObject, "born", Data.MaxRabbit).Select(t => new[] { Add<RabbitBornTra>(t.gameObject) }).ToArray();
            (p.bornTarXtt, p.bornTarNtt, p.bornTarFtt, p.bornTarMtt, p.bornTarLtt, p.bornTarGoldXtt) = (born[0], born[1], born[2], born[3], born[4], born[5]);
        }),
        [typeof(SortCompent)] = Part<SortCompent>(p => p.roleLvTX = new[] { Add<Text>(Child(p.gameObject, "roleLvTX")) }),
        // The strip shows and hides the panel's own unlock, fragment, upgrade, max-level and repair buttons: one object each.
        [typeof(RoleBtnContrl)] = Part<RoleBtnContrl>(p =>
        {
            PanelBase panel = p.transform.parent.GetComponent<PanelBase>();
            foreach (FieldInfo field in panel.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
            {
                FieldInfo own = typeof(RoleBtnContrl).GetField(field.Name switch { "btnUpgrade" or "btnUpLv" or "btnUPLv" => "btnUpdate", "btnMaxLv" => "btnMaxLevel", _ => field.Name });
                if (own == null) continue;
                GameObject button = Child(panel.gameObject, field.Name);
                field.SetValue(panel, button);
                own.SetValue(p, own.FieldType == typeof(Transform) ? button.transform : Add<ShowCostBtn>(button));
            }
        }),
        // The push strip of the goal, win and fail screens shows and hides the screen's own unlock, upgrade, repair and max-level
        // buttons (on the endless goal screen, its button controller's): one object each.
        [typeof(pushBtnContrl)] = Part<pushBtnContrl>(p =>
        {
            GameObject panel = p.transform.parent.parent.gameObject;
            foreach (MonoBehaviour script in panel.GetComponents<MonoBehaviour>())
            {
                foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) || f.FieldType == typeof(Button)))
                {
                    FieldInfo own = typeof(pushBtnContrl).GetField(field.Name switch { "btnUnLock" => "unLockBtn", "btnUpLv" or "btnUpLV" => "upLVBtn", "btnRepair" => "repairBtn", _ => field.Name });
                    if (own == null) continue;
                    GameObject button = Child(panel, field.Name);
                    field.SetValue(script, field.FieldType == typeof(Button) ? Add<Button>(button) : button);
                    own.SetValue(p, Add<ShowCostBtn>(button));
                }
            }
        }),
        // The upgrade button is one object: the cost it shows and the button OnButtonClick tests.
        [typeof(PanelUpdate)] = Part<PanelUpdate>(p => p.btnUPLV = Add<Button>((p.btnUpLv = Add<ShowCostBtn>(Child(p.gameObject, "btnUpLv"))).gameObject)),
        // The attack, HP and power lines of the current and the next level.
        [typeof(ShowPropertyDetials)] = Part<ShowPropertyDetials>(p =>
        {
            Func<ShowPropertyDetials.PropertyItem[]> lines = () => new[] { new ShowPropertyDetials.PropertyItem(), new ShowPropertyDetials.PropertyItem() };
            (p.attackProperty, p.hpProperty, p.powerProperty) = (lines(), lines(), lines());
        }),
        // Saved inactive: OnEnable reads the role OpenPanel sets before showing it.
        [typeof(PanelRepairTips)] = Part<PanelRepairTips>(p => p.gameObject.SetActive(false)),
        // Saved inactive: OpenPanel records the role that died before showing it.
        [typeof(PanelGameRelive)] = Part<PanelGameRelive>(p => p.gameObject.SetActive(false)),
        // The result screens' three reward slots (coins, fragments, diamonds) and three goal lines.
        [typeof(SettleReward)] = Part<SettleReward>(p =>
        {
            p.rewardItems = Children(p.gameObject, "rewardItem", 3);
            p.rewardImgs = p.rewardItems.Select(t => Add<Image>(t.gameObject)).ToArray();
            p.rewardNums = p.rewardItems.Select(t => Add<Text>(Child(t.gameObject, "rewardNum"))).ToArray();
            p.particles = Children(p.gameObject, "particle", 3, false);
        }),
        [typeof(SettleTarget)] = Part<SettleTarget>(p =>
        {
            p.targetList = Children(p.gameObject, "target", 3);
            p.targetTexts = p.targetList.Select(t => Add<Text>(t.gameObject)).ToArray();
            p.targetGet = p.targetList.Select(t => Child(t.gameObject, "targetGet", false).transform).ToArray();
        }),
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

    // Add<T> for a type known only when the program runs.
    static Component AddScript(Type type, GameObject gameObject)
    {
        return (Component)AddMethod.MakeGenericMethod(type).Invoke(null, BindingFlags.DoNotWrapExceptions, null, new object[] { gameObject }, null);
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
                    field.SetValue(made[i], Parent(made[i].transform, type) ?? AddScript(type, Child(made[i].gameObject, field.Name)));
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

    static Vehicle Car(GameObject gameObject, int id, Func<string, Type[]> scripts)
    {
        Vehicle car = Add<Vehicle>(gameObject);
        (car.id, car.myAnimator) = (id, Controller(gameObject, typeof(Player.StateEnum), scripts));
        // Its attack's object, shown while it attacks.
        car.curNormalAttack = Child(gameObject, "curNormalAttack", false).transform;
        car.upSpring = Add<Spring>(Child(Add<SpringPath>(Child(gameObject, "upSpringPath")).gameObject, "Spring"));
        car.downSpring = Add<Spring>(Child(Add<SpringPath>(Child(gameObject, "downSpringPath")).gameObject, "Spring"));
        return car;
    }

    // An animator controller: StateI n enters the state named by the enum's n, which holds the state scripts of the
    // classes given for its name.
    static Animator Controller(GameObject gameObject, Type states, Func<string, Type[]> scripts)
    {
        Animator animator = Add<Animator>(Child(gameObject, "myAnimator"));
        foreach (object state in Enum.GetValues(states))
        {
            animator.transitions.Add(("StateI", Convert.ToInt32(state), state.ToString()));
            foreach (Type script in scripts(state.ToString()).Where(t => t != null)) animator.behaviours.Add((state.ToString(), (StateMachineBehaviour)Activator.CreateInstance(script)));
        }
        return animator;
    }

    // A game class by name, null when there is none.
    static Type Script(string name) => typeof(Player).Assembly.GetType(name);

    // A prefab the inspector links: built as an asset, never alive until instantiated.
    static GameObject Prefab(string path, Action<GameObject> build)
    {
        EngineHost.RegisterPrefab(path, build);
        return (GameObject)Resources.Load(path);
    }

    // A canvas holds real panels, so a name it lacks is not made up for it.
    static GameObject Canvas(GameObject parent, string name)
    {
        GameObject canvas = Child(parent, name);
        Rect(canvas).AddComponent<Canvas>();
        EngineHost.SetPlaceholder(canvas, false);
        return canvas;
    }

    // A button the inspector wires to a script's method, with its arguments.
    static GameObject Call(GameObject button, MonoBehaviour target, string method, params int[] arguments)
    {
        InspectorCall call = button.AddComponent<InspectorCall>();
        (call.target, call.method, call.arguments) = (target, method, arguments);
        return button;
    }

    // The buttons the inspector wires to the script's methods, one child each, named by the method.
    static void Buttons(MonoBehaviour script, params string[] methods)
    {
        foreach (string method in methods) Call(Child(script.gameObject, method), script, method);
    }
}

// An EventTrigger's entries as the inspector stores them: the method each event calls, given the event's data where it takes it.
public class InspectorPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IPointerClickHandler
{
    public MonoBehaviour target;
    public string down, up, beginDrag, drag, click;

    public void OnPointerDown(PointerEventData eventData) => Call(down, eventData);
    public void OnPointerUp(PointerEventData eventData) => Call(up, eventData);
    public void OnBeginDrag(PointerEventData eventData) => Call(beginDrag, eventData);
    public void OnDrag(PointerEventData eventData) => Call(drag, eventData);
    public void OnPointerClick(PointerEventData eventData) => Call(click, eventData);

    void Call(string method, BaseEventData eventData)
    {
        MethodInfo called = method == null ? null : target.GetType().GetMethod(method);
        called?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, called.GetParameters().Length == 0 ? null : new object[] { eventData }, null);
    }
}

// A scroll view's value-changed call as the inspector stores it: the method called, after the frame's updates, when its content has moved.
public class InspectorScroll : MonoBehaviour
{
    public RectTransform content;
    public MonoBehaviour target;
    public string method;
    Vector3 last;

    void LateUpdate()
    {
        if (content.anchoredPosition3D == last) return;
        target.GetType().GetMethod(method).Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        last = content.anchoredPosition3D;
    }
}

// A button's call as the inspector stores it: kept when the prefab is instantiated, unlike a listener added by code.
public class InspectorCall : MonoBehaviour, IPointerClickHandler
{
    public MonoBehaviour target;
    public string method;
    public int[] arguments = { };

    public void OnPointerClick(PointerEventData eventData)
    {
        target.GetType().GetMethod(method, arguments.Select(a => typeof(int)).ToArray()).Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments.Cast<object>().ToArray(), null);
    }
}
