// The engine's part of the game, on the stand-in in stubs/UnityEngine: the build's scene list,
// the scenes and prefabs as blank placeholders wired as the inspector would wire them, the frame
// loop and a player's typed commands. The game itself is the scripts in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, wiring components to each other, then turns one line of input at a
/// time into clicks, pointer events, collisions or frames on whatever objects are active at that
/// moment.
/// </summary>
public static class Host
{
    public static void Main()
    {
        // The PlayerPrefs file sits beside the built program rather than in the working directory.
        Boot(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
        Console.WriteLine("Commands: click NAME, press NAME, release NAME, slide NAME VALUE, toggle NAME on|off, " +
            "mouse X Y, hit A B SPEED, touch A B, frames N, show, quit. Quote names with spaces.");
        string line;
        // The loop ends when a command quits the game or when input runs out, since ReadLine gives
        // null at the end of piped input.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Piped input is not echoed by the console, so the command is printed before its reply
            // to keep the transcript readable.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            string reply;
            // A bad command, such as one with a missing argument, an unknown object name or a
            // number that does not parse, throws; the catch turns that into a reply so the session
            // goes on.
            try { reply = Do(line); }
            catch (Exception e) { reply = "cannot do that: " + e.Message; }
            // Commands that succeed quietly return an empty string and print nothing.
            if (reply != "") Console.WriteLine(reply);
        }
    }

    /// <summary>Starts the game afresh at scene 0, with PlayerPrefs in the given file.</summary>
    public static void Boot(string prefsPath)
    {
        // List order gives the build indices: mainMenu is 0, level1 to level9 are 1 to 9, and
        // selectLvl is 10, so loading index 3 builds level 3.
        var scenes = new List<(string, Action)> { ("mainMenu", MainMenu) };
        for (int i = 1; i <= 9; i++)
        {
            // A fresh copy per pass is needed because the lambdas would otherwise all share the
            // one loop variable, which ends at 10, and every level scene would be built as
            // Level(10).
            int level = i;
            scenes.Add(("level" + level, () => Level(level)));
        }
        scenes.Add(("selectLvl", SelectLvl));
        Engine.Boot(scenes, Prefabs, prefsPath);
    }

    /// <summary>Runs one command and returns what it has to say.</summary>
    public static string Do(string line)
    {
        // Splits the line into words, where a double-quoted run counts as one word without its
        // quotes: click "Main Camera" gives click and Main Camera. A quote that is never closed is
        // not special, so "abc stays one word with its quote.
        var a = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        if (a.Length == 0) return "";
        // Invariant culture, so 0.5 parses the same whatever the machine's locale.
        float Number(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        switch (a[0])
        {
            case "click":
                // Find returns the first active object with that name, searching the scene roots
                // depth first, so an inactive button or one inside a hidden panel counts as
                // missing.
                var button = GameObject.Find(a[1])?.GetComponent<Button>();
                // A locked button is refused here instead of firing its listeners.
                if (button == null || !button.interactable) return "no active, interactable button " + a[1];
                button.onClick.Invoke();
                return "";
            case "press":
                // The null-conditional calls make press and release do nothing when the object or
                // its EventTrigger is missing, while slide and toggle throw in that case and get
                // the catch's reply.
                GameObject.Find(a[1])?.GetComponent<EventTrigger>()?.OnPointerDown();
                return "";
            case "release":
                GameObject.Find(a[1])?.GetComponent<EventTrigger>()?.OnPointerUp();
                return "";
            case "slide":
                // Only the level 1 sliders have listeners, attached in Level.
                GameObject.Find(a[1]).GetComponent<Slider>().value = Number(2);
                return "";
            case "toggle":
                // Any word other than on turns the toggle off.
                GameObject.Find(a[1]).GetComponent<Toggle>().isOn = a[2] == "on";
                return "";
            case "mouse":
                // Pixel coordinates on the fixed 1280 by 720 screen that Camera.ScreenToWorldPoint
                // divides by.
                Input.mousePosition = new Vector3(Number(1), Number(2));
                return "";
            case "hit":
                return Hit(a[1], a[2], Number(3));
            case "touch":
                var other = GameObject.Find(a[1]);
                // The second named object receives OnTriggerEnter2D with the first object's
                // Collider2D; if the first has none, the receiver gets null.
                GameObject.Find(a[2]).SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
                return "";
            case "frames":
                // Stops early once a frame has quit the game, so no frames run after
                // Application.Quit.
                for (int i = 0; i < int.Parse(a[1]) && !Engine.quit; i++) Engine.Frame();
                return "";
            case "show":
                return Show();
            case "quit":
                // Quitting sets Engine.quit, which ends Main's loop after this reply.
                Application.Quit();
                return "";
            default:
                return "unknown command " + a[0];
        }
    }

    /// <summary>The physics' part for one contact: A moves at the speed, one frame runs, then both get the collision.</summary>
    static string Hit(string nameA, string nameB, float speed)
    {
        var a = GameObject.Find(nameA);
        // B may be a name or a tag: hit ball earth finds ground by its tag, since no object is
        // named earth; a name is tried first.
        var b = GameObject.Find(nameB) ?? GameObject.FindGameObjectWithTag(nameB);
        if (a == null || b == null) return "nothing to hit";
        var body = a.GetComponent<Rigidbody2D>();
        // Speed goes along x only and is set before the frame, so that frame's Update sees it; an
        // object without a Rigidbody2D still gets the messages.
        if (body != null) body.velocity = new Vector2(speed, 0);
        Engine.Frame();
        // Enter for both objects, then exit for both, with no frame in between, so the contact
        // lasts no time at all.
        a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
        b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
        a.SendMessage("OnCollisionExit2D", new Collision2D(b));
        b.SendMessage("OnCollisionExit2D", new Collision2D(a));
        return "";
    }

    /// <summary>
    /// Lists only components on active objects, so texts and buttons of a hidden panel such as
    /// ShopPanel do not appear.
    /// </summary>
    static string Show()
    {
        var s = ScoreStatic.score;
        return $"scene {Application.loadedLevelName}, timeScale {Time.timeScale}\n" +
            "texts: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.name + "=" + t.text)) + "\n" +
            "buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.name + (b.interactable ? "" : " (locked)"))) + "\n" +
            $"Save.score {Save.score}, Save.coins {Save.coins}; scoreInt {s.scoreInt}, ushib {s.ushib}, perelom {s.perelom}, " +
            $"wasKicked {s.wasKicked}, isEnded {s.isEnded}";
    }

    /// <summary>
    /// Every new object starts as a root of the loaded scene; the default tag matches GameObject's
    /// own default.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // Passing false keeps the local position at zero, so the child sits on its parent; with
        // true it would keep its world origin and take the opposite of the parent's position as
        // its offset.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// The Image goes on before the Button, as on a UI button; a null click leaves the listener for
    /// the caller to add once its target exists.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction click)
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Tagged MainCamera so Camera.main finds it; size 8 makes the view 16 units tall and 16 × 1280
    /// / 720, about 28.4 units, wide, with the camera 10 units behind the plane at z 0.
    /// </summary>
    static GameObject MainCamera()
    {
        var cam = Obj("Main Camera", null, "MainCamera");
        cam.AddComponent<Camera>().orthographicSize = 8;
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    /// <summary>
    /// Fills the fields and button listeners that mainMenuScript needs before the scene starts.
    /// </summary>
    static void MainMenu()
    {
        MainCamera();
        var canvas = Obj("Canvas");
        var menu = canvas.AddComponent<mainMenuScript>();
        menu.btnSnd = Add<AudioSource>("btnSnd", canvas);
        menu.soundOn = Art("soundOn");
        menu.soundOff = Art("soundOff");
        Btn("Play", canvas, menu.onClickPlay);
        Btn("Exit", canvas, menu.onClickExit);
        menu.soundBtn = Btn("Sound", canvas, menu.onClickSound);
    }

    /// <summary>
    /// Button LevelN calls onClickLevel(N), which loads build index N, the scene for level N.
    /// </summary>
    static void SelectLvl()
    {
        MainCamera();
        var canvas = Obj("Canvas");
        var select = canvas.AddComponent<selectLvlScript>();
        for (int i = 1; i <= 9; i++)
        {
            int level = i;
            Btn("Level" + level, canvas, () => select.onClickLevel(level));
        }
    }

    /// <summary>
    /// The scene is built before any Awake runs: Engine.Load enables the new roots only after this
    /// returns, so every cross-link set here, such as sp.interfaces and ui.sp, is in place when the
    /// scripts wake.
    /// </summary>
    static void Level(int level)
    {
        var cam = MainCamera();
        cam.AddComponent<SmoothCamera>();
        var sp = cam.AddComponent<SpawnPos>();
        var canvas = Obj("Canvas");
        var ui = canvas.AddComponent<Interface>();
        sp.interfaces = ui;
        ui.sp = sp;
        ui.scoreText = Add<Text>("score", canvas);
        ui.countdown = Add<Text>("countdown", canvas);
        var bar = Obj("Scrollbar", canvas);
        ui.scroll = bar.AddComponent<Scrollbar>();
        ui.scrollImage = bar.AddComponent<Image>();
        // Pressing the scrollbar calls PowerBttn through its EventTrigger, which is what the press
        // command reaches.
        bar.AddComponent<EventTrigger>().pointerDown.AddListener(ui.PowerBttn);
        var pose = Btn("Pose", canvas, sp.ChangePose);
        // Shop is element 0 and Pose element 1.
        ui.bttns = new[] { Btn("Shop", canvas, sp.selectCarClick), pose };
        sp.poseBtn = pose;
        sp.pose1 = Art("pose1");
        sp.pose2 = Art("pose2");
        sp.pose3 = Art("pose3");

        // Created with no listener because onPauseclick belongs to the pauseScript added on the
        // next line; the listener is attached right after.
        var pauseButton = Btn("pause", canvas, null);
        var pause = pauseButton.gameObject.AddComponent<pauseScript>();
        pauseButton.onClick.AddListener(pause.onPauseclick);
        pause.pause = pauseButton;
        pause.pauseBtn = Art("pauseBtn");
        pause.playBtn = Art("playBtn");
        pause.dark = Obj("dark", canvas);
        pause.pose = pose.gameObject;
        pause.repeat = Btn("repeat", canvas, ui.repeatBtn).gameObject;
        // Index 0 is the main menu scene.
        pause.tomenu = Btn("tomenu", canvas, () => ui.Loadlvl(0)).gameObject;

        var panel = Obj("ShopPanel", canvas);
        var shop = panel.AddComponent<ShopScript>();
        shop.shop = sp.shop = panel;
        shop.disableSprite = Art("locked");
        shop.enabledSprite = Art("open");
        shop.buttons = new Button[6];
        shop.prices = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            Button car = null;
            // car is declared inside the loop before being assigned, so each lambda captures its
            // own button and passes that very button to chooseCar.
            car = shop.buttons[i] = Btn("Button" + (i + 1), panel, () => sp.chooseCar(car));
            shop.prices[i] = Add<Text>("price" + (i + 1), panel).gameObject;
        }
        shop.coinText = Add<Text>("coins", panel);
        shop.rewardBtn = Btn("reward", panel, shop.AdReward);
        Btn("back", panel, shop.backBtn);
        // Deactivated before Load's enable pass, so ShopScript gets no Awake or OnEnable until the
        // panel is shown.
        panel.SetActive(false);

        // These objects carry a name and a tag and nothing else, so hit can use them as the other
        // side of a contact, by name or by tag.
        Obj("netBG");
        Obj("ground", null, "earth");
        Obj("spikes", null, "thorns");
        Obj("wall", null, "vert");
        var spring = Obj("spring", null, "pruzh");
        spring.AddComponent<Animator>();
        spring.AddComponent<PruzhScript>().pruzh = new PhysicsMaterial2D { bounciness = 4.1f };
        var ball = Obj("ball", null, "shar");
        var shar = ball.AddComponent<SharScript>();
        shar.hin = ball.AddComponent<HingeJoint2D>();
        shar.tr = ball.transform;
        var coin = Obj("coin");
        coin.AddComponent<Collider2D>();
        // Level 1's coin gets index 0 and level 9's gets 8.
        coin.AddComponent<CoinScript>().index = level - 1;
        var crate = Obj("crate");
        var build = crate.AddComponent<BuildMode>();
        var drag = crate.AddComponent<EventTrigger>();
        drag.pointerDown.AddListener(build.takePos);
        drag.pointerUp.AddListener(build.NottakePos);
        Obj("pushTrigger").AddComponent<PushScript>();

        // Only level 1 has the generator, its three sliders and the view toggle; other levels
        // leave these Interface fields null.
        if (level == 1)
        {
            ui.fmg = Add<HingeJoint2D>("generator");
            ui.sliderPower = Add<Slider>("sliderPower", canvas);
            // Each listener ignores the new value and calls an Interface method that takes no
            // argument.
            ui.sliderPower.onValueChanged.AddListener(v => ui.motorSpeed());
            ui.sliderMaxPower = Add<Slider>("sliderMaxPower", canvas);
            ui.sliderMaxPower.onValueChanged.AddListener(v => ui.motorPower());
            ui.sliderMeat = Add<Slider>("sliderMeat", canvas);
            ui.sliderMeat.onValueChanged.AddListener(v => ui.MeatChanger());
            Add<Toggle>("generatorView", canvas).onValueChanged.AddListener(ui.switchToGen);
        }
    }

    static void Prefabs()
    {
        // Three poses times seven rides make 21 riders; the empty ride gives the bare pose name,
        // so both HandsForward and HandsForwardCar are registered.
        foreach (var pose in new[] { "HandsForward", "SitOnAss", "RakPos" })
            foreach (var ride in new[] { "", "Car", "Skate", "Samokat", "Telezh", "Velo", "Moto" })
                Resources.Register(pose + ride, Rider(pose + ride));
        foreach (var name in new[] { "car1", "skate", "samokat", "telezh", "velo", "moto" })
        {
            // Vehicles start at (-4, 11), one unit below where riders start.
            var vehicle = Obj(name, null, "car");
            vehicle.transform.position = new Vector3(-4, 11);
            vehicle.AddComponent<Rigidbody2D>().isKinematic = true;
            vehicle.AddComponent<WheelJoint2D>();
            vehicle.AddComponent<WheelJoint2D>();
            vehicle.AddComponent<CarScript>();
            Resources.Register(name, vehicle);
        }
        var end = Obj("EndPanel");
        foreach (var name in new[] { "nextLvl", "prevLvl", "toMenuEnd", "repeatEnd" })
            Btn(name, end, null);
        Add<Text>("ScoreEnd", end);
        Resources.Register("EndPanel", end);
        Resources.Register("blackPnl", Add<Image>("blackPnl").gameObject);
        foreach (var name in new[] { "menuSnd", "gameSnd", "hitSnd", "bounceSnd" })
            Resources.Register(name, Add<AudioSource>(name).gameObject);
        Resources.Register("redScull", Obj("redScull"));
    }

    /// <summary>A ragdoll: eleven limbs, each with a bruise, a bone and a blood object.</summary>
    static GameObject Rider(string name)
    {
        var root = Obj(name, null, "Player");
        // Riders start at (-4, 12), one unit above the vehicles.
        root.transform.position = new Vector3(-4, 12);
        foreach (var limb in new[] { "headpart", "bodypart", "bodypart (1)", "hand1", "hand1 (1)", "hand2", "hand2 (1)",
            "leg1", "leg1 (1)", "leg2", "leg2 (1)" })
        {
            var part = Obj(limb, root);
            part.AddComponent<Rigidbody2D>().isKinematic = true;
            part.AddComponent<Collider2D>();
            part.AddComponent<HingeJoint2D>();
            // The marks are added in the order bruise, bone, blood and start hidden, so
            // GetChild(2) below is the blood object.
            foreach (var mark in new[] { "bruise", "bone", "blood" })
                Obj(mark, part).SetActive(false);
            var game = part.AddComponent<Game>();
            game.go = part.transform.GetChild(2).gameObject;
            game.isHead = limb == "headpart";
            // StartsWith lets the (1) copies count as the same kind of limb: bodypart and bodypart
            // (1) both set isBody.
            game.isBody = limb.StartsWith("body");
            game.isHand1 = limb.StartsWith("hand1");
            game.isHand2 = limb.StartsWith("hand2");
            game.isLeg1 = limb.StartsWith("leg1");
            game.isLeg2 = limb.StartsWith("leg2");
            // Only the head gets a ParticleSystem.
            if (game.isHead) part.AddComponent<ParticleSystem>();
        }
        return root;
    }
}
