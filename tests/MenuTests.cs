/*
 * Checks GameEngine's saved money and scores, then the menus. Menus are driven by tapping world
 * points with Play.Run and comparing its answer, which is the scene name followed by the visible
 * texts in object order. Each test starts the game with chosen saved values through Play.Start.
 * The last test runs the example twice as separate processes in one temporary folder, so the
 * second run must read back what the first saved in playerprefs.txt.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameEngineTests
{
    [Fact]
    public void MoneyAndTotalScoreAreSavedAndTheTotalNeverFallsBelowZero()
    {
        Play.Start();
        // Session frags go to 30 and then -20, but the saved total stops at 0 instead of going
        // negative; money 40 is saved at once.
        GameEngine.ChangeMoney(40);
        GameEngine.ChangeFrags(30);
        GameEngine.ChangeFrags(-50);

        Assert.Equal(40, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("Frags"));
        Assert.Equal(0, GameEngine.GetAllFrags());
        Assert.Equal(-20, GameEngine.GetCurrentFrags());
    }

    [Fact]
    public void BestResultsOnlyRise()
    {
        // Best money stays 100 because 60 is lower; best frags rise to 150.
        Play.Start("MaxMoney=100", "MaxFrags=100");
        GameEngine.ChangeMoney(60);
        GameEngine.ChangeFrags(150);
        GameEngine.SetMaxMoney();
        GameEngine.SetMaxFrags();

        Assert.Equal(100, PlayerPrefs.GetInt("MaxMoney"));
        Assert.Equal(150, PlayerPrefs.GetInt("MaxFrags"));
    }
}

public class MenuTests
{
    [Fact]
    public void MainMenuTapsLoadTheShopsAndTheLevelMenuAndEscapeQuits()
    {
        Play.Start();
        // On the main menu, (-5, 0) opens the gun shop, (5, 0) the car shop and (0, 0) the level
        // menu. Escape goes back, and Escape on the main menu quits, so the answer is "quit".
        Assert.StartsWith("GunShop:", Play.Run("tap -5 0"));
        Assert.StartsWith("MainMenu:", Play.Run("key Escape"));
        Assert.StartsWith("CarShop:", Play.Run("tap 5 0"));
        Assert.StartsWith("MainMenu:", Play.Run("key Escape"));
        Assert.StartsWith("LevelMenu:", Play.Run("tap 0 0"));
        Assert.StartsWith("MainMenu:", Play.Run("key Escape"));
        Assert.Equal("quit", Play.Run("key Escape"));
    }

    [Fact]
    public void MusicAndSoundSwitchesAreSavedAndSilenceTheGame()
    {
        Play.Start();
        // (5, -4) and (7, -4) toggle music and sound; both are saved as 0, and the Off images
        // replace the On ones.
        Play.Run("tap 5 -4", "tap 7 -4");

        Assert.Equal(0, PlayerPrefs.GetInt("MusicEnabled"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundEnabled"));
        Assert.True(Play.Shown("MusicOff"));
        Assert.False(Play.Shown("MusicOn"));
        Assert.True(Play.Shown("SoundOff"));
        Assert.False(Play.Shown("SoundOn"));
        Assert.False(Play.Find("Menu").GetComponent<AudioSource>().enabled);

        // With the sound off the tutorial starts the level at once, and the level is silent.
        Play.Run("tap 0 0", "tap -3.5 0", "wait 1", "tap 5 -3");
        Assert.Equal("FirstLevel", Application.loadedLevelName);
        // A one-second hold fires the weapon, whose sound must still not play.
        Play.Run("hold 0 4.5 1");
        Assert.False(Play.Find("Sky").GetComponent<AudioSource>().enabled);
        Assert.False(MainScript.CurrentWeaponInstance.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BestResultsDialogShowsTheSavedBestsAndBackReturnsToTheMenu()
    {
        Play.Start("MaxMoney=70", "MaxFrags=120");
        // (-6.5, -3.5) opens the best-results dialog, whose texts follow the menu's; after (0,
        // -2), which is BACK, only the menu texts remain.
        Assert.EndsWith("BEST RESULTS | 70 | 120 | BACK", Play.Run("tap -6.5 -3.5"));
        Assert.Equal("MainMenu: GUN SHOP | PLAY | CAR SHOP | BEST | EXIT | MORE", Play.Run("tap 0 -2"));
    }

    [Fact]
    public void LinkAndBannerOpenTheirAddressesAndCloseQuits()
    {
        Play.Start();
        // Per the expected lines, opening a link prints "OpenURL" and the address, so the console
        // is captured. It is restored in finally, so a Run that throws cannot leave later tests
        // writing into this buffer.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            // (5, 4) is the link and (0, -4.3) the banner, which is hidden once tapped; (7, 4)
            // then quits.
            Play.Run("tap 5 4", "tap 0 -4.3");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("OpenURL http://www.windowsphone.com/store\n", output.ToString());
        Assert.Contains("OpenURL http://www.windowsphone.com/ru-ru/store/app/high-bunny/", output.ToString());
        Assert.False(Play.Find("Banner").activeSelf);
        Assert.Equal("quit", Play.Run("tap 7 4"));
    }

    [Fact]
    public void LevelMenuShowsTheScoreLocksScrollsAndOpensTheTutorial()
    {
        Play.Start("Frags=150");
        Assert.Equal("LevelMenu: SCORE | 150 | FirstLevel | SecondLevel | UP | DOWN | BACK", Play.Run("tap 0 0"));
        // With 150 saved frags the first two levels show. (0, -4) scrolls down to ThirdLevel and
        // its cost 300, and the point sprite of Level3 is shown.
        Assert.Equal("LevelMenu: SCORE | 150 | SecondLevel | ThirdLevel | 300 | UP | DOWN | BACK", Play.Run("tap 0 -4"));
        Assert.True(Play.Find("Level3").GetComponent<LevelButton>().Point.GetComponent<SpriteRenderer>().enabled);

        // The locked level does nothing; an open one shows the tutorial.
        Assert.DoesNotContain("START", Play.Run("tap 3.5 0"));
        // (0, 4) scrolls back up, so (3.5, 0) becomes SecondLevel. Its tutorial opens and makes it
        // the current level, and (-7, 4) returns to the main menu.
        Assert.Equal("LevelMenu: SCORE | 150 | FirstLevel | SecondLevel | UP | DOWN | BACK", Play.Run("tap 0 4"));
        Assert.EndsWith("HOLD THE BUTTON TO SHOOT | START", Play.Run("tap 3.5 0"));
        Assert.Equal("SecondLevel", GameEngine.CurrentLevelName);
        Assert.StartsWith("MainMenu:", Play.Run("tap -7 4"));
    }

    [Fact]
    public void TutorialStartsTheChosenLevelAfterTheStartSound()
    {
        Play.Start();
        // START plays its sound first, so the scene is still LevelMenu; FirstLevel loads within
        // the next 1.5 s.
        Play.Run("tap 0 0", "tap -3.5 0", "wait 1", "tap 5 -3");
        Assert.Equal("LevelMenu", Application.loadedLevelName);
        Assert.True(Play.Find("Tutorial").GetComponent<AudioSource>().isPlaying);
        Play.Run("wait 1.5");
        Assert.Equal("FirstLevel", Application.loadedLevelName);
    }

    [Fact]
    public void GunShopBuysAndSelectsTheWeaponDraggedToTheMiddle()
    {
        Play.Start("Money=150");
        Play.Run("tap -5 0");
        // Dragging left from (2, 0) to (-2, 0) brings the next weapon, the shotgun, to the middle;
        // its price 100 and the rifle's 300 are visible.
        Assert.Equal("GunShop: MONEY | 150 | SHOTGUN | DAMAGE 45 | RATE 2 PER SECOND | BUY | BACK | 100 | 300", Play.Run("drag 2 0 -2 0"));

        // Too little money for the rifle: nothing changes.
        Play.Run("drag 2 0 -2 0", "tap 5 -4", "wait 1");
        // After the failed buy, both the money and the rifle's unlock flag are unchanged.
        Assert.Equal(150, GameEngine.GetMoney());
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockedWeapon2"));

        // Dragging back to the right returns to the shotgun. Buying it takes 100 of the 150 and
        // swaps BUY for SELECT, and a later tap selects it, which saves CurrentWeapon 1.
        Play.Run("drag -2 0 2 0");
        Assert.Equal("GunShop: MONEY | 50 | SHOTGUN | DAMAGE 45 | RATE 2 PER SECOND | SELECT | BACK | 300", Play.Run("tap 5 -4"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedWeapon1"));
        Play.Run("wait 1");
        Assert.DoesNotContain("SELECT", Play.Run("tap 5 -4"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentWeapon"));
    }

    [Fact]
    public void CarShopStepsThroughTheCarsAndBuysAndSelects()
    {
        Play.Start("Money=250");
        // Starts on the jeep, which is current and so shows no SELECT. > at (6.5, 0) shows the
        // truck for 200, which is bought at (5, -4), leaving 50, and then selected. < at (-6.5, 0)
        // shows the jeep with SELECT, since it is no longer current.
        Assert.Equal("CarShop: MONEY | 250 | JEEP | ARMOUR 1 | < | > | BACK", Play.Run("tap 5 0"));
        Assert.Equal("CarShop: MONEY | 250 | TRUCK | ARMOUR 2 | $ 200 | BUY | < | > | BACK", Play.Run("tap 6.5 0"));
        Assert.Equal("CarShop: MONEY | 50 | TRUCK | ARMOUR 2 | SELECT | < | > | BACK", Play.Run("tap 5 -4"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedCar1"));
        Play.Run("wait 1");
        Assert.Equal("CarShop: MONEY | 50 | TRUCK | ARMOUR 2 | < | > | BACK", Play.Run("tap 5 -4"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentCar"));
        Assert.Equal("CarShop: MONEY | 50 | JEEP | ARMOUR 1 | SELECT | < | > | BACK", Play.Run("tap -6.5 0"));
    }

    [Fact]
    public void ProgressIsReadBackAfterARestart()
    {
        // The first process turns music and sound off, buys and selects the shotgun (500 to 400)
        // and the truck (400 to 200), then leaves with two Escapes.
        string folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllLines(Path.Combine(folder, "playerprefs.txt"), new[] { "Money=500", "Frags=150", "MaxMoney=40", "MaxFrags=150" });
        Play.RunExample(folder, "tap 5 -4", "tap 7 -4", "tap -5 0", "drag 2 0 -2 0", "tap 5 -4", "wait 1", "tap 5 -4", "key Escape",
            "tap 5 0", "tap 6.5 0", "tap 5 -4", "wait 1", "tap 5 -4", "key Escape", "key Escape");

        // After the split, each answer and each line of look is one element, so whole lines are
        // matched. They must show the saved switches, the bests and money 200; PISTOL and JEEP
        // offer SELECT because the shotgun and truck are the selected ones.
        string[] second = Play.RunExample(folder, "look", "tap -6.5 -3.5", "tap 0 -2", "tap -5 0", "key Escape",
            "tap 5 0", "wait 1", "tap 6.5 0", "key Escape", "tap 0 0").Split('\n');
        Assert.Contains("MusicOff at (5, -4, 0) scale 1", second);
        Assert.Contains("SoundOff at (7, -4, 0) scale 1", second);
        Assert.DoesNotContain("MusicOn at (5, -4, 0) scale 1", second);
        Assert.Contains("MainMenu: GUN SHOP | PLAY | CAR SHOP | BEST | EXIT | MORE | BEST RESULTS | 40 | 150 | BACK", second);
        Assert.Contains("GunShop: MONEY | 200 | PISTOL | DAMAGE 30 | RATE 3.3 PER SECOND | SELECT | BACK | 300", second);
        Assert.Contains("CarShop: MONEY | 200 | JEEP | ARMOUR 1 | SELECT | < | > | BACK", second);
        Assert.Contains("CarShop: MONEY | 200 | TRUCK | ARMOUR 2 | < | > | BACK", second);
        Assert.Contains("LevelMenu: SCORE | 150 | FirstLevel | SecondLevel | UP | DOWN | BACK", second);
    }
}
