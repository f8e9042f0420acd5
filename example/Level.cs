// The level scene (every level that a LevelButton names shares it), as the Unity editor's scene file would hold it.
using UnityEngine;

public static partial class Scenes
{
    static void Level()
    {
        // The level's camera is the only one built with Exit set to true; the menus and shops all
        // pass false.
        Camera(true);

        // Width 0 gives this holder no SpriteRenderer, and it stays a live scene object, unlike
        // the provider prefabs further down.
        ParametersProviderScript parameters = Obj("ParametersProvider", null, 0, 0, 0, 0, "ParametersProvider").AddComponent<ParametersProviderScript>();
        parameters.MessagePrototype = Message();
        parameters.MainSpeed = 2;
        parameters.SpeedIncrement = 0.25f;
        parameters.FirstEnemyDamage = -0.002f;
        parameters.FirstEnemyPersistance = 1;
        parameters.FirstEnemyFrags = 10;
        parameters.SecondEnemyDamage = -0.003f;
        parameters.SecondEnemyPersistance = 2;
        parameters.SecondEnemyFrags = 20;
        parameters.PoliceDamage = -0.003f;
        parameters.PolicePersistance = 2;
        parameters.PoliceFrags = 15;
        parameters.FirstCivilianPersistance = 1;
        parameters.FirstCivilianFrags = -50;
        parameters.SecondCivilianPersistance = 1;
        parameters.SecondCivilianFrags = -50;
        // CarWithEnemyController.Init picks one of these five car groups by CharacterType: 0
        // First, 1 Second, 2 Third, 3 PoliceCar, 4 Five. Damage is negative because SetPosition
        // passes MyDamage times Time.deltaTime to Main.ChangeHealth. So -0.002 takes 0.002 per
        // second, if SetPosition runs once per frame, while the car is in the middle third of the
        // screen.
        parameters.FirstCarDamage = -0.002f;
        parameters.FirstCarPersistance = 3;
        parameters.FirstCarFrags = 30;
        parameters.SecondCarDamage = -0.002f;
        parameters.SecondCarPersistance = 3;
        parameters.SecondCarFrags = 40;
        parameters.ThirdCarDamage = -0.003f;
        parameters.ThirdCarPersistance = 4;
        parameters.ThirdCarFrags = 50;
        parameters.PoliceCarDamage = -0.003f;
        parameters.PoliceCarPersistance = 4;
        parameters.PoliceCarFrags = 40;
        parameters.FiveCarDamage = -0.004f;
        parameters.FiveCarPersistance = 5;
        parameters.FiveCarFrags = 60;
        parameters.CountsForBonuses = new int[] { 1, 2, 3 };

        // CarWithEnemyController.Init finds this object through the BonusProvider tag, so the tag
        // must stay.
        BonusProviderScript bonuses = Obj("BonusProvider", null, 0, 0, 0, 0, "BonusProvider").AddComponent<BonusProviderScript>();
        // Arguments after the name are money, HPFactor, FragFactor, MoneyFactor, FreezeFactor and
        // LifeTime. Freeze has FreezeFactor 0.5 and lives 5, and the three money bonuses differ
        // only in MoneyCount 10, 25 and 50.
        bonuses.Prototypes = new GameObject[] {
            Bonus("SmallMoney", 10, 0, 1, 1, 1, 0.5f), Bonus("MiddleMoney", 25, 0, 1, 1, 1, 0.5f), Bonus("BigMoney", 50, 0, 1, 1, 1, 0.5f),
            Bonus("Health", 0, 0.3f, 1, 1, 1, 0.5f), Bonus("ScoreX2", 0, 0, 2, 1, 1, 5), Bonus("MoneyX2", 0, 0, 1, 2, 1, 5), Bonus("Freeze", 0, 0, 1, 1, 0.5f, 5) };
        // Tags the first three prototypes, the money bonuses, so reordering the array above
        // changes which ones become Money.
        for (int i = 0; i < 3; i++)
            bonuses.Prototypes[i].tag = "Money";
        // Each icon is built with width 1 because Hidden needs the SpriteRenderer that only a
        // positive width adds.
        bonuses.Icons = new GameObject[] { Hidden(Obj("ScoreX2Icon", null, 0, 0, 1, 1)), Hidden(Obj("MoneyX2Icon", null, 0, 0, 1, 1)), Hidden(Obj("FreezeIcon", null, 0, 0, 1, 1)) };

        GameObject engine = Obj("GameEngine", null, 0, 0, 0, 0, "GameEngine");
        engine.AddComponent<AudioSource>();
        // MainScript receives the labels, the dialog and the provider prefabs below through its
        // public fields; its object carries the tag GameEngine and its own AudioSource.
        MainScript main = engine.AddComponent<MainScript>();
        main.MainControls = Obj("MainControls", null, 0, 0);
        // The panel spans the full screen Width, 50/3 units, at y 4.5, just under the top edge at
        // y 5, where the money, score and health controls also sit.
        main.Background = Obj("Panel", main.MainControls, 0, 4.5f, Width, 1);
        main.MoneyLabel = Text("Money", main.MainControls, -6, 4.5f);
        main.FragsLabel = Text("Score", main.MainControls, -2, 4.5f);
        main.HealthIndicator = Obj("Health", main.MainControls, 5, 4.5f, 4, 0.4f);
        main.Dialog = GameOverDialog();
        main.Blood = Prefab(Obj("BloodSplash", null, 0, 0, 3, 2));
        // The car and weapon providers exist here only as prefabs held by MainScript, while the
        // shop scenes keep theirs as live scene objects.
        MainCarProviderScript cars = Obj("MainCarProvider", null, 0, 0).AddComponent<MainCarProviderScript>();
        cars.MainCarPrototypes = Cars();
        main.MainCarProviderPrototype = Prefab(cars.gameObject);
        WeaponController1 controller = Obj("WeaponController", null, 0, 0).AddComponent<WeaponController1>();
        controller.SightPrototype = Prefab(Obj("Sight", null, 0, 0, 0.6f, 0.6f));
        WeaponProviderScript weapons = Obj("WeaponProvider", null, 0, 0).AddComponent<WeaponProviderScript>();
        weapons.WeaponPrototypes = Weapons();
        weapons.WeaponControllerPrototype = Prefab(controller.gameObject);
        main.WeaponProviderPrototype = Prefab(weapons.gameObject);

        // Arguments are the sprite's height ratio to the screen, its vertical position ratio and
        // Z: the sky fills the full height at Z 10, the town 0.7 of it at Z 5.
        Background("Sky", 1, 0.5f, 10);
        Background("Town", 0.7f, 0.8f, 5);

        // Three rows share one BuildingsParallax: buildings and props at interval 2, people at 3
        // and cars at 8, each row with its own height ratio and vertical position.
        BuildingsParallax street = Obj("Street", null, 0, 0).AddComponent<BuildingsParallax>();
        street.MainZOrder = 0;
        street.MainSpriteRelationScaleY = 0.6f;
        street.MainScreenRelationPositionY = 1;
        street.MainInterval = 2;
        street.Prototypes = new GameObject[] {
            Building("House", 6, 6), Building("Shop", 5, 5), Building("Tower", 6, 7), Building("Office", 7, 6),
            Box(), Barrel(), BonusBarrel(), Turn() };
        street.SecondSpriteRelationScaleY = 0.2f;
        street.SecondScreenRelationPositionY = 0.125f;
        street.SecondInterval = 3;
        street.SecondPrototypes = new GameObject[] {
            Character<CivilianController>("Civilian", 0, "Civilian"), Character<CivilianController>("Granny", 1, "Civilian"),
            Character<EnemyController1>("Bandit", 0, "Enemy"), Character<EnemyController1>("Gunman", 1, "Enemy"),
            Character<PoliceController>("Policeman", 0, "Police") };
        street.ThirdSpriteRelationScaleY = 0.2f;
        street.ThirdScreenRelationPositionY = 0;
        street.ThirdInterval = 8;
        // Twelve slots must match the loop's eleven cars plus the police car at index 11. Types
        // run i % 5, so i 0, 5 and 10 give type 0, and EnemyCar7 gets type 2, the ThirdCar values
        // of persistence 4 and frags 50. Type 3 makes an enemy car use the police-car values.
        street.ThirdPrototypes = new GameObject[12];
        for (int i = 0; i < 11; i++)
            street.ThirdPrototypes[i] = Car<CarWithEnemyController>("EnemyCar" + i, i % 5, "Car");
        // PoliceCarScript fits Car<T> because it derives from CarWithEnemyController, and its Init
        // takes the police-car values whatever type is passed.
        street.ThirdPrototypes[11] = Car<PoliceCarScript>("PoliceCar", 3, "PoliceCar");
    }

    static GameObject Message()
    {
        // Every call builds a separate message prefab, so the parameters holder and each of the
        // seven bonuses get their own.
        MessageScript message = Obj("Message", null, 0, 0).AddComponent<MessageScript>();
        message.MaterialSamples = new Material[] { new Material("Good"), new Material("Excelent"), new Material("Great"), new Material("Green") };
        Text("MessageText", message.gameObject, 0, 0);
        return Prefab(message.gameObject);
    }

    static GameObject Bonus(string name, int money, float health, float frags, float moneyFactor, float freeze, float lifeTime)
    {
        GameObject bonus = Obj(name, null, 0, 0, 1, 1);
        bonus.AddComponent<AudioSource>();
        BonusScript script = bonus.AddComponent<BonusScript>();
        script.MoneyCount = money;
        script.HPFactor = health;
        script.FragFactor = frags;
        script.MoneyFactor = moneyFactor;
        script.FreezeFactor = freeze;
        script.LifeTime = lifeTime;
        script.MessagePrototype = Message();
        return Prefab(bonus);
    }

    static GameObject GameOverDialog()
    {
        GameObject dialog = Obj("GameOverDialog", null, 0, 0, 10, 6);
        DialogScript script = dialog.AddComponent<DialogScript>();
        Text("Title", dialog, 0, 2, "GAME OVER");
        script.MoneyLabel = Text("SessionMoney", dialog, -2, 0.5f);
        script.ScoreLabel = Text("SessionScore", dialog, 2, 0.5f);
        script.BestResult = Hidden(Obj("BestResult", dialog, 3.5f, 2, 1, 1));
        Button<BackButton>("BackButton", dialog, 0, -2, 2, 1, "BACK");
        return Prefab(dialog);
    }

    static void Background(string name, float height, float position, float z)
    {
        GameObject go = Obj(name, null, 0, 0);
        go.AddComponent<AudioSource>();
        Parallax parallax = go.AddComponent<Parallax>();
        parallax.Prototype = Prefab(Obj(name + "Sprite", null, 0, 0, 20, 10));
        parallax.ArraySize = 3;
        parallax.SpriteRelationScaleY = height;
        parallax.ScreenRelationPositionY = position;
        parallax.Z = z;
    }

    static GameObject Blood()
    {
        GameObject blood = Hidden(Obj("Blood", null, 0, 0, 1, 1));
        blood.AddComponent<BloodScript>();
        // Animated ties an AnimationComplete message to the IsBleeding flag 0.5 s later, which
        // BloodScript.AnimationComplete answers by hiding the sprite again.
        return Prefab(Animated(blood, "IsBleeding", 0.5f, "AnimationComplete"));
    }

    // Sizes are in world units at the layer's scale of 1.
    static GameObject Building(string name, float w, float h)
    {
        GameObject building = Obj(name, null, 0, 0, w, h);
        BuildingScript script = building.AddComponent<BuildingScript>();
        script.ObjectPool = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject window = Character<EnemyController1>("WindowEnemy", i % 2, "Enemy");
            window.transform.parent = building.transform;
            // Windows sit a quarter of the building's size off its centre. House, 6 by 6, puts
            // them at x -1.5 or 1.5 and y 0 or 1.5. The parent is at the origin here, so these
            // world positions equal local ones.
            window.transform.position = new Vector3(i % 2 == 0 ? -w / 4 : w / 4, i < 2 ? 0 : h / 4, 0);
            // Window enemies are narrower than the 1 by 2 street characters, so Character's size
            // and sprite are replaced here.
            window.GetComponent<EnemyController1>().Size = new Vector3(1, 1.5f, 0);
            window.GetComponent<SpriteRenderer>().sprite = new Sprite(1, 1.5f);
            script.ObjectPool[i] = window;
        }
        return Prefab(building);
    }

    static GameObject Box()
    {
        GameObject box = Animated(Obj("Box", null, 0, 0, 1.5f, 1.5f, "Box"), "IsCrash", 0.3f, "OnCrash");
        BoxController script = box.AddComponent<BoxController>();
        script.Size = new Vector3(1.5f, 1.5f, 0);
        script.DefaultPosition = new Vector3(0, -3.25f, 0);
        return Prefab(box);
    }

    static GameObject Barrel()
    {
        GameObject barrel = Obj("Barrel", null, 0, 0, 1, 1.5f);
        barrel.AddComponent<BarrelScript>().DefaultPosition = new Vector3(0, -3.25f, 0);
        return Prefab(barrel);
    }

    static GameObject BonusBarrel()
    {
        GameObject barrel = Animated(Obj("ExplosiveBarrel", null, 0, 0, 1.2f, 1.5f, "Barrel"), "Explosion", 0.5f, "AnimationComplete");
        barrel.AddComponent<AudioSource>();
        barrel.AddComponent<BonusBarrelScript>().DefaultPosition = new Vector3(0, -3.25f, 0);
        return Prefab(barrel);
    }

    static GameObject Turn()
    {
        GameObject turn = Obj("Turn", null, 0, 0, 4, 6);
        turn.AddComponent<TurnScript>();
        return Prefab(turn);
    }

    static GameObject Character<T>(string name, int type, string tag) where T : CharacterScript, new()
    {
        GameObject character = Obj(name, null, 0, 0, 1, 2, tag);
        character.AddComponent<Animator>();
        character.AddComponent<AudioSource>();
        T script = character.AddComponent<T>();
        script.CharacterType = type;
        script.Size = new Vector3(1, 2, 0);
        script.BloodPrototype = Blood();
        return Prefab(character);
    }

    static GameObject Car<T>(string name, int type, string tag) where T : CarWithEnemyController, new()
    {
        // The explosion clip sends AnimationComplete 0.5 s after Explosion turns on, and the car's
        // AnimationComplete then disables it.
        GameObject car = Animated(Obj(name, null, 0, 0, 4, 2, tag), "Explosion", 0.5f, "AnimationComplete");
        car.AddComponent<AudioSource>();
        T script = car.AddComponent<T>();
        script.CharacterType = type;
        script.AddedSpeed = 0.5f;
        return Prefab(car);
    }
}
