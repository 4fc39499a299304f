/*
 * Holds global static state: named integer codes for touch states, game steps, mission steps and
 * mission types, plus shared settings, screen ratios, scores and the current mission. Some
 * properties add rules to their backing fields. STARS floors negative values at zero. totalXP
 * reads PlayerPrefs lazily and writes through to it. mustShowIntro always reports false while its
 * setter still saves the value. getMissionNumber looks missions up by Id in AllMissions.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Config {

    #region Constants

    /// <summary>
    /// Because this is a compile-time constant, any branch that tests it is fixed at build time.
    /// </summary>
    public const bool useIntro = false;

    public const int touchNone        = 0;
    public const int touchDown        = 1;
    public const int touchMove        = 2;
    public const int touchUpIn        = 3;
    public const int touchUpOut       = 4;
    public const int touchUp          = 5;

    /// <summary>
    /// Step values do not follow play order, so compare against the named constants, not ranges.
    /// </summary>
    public const int stepRotation = 0;
    public const int stepIntroCam = 7;
    public const int stepInGame = 1;
    public const int stepFin = 2;
    public const int stepFinFailed = 6;
    public const int stepPause = 3;
    public const int stepSlowMotion = 4;
    public const int stepInGameButNotReady = 5;
    public const int stepLoadingMission = 8;
    public const int stepWinMission = 9;
    public const int stepRefuel = 10;

    /// <summary>
    /// Mission phase codes, separate from the Step codes. The two sets overlap numerically
    /// (mstepInGame and stepFin are both 2), so a value only has meaning together with the field
    /// that holds it.
    /// </summary>
    public const int mstepNone         = 0;
    public const int mstepLoading      = 1;
    public const int mstepInGame       = 2;
    public const int mstepEnd          = 3;
    /// <summary>
    /// Mission type ids are sparse and must match OneMission.Type.
    /// </summary>
    public const int typeFreeFlight    = 0;
    public const int typeParking       = 2;
    public const int typeCheckpoint    = 5;
    public const int typeFollowMe      = 8;
    public const int typeBirds         = 19;
    public const int typeParcours      = 22;
    public const int typeRace          = 24;
    public const int typeNoEscape      = 25;
    public const int typeDemolition    = 26;
    public const int typePedestrian    = 27;
    public const int typeSurvive       = 28;
    public const int typeDodge         = 29;
    public const int typeDemolitionCount = 30;
    public const int typeRescue        = 31;
    public const int typeRadar         = 32;
    public const int typeCones         = 33;
    public const int typeCarryThings   = 34;
    public const int typeRadarBoxes    = 35;
    public const int typeFindPackages  = 36;

    public const int typeSBNone        = 0;
    public const int typeSBCanadair    = 1;

    /// <summary>
    /// These are static rather than const, so they can be changed at run time.
    /// </summary>
    public static int constLowFps1 = 30;
    public static int constLowFps2 = 20;

    #endregion

    #region Statics

    public static bool hasSirens;

    public static bool DEBUG;

    public static int _STARS;
    public static int CAR;
    public static Color COLORCAR;

    public static float DistanceKM;
    public static float MaxSpeed;

    public static bool NOADS;
    public static bool UNLOCKLASTLEVEL;

    public static bool PauseBecauseInterstitial;

    public static bool isInitialized;

    /// <summary>
    /// Starts dirty, so the first read of totalXP loads the value from PlayerPrefs.
    /// </summary>
    public static bool _totalXPCacheDirty = true;
    public static bool _mustShowIntro;
    public static int _totalXP;

    public static bool comeFromOpengl;

    public static int nbMissionMenu;
    public static int nbMissionJouer;
    public static int nbMissionFail;
    public static int nbMissionRefuel;
    public static int SelectPage;

    public static bool refreshObjectQuality;
    public static float refreshObjectQualityTime;
    public static float StoneDistance;
    public static float StoneBillboard;
    public static float ObjectDistance;

    /// <summary>
    /// Explicit values keep each piece's integer code fixed even if the members are reordered.
    /// </summary>
    public enum PieceEnum {
        WheelFront = 0,
        WheelRear = 1,
        AileLeft = 2,
        AileRight = 3,
        FuselageMain = 4,
        FuselageRear = 5,
    };

    public static Toast myToast;

    public static bool Tablette;
    public static bool MiniTablette;
    public static bool Mini;

    public static int _Quality;

    public static GUISkin guiskin;
    public static bool showGUI;

    public static float FictifWidth = 800;
    public static float FictifHeight = 480;

    /// <summary>
    /// Static initializers run in textual order, so FictifHeight is already 480 when this field
    /// copies it.
    /// </summary>
    public static float HeightRealRatio = FictifHeight;
    public static float WidthRealRatio = 1;

    public static int _winNbStar;
    public static float _currentScore;
    public static float currentScore2;
    public static float currentScore3;

    public static bool LOW_FPS;
    public static bool LOWMENU_FPS;
    public static bool VERY_LOW_FPS;
    public static bool forceLOWFPS;

    public static bool leftHand;
    public static int Pad = 1;

    public static int PadMode;

    /// <summary>
    /// One full turn in radians, used by CosSinFast as the wrap period.
    /// </summary>
    public static float TwoPi = Mathf.PI * 2;

    public static bool CloseWhenAwake = false;

    // Used to set culling in follow-cam mode
    public static int isCockpit;

    public static float WidthRatio = 1;
    public static float HeightRatio = 1;

    public static float screenDPI = 1;

    public static OneMission currentMISSION;

    public static int nbMission = 0;

    public static List<OneMission> AllMissions;

    public static string levelTime = string.Empty;

    public static float AudioTime;

    public static float SpeedAdjust = 3.1f;
    public static float slowMotionSpeed = 0.2f;

    /// <summary>
    /// Both fields start at stepRotation (0), which is also the default value of an int.
    /// </summary>
    public static int _Step = stepRotation;
    public static int LastStep = stepRotation;

    public static int MissionStep = mstepNone;

    public static string ID = "com.example.offroadtrucks";
    public static string BundleID = "com.example.offroadtrucks";

    public static int PubProvider;
    public static int PubHz = 2;

    public static int GARAGE_CAR_OVERRIDE = -1;

    public static bool StatOnce;

    public static bool muteAll;
    public static bool muteMusic;

    #endregion

    #region Properties

    public static int STARS {
        get {
            return _STARS;
        }
        set {
            _STARS = value;
            // Setting -3 stores 0 and logs a message; any non-negative value is stored as given.
            if(_STARS < 0) {
                Debug.Log("Stars < 0, Debug?");
                _STARS = 0;
            }
        }
    }

    /// <summary>
    /// True in every step except stepIntroCam.
    /// </summary>
    public static bool showStory {
        get {
            return Step != stepIntroCam;
        }
    }

    public static bool mustShowIntro {
        get {
            // Things are all in-game now, don't show
            _mustShowIntro = false;
            return _mustShowIntro;
        }
        set {
            // Stored as 1 or 0 and written to disk at once with Save.
            PlayerPrefs.SetInt("showIntro", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static int totalXP {
        get {
            // PlayerPrefs is read only while the flag is dirty. Nothing in this class sets the
            // flag back to true, so later reads come from the cached field.
            if (_totalXPCacheDirty) {
                _totalXP = PlayerPrefs.GetInt("totalxp", 0);
                _totalXPCacheDirty = false;
            }
            return _totalXP;
        }
        set {
            // Updates the cache and persists the value in one step, so the cache matches later
            // reads.
            _totalXP = value;
            PlayerPrefs.SetInt("totalxp", value);
            PlayerPrefs.Save();
        }
    }

    public static int Quality {
        get {
            return _Quality;
        }
        set {
            // Only logs and stores the value; the setter applies no quality setting itself.
            Debug.Log("Change to quality " + value);
            _Quality = value;
        }
    }

    public static int winNbStar {
        get {
            return _winNbStar;
        }
        set {
            _winNbStar = value;
        }
    }

    public static float currentScore {
        get {
            return _currentScore;
        }
        set {
            _currentScore = value;
        }
    }

    public static int Step {
        get {
            return _Step;
        }
        set {
            _Step = value;
        }
    }

    #endregion

    #region Methods
    /// <summary>
    /// Scans AllMissions in order and returns the first mission whose Id matches. An unknown Id
    /// falls back to the first mission, and an empty or null AllMissions throws.
    /// </summary>
    public static OneMission getMissionNumber(int inNumber) {
        foreach (OneMission oneMission in AllMissions) {
            if(oneMission.Id == inNumber) {
                return oneMission;
            }
        }

        return AllMissions[0];
    }

    #endregion
}
