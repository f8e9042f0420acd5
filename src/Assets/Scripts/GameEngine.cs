/*
 * Static store for player progress and settings, loaded lazily from PlayerPrefs. Every public
 * accessor calls Init first. Init reloads persisted money, frags, records, chosen weapon and car,
 * and audio flags whenever isEmpty is set, and resets health and the session counters at the same
 * time. Changes to money, frags, weapon, car and audio are written back to PlayerPrefs at once,
 * while session totals stay in memory and feed the record values. ChangeHealth relies on
 * MainScript having assigned Dialog and Blood and on MainScript's car instance and weapon
 * controller.
 */
using UnityEngine;

public class GameEngine
{
    /// <summary>
    /// While true, the next accessor call runs a full reload in Init; RestoreDefaults sets it
    /// again.
    /// </summary>
    private static bool isEmpty = true;

    private static int _Money;
    private static int _Frags;

    private static float _Health;

    public static float DefaultHealth;

    public static GameObject Dialog;
    public static GameObject Blood;

    /// <summary>
    /// Session totals are zeroed by each Init reload and are never persisted, unlike _Money and
    /// _Frags.
    /// </summary>
    public static int SessionFrags;
    public static int SessionMoney;

    public static int MaxFrags;
    public static int MaxMoney;

    private static int CurrentWeapon;
    private static int CurrentCar;

    public static string CurrentLevelName = "FirstLevel";

    private static bool GameOver;

    private static float LastHealth;
    private static GameObject BloodInstance;

    private static bool MusicEnabled;
    private static bool SoundEnabled;
    
    #region Money
    public static int GetMoney()
    {
        Init();
        return _Money;
    }

    public static int GetCurrentMoney()
    {
        Init();
        return SessionMoney;
    }

    public static int GetMaxMoney()
    {
        Init();
        return MaxMoney;
    }

    /// <summary>
    /// Writes the session total as the new record only when it beats the stored one, e.g. session
    /// 120 over record 100 stores 120.
    /// </summary>
    public static void SetMaxMoney()
    {
        Init();
        if (SessionMoney > MaxMoney)
        {
            MaxMoney = SessionMoney;
            PlayerPrefs.SetInt("MaxMoney", MaxMoney);
        }
    }

    /// <summary>
    /// The delta goes into both the lifetime and the session total; unlike frags, neither is
    /// clamped at zero.
    /// </summary>
    public static void ChangeMoney(int money)
    {
        Init();
        _Money += money;
        SessionMoney += money;
        PlayerPrefs.SetInt("Money", _Money);
    }
	#endregion Money
    #region Frags
    public static int GetAllFrags()
    {
        Init();
        return _Frags;
    }
    public static int GetCurrentFrags()
    {
        Init();
        return SessionFrags;
    }
    public static int GetMaxFrags()
    {
        Init();
        return MaxFrags;
    }

    public static void SetMaxFrags()
    {
        Init();
        if (SessionFrags > MaxFrags)
        {
            MaxFrags = SessionFrags;
            PlayerPrefs.SetInt("MaxFrags", MaxFrags);
        }
    }

    /// <summary>
    /// The cast truncates toward zero, so 2.9 adds 2 and -0.5 adds nothing; only the lifetime total
    /// is clamped at zero.
    /// </summary>
    public static void ChangeFrags(float delta)
    {
        Init();
        _Frags += (int)delta;
        if (_Frags < 0)
        {
            _Frags = 0;
        }
        SessionFrags += (int)delta;

        PlayerPrefs.SetInt("Frags", _Frags);
    }
    #endregion Frags

    #region Health

    public static float GetHealth()
    {
        Init();
        return _Health;
    }

    /// <summary>
    /// Healing is added as given, while damage (zero or negative) is scaled by the current car's
    /// CarJolt Persistance.
    /// </summary>
    public static void ChangeHealth(float health)
    {
        Init();
        if (health > 0)
        {
            _Health += health;
        }
        else
        {
            _Health += health * MainScript.CurrentMainCarInstance.GetComponent<CarJolt>().Persistance;
        }
        
        // Blood appears when health has dropped, measured from the health at the last blood
        // effect, by at least 3% of current health. For example, LastHealth 1 and health 0.95 give
        // 0.05/0.95 ≈ 0.053, so blood spawns and LastHealth becomes 0.95. The previous instance is
        // destroyed first, so only one exists.
        if((LastHealth > _Health)
            && (
                ((LastHealth - _Health) / _Health >= 0.03f)
            )
          )
        {
            if (BloodInstance != null)
            {
                GameObject.Destroy(BloodInstance);
            }

            BloodInstance = (GameObject)GameObject.Instantiate(Blood);
            LastHealth = _Health;
        }


        if (_Health <= 0)
        {
            _Health = 0;
            // GameOver is cleared only by an Init reload, so the dialog, weapon shutdown and
            // record saving happen once per session.
            if (!GameOver)
            {
                GameObject.Instantiate(Dialog);
                MainScript.WeaponController.EnableWeapon(false);
                GameOver = true;
                SetMaxMoney();
                SetMaxFrags();
            }
        }
        // The cap is applied last, so healing past full health (1 after Init) is clipped.
        if (_Health > DefaultHealth)
        {
            _Health = DefaultHealth;
        }
    }

    #endregion Health

    public static void SetCurrentWeapon(int index)
    {
        Init();
        CurrentWeapon = index;

        PlayerPrefs.SetInt("CurrentWeapon", index);
    }

    public static int GetCurrentWeapon()
    {
        Init();
        return CurrentWeapon;
    }

    public static void SetCurrentCar(int index)
    {
        Init();
        CurrentCar = index;

        PlayerPrefs.SetInt("CurrentCar", index);
    }

    public static int GetCurrentCar()
    {
        Init();
        return CurrentCar;
    }

    /// <summary>
    /// Forces Init to reread persisted values and reset health, GameOver and the session counters.
    /// </summary>
    public static void RestoreDefaults()
    {
        isEmpty = true;
        Init();
    }

    public static void SetMusicEnabled(bool enabled)
    {
        Init();
        if (enabled)
        {
            PlayerPrefs.SetInt("MusicEnabled", 1);
            MusicEnabled = true;
        }
        else
        {
            PlayerPrefs.SetInt("MusicEnabled", 0);
            MusicEnabled = false;
        }
    }

    public static bool GetMusicEnabled()
    {
        Init();
        return MusicEnabled;
    }

    public static void SetSoundEnabled(bool enabled)
    {
        Init();
        if (enabled)
        {
            PlayerPrefs.SetInt("SoundEnabled", 1);
            SoundEnabled = true;
        }
        else
        {
            PlayerPrefs.SetInt("SoundEnabled", 0);
            SoundEnabled = false;
        }
    }

    public static bool GetSoundEnabled()
    {
        Init();
        return SoundEnabled;
    }

    private static void Init()
    {
        if (isEmpty)
        {

            // On a first launch GetInt returns 0 for the missing key. FirstStart is written before
            // the two setters because each setter calls Init again while isEmpty is still true.
            // That nested call must skip this branch, otherwise it would recurse without end. The
            // nested call does a full load, and the outer call then repeats it.
            if (PlayerPrefs.GetInt("FirstStart") == 0)
            {
                PlayerPrefs.SetInt("FirstStart", 1);
                GameEngine.SetMusicEnabled(true);
                GameEngine.SetSoundEnabled(true);
            }

            // Health is normalised to 1, which MainScript multiplies into the health bar's width.
            _Health = 1;
            DefaultHealth = 1;

            LastHealth = 1;

            _Money = PlayerPrefs.GetInt("Money");
            _Frags = PlayerPrefs.GetInt("Frags");

            MaxMoney = PlayerPrefs.GetInt("MaxMoney");
            MaxFrags = PlayerPrefs.GetInt("MaxFrags");


            CurrentWeapon = PlayerPrefs.GetInt("CurrentWeapon");
            CurrentCar = PlayerPrefs.GetInt("CurrentCar");
            isEmpty = false;
            GameOver = false;
            SessionMoney = 0;
            SessionFrags = 0;

            // These lines only ever set the flags to true. A stored 0 leaves the value already
            // held in memory.
            if (PlayerPrefs.GetInt("MusicEnabled") > 0)
            {
                MusicEnabled = true;
            }
            if (PlayerPrefs.GetInt("SoundEnabled") > 0)
            {
                SoundEnabled = true;
            }
        }
    }



}
