// The scenes Unity would load, built as the Unity editor's scene files would hold them: objects, tags,
// components, inspector values and blank placeholder sprites. No script's work is done here.
using UnityEngine;

public static partial class Scenes
{
    // The camera shows 10 units high; at 800x480 the screen is this wide.
    public const float Width = 50f / 3f;

    public static void Register()
    {
        // A name must be registered here before Engine.LoadScene is asked for it, since LoadScene
        // looks the builder up by exact name and an unknown name makes that lookup throw.
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("LevelMenu", LevelMenu);
        Engine.RegisterScene("GunShop", GunShop);
        Engine.RegisterScene("CarShop", CarShop);
        // All level names share the one Level builder; Engine.LoadedLevel still records which name
        // was loaded.
        foreach (string level in LevelNames)
            Engine.RegisterScene(level, Level);
    }

    /// <summary>
    /// LevelMenu indexes its three-entry scores array with this array's positions, so adding a
    /// level name needs a matching score there.
    /// </summary>
    public static readonly string[] LevelNames = { "FirstLevel", "SecondLevel", "ThirdLevel" };

    static GameObject Obj(string name, GameObject parent, float x, float y, float w = 0, float h = 0, string tag = null)
    {
        // The position is set in world coordinates after parenting, so a child's x and y are
        // absolute, not offsets from its parent.
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0);
        // Only a width above zero adds a SpriteRenderer with a blank w by h sprite; the height is
        // not checked, and width 0 gives a plain holder.
        if (w > 0)
            go.AddComponent<SpriteRenderer>().sprite = new Sprite(w, h);
        if (tag != null)
            go.tag = tag;
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        // Callers must pass an object built with a positive width, because only those have the
        // SpriteRenderer this hides.
        go.GetComponent<SpriteRenderer>().enabled = false;
        return go;
    }

    static GameObject Text(string name, GameObject parent, float x, float y, string text = "")
    {
        // Labels carry no sprite, and the empty default text leaves fields such as money and score
        // blank until something writes them.
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<TextMesh>().text = text;
        go.AddComponent<MeshRenderer>();
        return go;
    }

    // A button: its sprite, its pressed sprite and its label.
    static T Button<T>(string name, GameObject parent, float x, float y, float w, float h, string label) where T : Button, new()
    {
        GameObject go = Obj(name, parent, x, y, w, h);
        T button = go.AddComponent<T>();
        // The pressed sprite is a child built at the same world x and y, so it lies exactly over
        // the button.
        button.ButtonDownSprite = Obj(name + "Pressed", go, x, y, w, h);
        // A null label skips the text; BuyButton relies on this to add a label it keeps a
        // reference to.
        if (label != null)
            Text(name + "Label", go, x, y, label);
        return button;
    }

    static GameObject Prefab(GameObject go)
    {
        // The same object comes back, so calls can nest; after MakePrefab it and its children are
        // out of the scene list and serve only as templates.
        Engine.MakePrefab(go);
        return go;
    }

    static GameObject Animated(GameObject go, string boolName, float seconds, string message)
    {
        // AddClipEvent ties message to the boolName flag with a delay of seconds; the engine sends
        // it through SendMessage once due.
        go.AddComponent<Animator>().AddClipEvent(boolName, seconds, message);
        return go;
    }

    static void Camera(bool exit)
    {
        GameObject go = Obj("Main Camera", null, 0, 0, 0, 0, "MainCamera");
        // Orthographic size 5 shows 10 units of height. At 800 by 480 that is 10 × 800 / 480 =
        // 16.67 units of width, the Width constant.
        go.AddComponent<Camera>().orthographicSize = 5;
        go.AddComponent<CameraController>().Exit = exit;
    }

    static void MainMenu()
    {
        Camera(false);
        GameObject menu = Obj("Menu", null, 0, 0, Width, 10);
        menu.AddComponent<AudioSource>();
        MainMenuScript script = menu.AddComponent<MainMenuScript>();
        // The menu keeps only the pressed sprites of its three main buttons, at x -5, 0 and 5;
        // each label is a separate text at the same spot.
        script.GunShop = Obj("GunShopPressed", menu, -5, 0, 4, 2);
        Text("GunShopLabel", menu, -5, 0, "GUN SHOP");
        script.PlayButton = Obj("PlayPressed", menu, 0, 0, 4, 2);
        Text("PlayLabel", menu, 0, 0, "PLAY");
        script.CarShop = Obj("CarShopPressed", menu, 5, 0, 4, 2);
        Text("CarShopLabel", menu, 5, 0, "CAR SHOP");

        ScoreButton score = Button<ScoreButton>("ScoreButton", menu, -6.5f, -3.5f, 2.5f, 1.2f, "BEST");
        score.Dialog = ScoreDialog();
        script.ScoreButton = score.gameObject;

        // The exit, more, music and sound buttons sit under one holder that MainMenuScript gets as
        // OtherButtons.
        GameObject others = Obj("OtherButtons", menu, 0, 0);
        script.OtherButtons = others;
        Button<CloseButtonScript>("CloseButton", others, 7, 4, 1.5f, 1, "EXIT");
        Button<LinkButton>("LinkButton", others, 5, 4, 1.5f, 1, "MORE").Link = "http://www.windowsphone.com/store";
        MusicButtonScript music = Obj("MusicButton", others, 5, -4).AddComponent<MusicButtonScript>();
        music.EnableSprite = Obj("MusicOn", music.gameObject, 5, -4, 1.5f, 1);
        music.DisableSprite = Obj("MusicOff", music.gameObject, 5, -4, 1.5f, 1);
        // Main points at the menu object, which carries the AudioSource added above.
        music.Main = menu;
        SoundButton sound = Obj("SoundButton", others, 7, -4).AddComponent<SoundButton>();
        sound.EnableSprite = Obj("SoundOn", sound.gameObject, 7, -4, 1.5f, 1);
        sound.DisableSprite = Obj("SoundOff", sound.gameObject, 7, -4, 1.5f, 1);

        GameObject banner = Obj("Banner", null, 0, -4.3f, 6, 1);
        banner.AddComponent<Collider2D>();
        banner.AddComponent<BannerLogic>();
    }

    static GameObject ScoreDialog()
    {
        GameObject dialog = Obj("ScoreDialog", null, 0, 0, 10, 6);
        ScoreDialog script = dialog.AddComponent<ScoreDialog>();
        Text("Title", dialog, 0, 2, "BEST RESULTS");
        script.MoneyLabel = Text("BestMoney", dialog, -2, 0.5f);
        script.ScoreLabel = Text("BestScore", dialog, 2, 0.5f);
        Button<BackButton>("BackButton", dialog, 0, -2, 2, 1, "BACK");
        return Prefab(dialog);
    }

    static void LevelMenu()
    {
        Camera(false);
        GameObject main = Obj("LevelMenu", null, 0, 0, Width, 10, "Main");
        LevelMenuScript script = main.AddComponent<LevelMenuScript>();
        // Background, MainControls and the tag Main all fall on this one object, and Price reuses
        // the score label.
        script.Background = main;
        script.MainControls = main;
        Text("ScoreTitle", main, -4.5f, 4, "SCORE");
        script.ScoreLabel = Text("TotalScore", main, -3, 4);
        script.Price = script.ScoreLabel;
        script.Positions = new Vector3[] { new Vector3(-3.5f, 0, 0), new Vector3(3.5f, 0, 0) };
        int[] scores = { 0, 100, 300 };
        script.LevelButtons = new GameObject[LevelNames.Length];
        for (int i = 0; i < LevelNames.Length; i++)
        {
            // Buttons are built at the origin and labelled with the scene name; Level2, for
            // example, names SecondLevel as LevelName and carries LevelScore 100.
            LevelButton button = Button<LevelButton>("Level" + (i + 1), null, 0, 0, 4, 3, LevelNames[i]);
            button.tag = "Button";
            button.LevelName = LevelNames[i];
            button.LevelScore = scores[i];
            button.Label = Text("RequiredScore", button.gameObject, 0, -1);
            button.Point = Obj("Lock", button.gameObject, 0, 0.8f, 1, 1);
            script.LevelButtons[i] = button.gameObject;
        }
        Button<UpButtonScript>("UpButton", null, 0, 4, 2, 1, "UP");
        Button<DownButton>("DownButton", null, 0, -4, 2, 1, "DOWN");
        Button<BackButton>("BackButton", null, -7, 4, 2, 1, "BACK");

        GameObject tutorial = Obj("Tutorial", null, 0, 0, 12, 7, "Tutorial");
        tutorial.AddComponent<AudioSource>();
        TutorialScript tutor = tutorial.AddComponent<TutorialScript>();
        Text("TutorialText", tutorial, 0, 1, "AIM WITH THE MOUSE, HOLD THE BUTTON TO SHOOT");
        Obj("StartButton", tutorial, 5, -3, 2.5f, 1.2f);
        Text("StartLabel", tutorial, 5, -3, "START");
        // The start button itself is a plain sprite with a label; TutorialScript gets only the
        // pressed sprite.
        tutor.ButtonDownSprite = Obj("StartPressed", tutorial, 5, -3, 2.5f, 1.2f);
    }

    static GameObject BuyButton(GameObject parent)
    {
        BuyButton buy = Button<BuyButton>("BuyButton", parent, 5, -4, 3, 1.2f, null);
        buy.Label = Text("BuyLabel", buy.gameObject, 5, -4, "BUY");
        return buy.gameObject;
    }

    public static GameObject[] Weapons()
    {
        // The four arrays run in parallel and must each have names.Length entries. Description2
        // shows 1 / delay in format 0.#: PISTOL gives RATE 3.3, SHOTGUN 2 and RIFLE 6.7.
        string[] names = { "PISTOL", "SHOTGUN", "RIFLE" };
        int[] prices = { 0, 100, 300 };
        float[] damages = { 30, 45, 60 };
        float[] delays = { 0.3f, 0.5f, 0.15f };
        float[] accuracies = { 1.5f, 2.5f, 1.5f };
        GameObject[] weapons = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject weapon = Obj(names[i], null, 0, 0, 2, 1.5f);
            weapon.AddComponent<Animator>();
            weapon.AddComponent<AudioSource>();
            WeaponScript script = weapon.AddComponent<WeaponScript>();
            script.Price = prices[i];
            script.Damage = damages[i];
            script.Delay = delays[i];
            script.Accuracy = accuracies[i];
            script.Recoil = 0.02f;
            script.Name = names[i];
            script.Description1 = "DAMAGE " + damages[i];
            script.Description2 = "RATE " + (1 / delays[i]).ToString("0.#") + " PER SECOND";
            script.DefaultPosition = new Vector3(3, -3.5f, -19);
            // Each call builds fresh prefabs, so the level and the gun shop hold separate sets.
            script.ImageForShop = Prefab(Obj(names[i] + "Image", null, 0, 0, 4, 3));
            weapons[i] = Prefab(weapon);
        }
        return weapons;
    }

    public static GameObject[] Cars()
    {
        string[] names = { "JEEP", "TRUCK" };
        int[] prices = { 0, 200 };
        float[] persistances = { 1, 0.5f };
        GameObject[] cars = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // The car root has no sprite; the visible cabin is a child that CarJolt holds as Car.
            GameObject car = Obj(names[i], null, 0, 0);
            CarJolt jolt = car.AddComponent<CarJolt>();
            jolt.XRange = 0.01f;
            jolt.YRange = 0.01f;
            jolt.Car = Obj(names[i] + "Cabin", car, 0, 0, 4, 2);
            jolt.ImageForShop = Prefab(Obj(names[i] + "Image", null, 0, 0, 5, 3));
            jolt.Price = prices[i];
            jolt.Persistance = persistances[i];
            jolt.Description_1 = names[i];
            // Armour is 1 / persistence: JEEP 1 shows ARMOUR 1, and TRUCK 0.5 shows ARMOUR 2.
            jolt.Description_2 = "ARMOUR " + (1 / persistances[i]);
            cars[i] = Prefab(car);
        }
        return cars;
    }

    static void GunShop()
    {
        Camera(false);
        GameObject main = Obj("GunShop", null, 0, 0, 0, 0, "Main");
        GunShopScript script = main.AddComponent<GunShopScript>();
        script.Backgrounds = new GameObject[] { Obj("Background", null, 0, 0, Width, 10) };
        script.MainControls = Obj("MainControls", null, 0, 0);
        Text("MoneyTitle", null, -4.5f, 4, "MONEY");
        script.MoneyLabel = Text("Money", null, -3, 4);
        script.Price = script.MoneyLabel;
        script.Description_1 = Text("Name", null, 0, 3.4f);
        script.Description_2 = Text("Description1", null, 0, 2.7f);
        script.Description_3 = Text("Description2", null, 0, 2);
        script.BuyButton = BuyButton(null);
        Button<BackButton>("BackButton", null, -7, 4, 2, 1, "BACK");

        // Unlike the level, the shop keeps its weapon provider as a live scene object.
        WeaponProviderScript provider = Obj("WeaponProvider", null, 0, 0).AddComponent<WeaponProviderScript>();
        provider.WeaponPrototypes = Weapons();
        script.WeaponProvider = provider.gameObject;
        // There is one price tag per weapon prototype, so the tag count follows the Weapons
        // arrays.
        script.PriceView = new GameObject[provider.WeaponPrototypes.Length];
        for (int i = 0; i < script.PriceView.Length; i++)
        {
            script.PriceView[i] = Obj("PriceTag" + i, null, 0, -2.3f, 1.5f, 0.8f);
            Text("Price" + i, script.PriceView[i], 0, -2.3f);
        }
    }

    static void CarShop()
    {
        Camera(false);
        GameObject main = Obj("CarShop", null, 0, 0, 0, 0, "Main");
        CarShopScript script = main.AddComponent<CarShopScript>();
        script.Background = Obj("Background", null, 0, 0, Width, 10);
        script.MainControls = Obj("MainControls", null, 0, 0);
        Text("MoneyTitle", null, -4.5f, 4, "MONEY");
        script.MoneyLabel = Text("Money", null, -3, 4);
        script.Price = script.MoneyLabel;
        script.Description_1 = Text("Name", null, 0, 3.4f);
        script.Description_2 = Text("Description", null, 0, 2.7f);
        script.PriceView = Text("Price", null, 0, -2.3f);
        script.BuyButton = BuyButton(null);
        script.LeftButton = Button<LeftButtonScript>("LeftButton", null, -6.5f, 0, 1.5f, 1.5f, "<").gameObject;
        script.RightButton = Button<RightButtonScript>("RightButton", null, 6.5f, 0, 1.5f, 1.5f, ">").gameObject;
        Button<BackButton>("BackButton", null, -7, 4, 2, 1, "BACK");

        // The car provider likewise stays in the scene here.
        MainCarProviderScript provider = Obj("CarProvider", null, 0, 0).AddComponent<MainCarProviderScript>();
        provider.MainCarPrototypes = Cars();
        script.CarProvider = provider.gameObject;
    }
}
