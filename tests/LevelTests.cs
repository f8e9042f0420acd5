/*
 * Plays FirstLevel through Play and Host and checks the game's rules. Each test starts from fresh
 * saved values and enters the level, then uses Play.Target to wait for a live target between x 0
 * and 7. It shoots by holding the mouse on the target with Play.ShootAt until a flag turns.
 * Results are read from GameEngine, the ParametersProviderScript, PlayerPrefs, animator flags and
 * the texts of Host.Status. Engine, PlayerPrefs and GameEngine are static and shared, so each test
 * relies on Play.Start resetting them and on the assembly setting that runs tests one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Looked up by tag on each use, so it reaches the provider of the scene that is loaded now.
    /// </summary>
    static ParametersProviderScript P { get { return Play.Parameters; } }

    static float EnemyFrags(EnemyController1 enemy)
    {
        // CharacterType 0 uses the first frag count; any other value uses the second.
        return enemy.CharacterType == 0 ? P.FirstEnemyFrags : P.SecondEnemyFrags;
    }

    // An enemy in a window: nothing else stands under the sight there.
    static EnemyController1 WindowEnemy()
    {
        return Play.Target<EnemyController1>("Enemy", e => e.transform.position.y > 1);
    }

    [Fact]
    public void TheSelectedCarAndWeaponAreUsedTheCityScrollsAndTheWeaponFiresAtItsRate()
    {
        // Saved values unlock weapon 2 and car 1 and select them, so the level must build with
        // these instead of the defaults.
        Play.Start("UnlockedWeapon2=1", "CurrentWeapon=2", "UnlockedCar1=1", "CurrentCar=1");
        Play.Level();
        Assert.Equal("RIFLE", MainScript.CurrentWeaponScript.Name);
        Assert.Equal(0.5f, MainScript.CurrentMainCarInstance.GetComponent<CarJolt>().Persistance);

        EnemyController1 enemy = Play.Target<EnemyController1>("Enemy");
        float x = enemy.transform.position.x;
        Play.Run("wait 1");
        // Thirty frames later the enemy has moved left by MainSpeed, to two decimals, so MainSpeed
        // is the scroll in units per second.
        Assert.Equal(x - P.MainSpeed, enemy.transform.position.x, 2);

        int shots = 0;
        // The button stays down for 90 frames, three seconds at 30 a second. 17 to 19 frames with
        // a shot is about six shots a second, and the sight must end on the pointer.
        Host.Mouse(-7.5f, 4.8f, true);
        for (int frame = 0; frame < 90; frame++)
        {
            Host.Frames(1);
            shots += MainScript.WeaponController.IsShot ? 1 : 0;
        }
        Assert.InRange(shots, 17, 19);
        Assert.Equal(-7.5f, Play.Find("Sight(Clone)").transform.position.x, 0);
        Assert.Equal(4.8f, Play.Find("Sight(Clone)").transform.position.y, 0);
    }

    [Fact]
    public void AnEnemyShotDeadScoresFragsTimesSpeedOverDefaultAndAnEscapeResetsTheSpeed()
    {
        Play.Start();
        Play.Level();
        EnemyController1 enemy = WindowEnemy();
        int before = GameEngine.GetCurrentFrags();

        Assert.True(Play.ShootAt(enemy.gameObject, () => enemy.DeadFlag));
        // The expected gain is 100 plus the enemy's frags, scaled by the speed one increment above
        // default over the default. With frags 10, default 2 and increment 0.5 that is 100 +
        // (int)(10 × 2.5 / 2) = 112.
        Assert.Equal(100 + (int)(EnemyFrags(enemy) * (P.DefaultSpeed + P.SpeedIncrement) / P.DefaultSpeed), GameEngine.GetCurrentFrags() - before);
        Assert.Contains("GOOOOD +100 points", Host.Status());
        Assert.Equal(GameEngine.GetCurrentFrags().ToString(), Play.Find("Score").GetComponent<TextMesh>().text);
        Play.Run("wait 1");
        Assert.True(enemy.GetComponent<Animator>().GetBool("IsDead"));

        // Allows up to 900 frames, thirty seconds, for the raised speed to fall back; the loop
        // ends as soon as the speed is the default again.
        for (int frame = 0; frame < 900 && P.MainSpeed > P.DefaultSpeed; frame++)
            Host.Frames(1);
        Assert.Equal(P.DefaultSpeed, P.MainSpeed);
        Assert.Equal(0, P.DeadCounter);
    }

    [Fact]
    public void EnemiesWinTheGameOverDialogShowsTheSessionAndTheBestIsSaved()
    {
        Play.Start();
        Play.Level();
        // Kill until an enemy drops money, and take it by pointing at it.
        for (int kill = 0; kill < 30 && GameEngine.GetCurrentMoney() == 0; kill++)
        {
            EnemyController1 enemy = WindowEnemy();
            Play.ShootAt(enemy.gameObject, () => enemy.DeadFlag);
            Play.Run("wait 1.5");
            // Only money whose sprite is enabled counts as dropped. Holding 0.1 s at its position
            // takes it, and its whole count must show as current money, since money was zero until
            // then.
            GameObject money = GameObject.FindGameObjectsWithTag("Money").FirstOrDefault(m => m.GetComponent<SpriteRenderer>().enabled);
            if (money != null)
            {
                Play.Hold(money.transform.position, 0.1f);
                Assert.Equal(money.GetComponent<BonusScript>().MoneyCount, GameEngine.GetCurrentMoney());
            }
        }
        int money1 = GameEngine.GetCurrentMoney();
        int score = GameEngine.GetCurrentFrags();
        Assert.True(money1 > 0);

        // Waits up to 300 seconds for the enemies left alive to bring health to zero.
        for (int second = 0; second < 300 && GameEngine.GetHealth() > 0; second++)
            Play.Run("wait 1");
        // The dialog's texts follow the level's texts in Status, so only the end of the line is
        // checked.
        Assert.EndsWith("GAME OVER | " + money1 + " | " + score + " | BACK", Host.Status());
        Assert.True(Play.Shown("BestResult"));
        Assert.Equal(0, Play.Find("Health").transform.localScale.x);
        Assert.True(Play.Shown("BloodSplash(Clone)"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Play.Shown("Sight(Clone)"));
        Assert.Equal(money1, PlayerPrefs.GetInt("MaxMoney"));
        Assert.Equal(score, PlayerPrefs.GetInt("MaxFrags"));
        // (0, -2) is the dialog's BACK button.
        Assert.StartsWith("MainMenu:", Play.Run("tap 0 -2"));
    }

    [Fact]
    public void EscapeLeavesTheLevel()
    {
        Play.Start();
        Play.Level();
        Assert.StartsWith("MainMenu:", Play.Run("key Escape"));
    }

    [Fact]
    public void ShootingACivilianCostsScoreResetsTheSpeedAndBringsPoliceCars()
    {
        Play.Start();
        Play.Level();
        EnemyController1 enemy = WindowEnemy();
        // One kill first raises the speed above default, so the check that the civilian resets it
        // has something to show.
        Play.ShootAt(enemy.gameObject, () => enemy.DeadFlag);

        CivilianController civilian = Play.Target<CivilianController>("Civilian");
        int before = GameEngine.GetCurrentFrags();
        Assert.True(Play.ShootAt(civilian.gameObject, () => civilian.DeadFlag));
        float frags = civilian.CharacterType == 0 ? P.FirstCivilianFrags : P.SecondCivilianFrags;
        Assert.Equal((int)frags, GameEngine.GetCurrentFrags() - before);
        Assert.Equal(P.DefaultSpeed, P.MainSpeed);
        Assert.True(P.PoliceActivate);

        PoliceCarScript police = Play.Target<PoliceCarScript>("PoliceCar");
        Assert.True(police.IsEnabled());
    }

    // With one copy of each car there is a single police car, and other cars must come while it is on the road.
    [Fact]
    public void APoliceCarOnTheRoadIsNotMovedBackForTheNextCar()
    {
        Play.Start();
        // Uses the same taps as Play.Level but without its two-second wait, so the car count is
        // changed and the police are forced on right after FirstLevel loads.
        Play.Run("tap 0 0", "tap -3.5 0", "wait 1", "tap 5 -3");
        while (Application.loadedLevelName != "FirstLevel")
            Host.Frames(1);
        Play.Find("Street").GetComponent<BuildingsParallax>().ThirdOneObjectCount = 1;
        P.PoliceActivate = true;

        PoliceCarScript police = Play.Target<PoliceCarScript>("PoliceCar");
        // The police car's x must not grow on any frame while the car stays enabled; the loop ends
        // once it is disabled.
        for (float x = police.transform.position.x; police.IsEnabled(); x = police.transform.position.x)
        {
            Host.Frames(1);
            Assert.True(police.transform.position.x <= x);
        }
    }

    [Fact]
    public void PoliceOfficersFightOnlyAfterAShot()
    {
        Play.Start();
        Play.Level();
        PoliceController officer = Play.Target<PoliceController>("Police");
        // Waits until the officer is at x 4 or less. A 0.4 s hold at the top left then fires a
        // shot that is not aimed at the officer.
        while (officer.transform.position.x > 4)
            Host.Frames(1);
        Assert.False(officer.GetComponent<Animator>().GetBool("IsActive"));

        Play.Run("hold -7.5 4.8 0.4");
        Assert.True(officer.GetComponent<Animator>().GetBool("IsActive"));
    }

    [Fact]
    public void AShotBoxBreaksAndItsBonusIsTakenAndUndoneWhenItEnds()
    {
        Play.Start();
        Play.Level();
        BonusProviderScript provider = GameObject.FindGameObjectWithTag("BonusProvider").GetComponent<BonusProviderScript>();
        for (int box = 0; box < 10; box++)
        {
            BoxController target = Play.Target<BoxController>("Box");
            // Aims 1.75 above the box position. After a break, the first object in Engine.Objects
            // with a BonusScript is taken as the drop; a box without one moves the loop on to the
            // next box.
            Assert.True(Play.ShootAt(target.gameObject, () => target.DeadFlag, 1.75f));
            Play.Run("wait 0.4");
            Assert.False(target.GetComponent<SpriteRenderer>().enabled);

            BonusScript bonus = Engine.Objects.Select(o => o.GetComponent<BonusScript>()).FirstOrDefault(b => b != null);
            if (bonus == null)
                continue;
            int money = GameEngine.GetCurrentMoney();
            // The bonus is taken by holding on it, with no offset, for up to 2 seconds until its
            // sprite hides; the counter of its kind must then be 1.
            Assert.True(Play.ShootAt(bonus.gameObject, () => !bonus.GetComponent<SpriteRenderer>().enabled, 0, 2));
            Assert.Equal(1, provider.BonusCounters[bonus.ProviderID]);
            if (bonus.tag == "Money")
            {
                Assert.Equal(money + bonus.MoneyCount, GameEngine.GetCurrentMoney());
                Assert.Contains("$ " + bonus.MoneyCount, Host.Status());
            }
            // Waits LifeTime divided by FreezeFactor, plus half a second of slack: with LifeTime 5
            // and FreezeFactor 0.5 that is "wait 10.5".
            Play.Run("wait " + (bonus.LifeTime / bonus.FreezeFactor + 0.5f));
            Assert.Equal(0, provider.BonusCounters[bonus.ProviderID]);
            // The frag factor, money factor and time scale multiply to 1 once the bonus is undone.
            Assert.Equal(1f, provider.FragFactor * provider.MoneyFactor * Time.timeScale);
            return;
        }
        Assert.Fail("no box dropped a bonus");
    }

    // Set when a bonus is taken, removed when it is destroyed: the rules of each kind.
    [Fact]
    public void EachBonusKindActsShowsItsIconAndIsUndone()
    {
        Play.Start();
        Play.Level();
        BonusProviderScript provider = GameObject.FindGameObjectWithTag("BonusProvider").GetComponent<BonusProviderScript>();
        MainScript main = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<MainScript>();
        // Health is lowered by 0.5 first; bonus 3 must then add 0.3, to three decimals.
        main.ChangeHealth(-0.5f);
        float health = GameEngine.GetHealth();
        provider.SetBonus(3);
        Assert.Equal(health + 0.3f, GameEngine.GetHealth(), 3);

        // Bonuses 4, 5 and 6 double frags, double money (10 added gives 20) and halve the time
        // scale, and each shows its icon.
        provider.SetBonus(4);
        provider.SetBonus(5);
        provider.SetBonus(6);
        Assert.Equal(2f, provider.FragFactor);
        Assert.Equal(0.5f, Time.timeScale);
        int money = GameEngine.GetCurrentMoney();
        main.ChangeMoney(10);
        Assert.Equal(money + 20, GameEngine.GetCurrentMoney());
        Assert.True(Play.Shown("ScoreX2Icon") && Play.Shown("MoneyX2Icon") && Play.Shown("FreezeIcon"));

        provider.RemoveBonus(5);
        Assert.Equal(1f, provider.MoneyFactor);
        Assert.False(Play.Shown("MoneyX2Icon"));
        // With the money icon gone, the freeze icon sits 1.5 units left of the score icon.
        Assert.Equal(Play.Find("ScoreX2Icon").transform.position.x - 1.5f, Play.Find("FreezeIcon").transform.position.x);
        provider.RemoveBonus(4);
        provider.RemoveBonus(6);
        Assert.Equal(1f, provider.FragFactor);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Shown("ScoreX2Icon") || Play.Shown("FreezeIcon"));
    }

    [Fact]
    public void AnExplodedBarrelKillsEveryLiveEnemyAndCar()
    {
        Play.Start();
        Play.Level();
        BonusBarrelScript barrel = Play.Target<BonusBarrelScript>("Barrel");
        Assert.True(Play.ShootAt(barrel.gameObject, () => barrel.DeadFlag, 1.75f));
        Assert.True(barrel.GetComponent<Animator>().GetBool("Explosion"));

        // Live enemies, cars and police cars are listed right after the explosion starts, and
        // after 0.6 s each must be dead or disabled. The list must not be empty, or the check
        // would show nothing.
        ObjectsMainScript[] live = new[] { "Enemy", "Car", "PoliceCar" }.SelectMany(GameObject.FindGameObjectsWithTag)
            .Select(g => g.GetComponent<ObjectsMainScript>()).Where(t => t.IsEnabled() && !t.DeadFlag).ToArray();
        int before = GameEngine.GetCurrentFrags();
        Play.Run("wait 0.6");
        Assert.False(barrel.IsEnabled() && barrel.DeadFlag);
        Assert.NotEmpty(live);
        Assert.All(live, t => Assert.True(t.DeadFlag || !t.IsEnabled()));
        Assert.True(GameEngine.GetCurrentFrags() > before);
        // The GREAT text is expected only once the kill count reaches the third bonus threshold.
        if (P.DeadCounter >= P.CountsForBonuses[2])
            Assert.Contains("GREAT + 500 points", Host.Status());
    }

    [Fact]
    public void AnEnemyCarShotDeadScoresAndExplodes()
    {
        Play.Start();
        Play.Level();
        CarWithEnemyController car = Play.Target<CarWithEnemyController>("Car");
        int before = GameEngine.GetCurrentFrags();
        // Aims 0.8 below the car position. The gain must be at least the frags for the car's
        // CharacterType, which picks one of the five car values by index 0 to 4.
        Assert.True(Play.ShootAt(car.gameObject, () => car.DeadFlag, -0.8f));
        Assert.True(GameEngine.GetCurrentFrags() - before >= new[] { P.FirstCarFrags, P.SecondCarFrags, P.ThirdCarFrags, P.PoliceCarFrags, P.FiveCarFrags }[car.CharacterType]);
        Assert.True(car.GetComponent<Animator>().GetBool("Explosion"));
        Play.Run("wait 0.6");
        Assert.False(car.IsEnabled() && car.DeadFlag);
    }
}
