/*
 * Holds the one persistent game object that the rest of the program reaches through the static
 * control field. Awake keeps the first instance across scene loads and destroys any later copy.
 * Each frame, Update watches the save data and re-applies the saved match length and the language
 * whenever LongTermMemory swaps in a new DataToSave or the language number changes somewhere else,
 * so the string holders always follow the save. Other scripts call into it to do many jobs: write
 * the score, ammo and fuel HUD labels, read progress counts, step the language, anti-aliasing and
 * match length, pause or leave a match, send pooled objects back, and play sounds from a growing
 * set of audio sources it owns. Steam is reached only through the achievement, leaderboard-name
 * and avatar methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using TMPro;
using Rewired.Integration.UnityUI;
using Steamworks;

namespace TelraVan
{
    /// <summary>
    /// The game's central object: scene objects, pools, HUD, settings, the save data and the match
    /// state that every other script reaches through TheBrain.control. A single instance is kept
    /// across scene loads; any later copy destroys itself in Awake.
    /// </summary>
    public class TheBrain : MonoBehaviour
    {
        /// <summary>
        /// The first Awake sets this. It stays null until that Awake has run, and Unity gives no
        /// fixed Awake order between objects.
        /// </summary>
        [HideInInspector] public static TheBrain control;

        #region Enums

        /// <summary>
        /// The first three are the modes the menus offer, in the order LastPlayedMode stores them
        /// (0, 1, 2).
        /// </summary>
        public enum GameMode { ProtectMother, Survival, ToTheDeath }
        public enum ProgressOptionsScreenType { MainProgress, Achievements, Challenges, Enemies, General, Audio, Video, Controls }
        public enum CollectableType { Ammo, AmmoLarge, Fuel, FuelLarge, Coin, Shield, RapidFire, Magnet, BigBomb, AroundProtect, Homers, Laser, ThroughShot, BombShot, MultiWayShot, MineTrail, TwoWayShot, ReboundShot }
        public enum JoypadVibrationMotor { both, left, right }
        public enum MenuScreen { StartMenu, ChooseShips, Progress, Options }
        public enum FacingDirection { FaceUp, FaceDown, FaceLeft, FaceRight, FaceRandom }
        /// <summary>
        /// Same order as the saved LanguageType, 0 English up to 9 Japanese.
        /// </summary>
        public enum LanguageTypeEnglish { English, Spanish, French, German, Italian, Portuguese, Mandarin, Korean, Russian, Japanese }
        public enum JoypadTypeToReset { both, DS4, XboxOne }
        /// <summary>
        /// none is the player's plain turret; basic is an enemy's single shot.
        /// </summary>
        public enum ShootType { none, basic, laser, homers, ThroughShot, BombShot, multiShot, mineTrail, twoWayShot, reboundShot }
        /// <summary>
        /// With none, SetParticlePool returns null.
        /// </summary>
        public enum ParticlePoolType { none, Enemy1Explode, PlayerExplode, Player2Explode }
        public enum DevStage { Early_Dev, Pre_Alpha, Alpha, Beta, Released }
        public enum PlayerType { none, player1, player2, bothPlayers }
        public enum MoveType { none, StraightLine, FollowPlayerAtDistance, FollowPalyer, PlayerMagnet }
        /// <summary>
        /// With none, GetAudioClip returns null, and PlayClipAt then plays nothing.
        /// </summary>
        public enum AudioClipType { none, eExplode1, pExplode }
        public enum VibrationLevel { none, low, mid, high }
        /// <summary>
        /// One value per enemy projectile pool, see GetAmmoPool.
        /// </summary>
        public enum AmmoType { EnemyProj2, EnemyBombProj, BossProjectile }

        #endregion

        /// <summary>
        /// These are set in the Inspector. IsSteamVersion gates UnlockSteamAchievement, and
        /// FirstLevelSceneNumber is the build index that SceneNumberFromGameMode counts up from.
        /// </summary>
        [Header("Build")]
        public string VersionNumberUniversal = "";
        public string CurrentBuildDetails = "";
        public string BuildDate = "";
        public DevStage CurrentDevStageEnum;
        /// <summary>
        /// When this is false, UnlockSteamAchievement does nothing. FetchAvatar and FetchAvatarCo
        /// do not check it.
        /// </summary>
        public bool IsSteamVersion;
        public bool CheatsOn;
        public bool ResetGameProgressDebug;
        /// <summary>
        /// Build index of the ProtectMother level. Survival and ToTheDeath follow at one and two
        /// higher, so with the default 2 they load scenes 3 and 4.
        /// </summary>
        public int FirstLevelSceneNumber = 2;

        /// <summary>
        /// Update compares _dataToSave by reference against the last object it applied. Only
        /// replacing the whole object, not editing its fields, makes Update take in LastMatchLength
        /// again.
        /// </summary>
        [Space(5), Header("Save Data And Settings")]
        public DataToSave _dataToSave = new DataToSave();
        /// <summary>
        /// AALevel here is the value that CycleAA and CycleAADown read and step.
        /// </summary>
        public GameSettings _gameSettings = new GameSettings();
        public KeyMapData _keyMapDataToSave = new KeyMapData();

        /// <summary>
        /// CurrentGameManager belongs to the running match. AddScore uses it without a null check,
        /// so it must be set before any score is given.
        /// </summary>
        [Space(5), Header("Game State")]
        public GameManagerScript CurrentGameManager;
        public GameMode CurrentGameMode;
        public float CurrentGameSpeed = 1f;
        /// <summary>
        /// Match length in minutes, from MinMatchLength to MaxMatchLength. Update overwrites it
        /// from _dataToSave.LastMatchLength each time a new save object is applied.
        /// </summary>
        public int CurrentMatchLength = 3;
        public bool isInStartMenu;
        /// <summary>
        /// In this class only PauseAndUnpauseGame sets or clears this. QuitToMainMenu and TryAgain
        /// leave it as it is.
        /// </summary>
        public bool IsPaused;
        /// <summary>
        /// While this is true, PauseAndUnpauseGame will not pause.
        /// </summary>
        public bool IsInGameOver;
        public bool LockMovement;
        public bool isQuitting;
        public bool ReadyToContinue;
        public bool SetCoopOn;
        public bool JustPressedButton;
        public bool HasSaidFirstWords;
        public bool BasicMenuHasEnabled;
        public bool BasicMenuHasLoadedOnce;
        /// <summary>
        /// Records whether the tick-tock object was active at the moment of pausing, so unpausing
        /// turns it back on only if it was running. CloseMatchScreens clears it.
        /// </summary>
        public bool TickTockTimerOnInPause;
        public bool CursorsSetToP2;
        public bool P2SpawningMessage;
        public string GameOverScore = "";
        public int CurrentP1Wins;
        public int CurrentP2Wins;

        [Space(5), Header("Players")]
        public int P1Ship;
        public int P2Ship;
        public ShipSelector P1ShipSelector;
        public ShipSelector P2ShipSelector;
        /// <summary>
        /// SetFuelBar uses this colour while the bar is at a quarter or more.
        /// </summary>
        public Color PlayerOneColour = Color.white;
        public Color PlayerTwoColour = Color.white;
        public int CurrentP1Ammo;
        public int CurrentP2Ammo;
        /// <summary>
        /// SetFuelBar divides the current fuel by the ship's MaxFuel to get the bar's fill.
        /// </summary>
        public float CurrentP1Fuel;
        public float CurrentP2Fuel;
        public Transform PlayerOneStartTrans;
        public Transform PlayerTwoStartTrans;
        public List<string> AIPilotNameList = new List<string>();

        [Space(5), Header("Ship Select")]
        public List<int> ShipCostsList = new List<int>();
        public List<Sprite> P1ShipList = new List<Sprite>();
        public List<Sprite> P2ShipList = new List<Sprite>();
        public List<float> ShipImageScaleList = new List<float>();
        public float MaxSpeed = 1f;
        public float MaxAccel = 1f;
        public float MaxBoost = 1f;
        public float MaxBrake = 1f;
        public float MaxHandling = 1f;
        public float MaxFireRate = 1f;
        public float MaxMagnet = 1f;
        public float MaxWeaponTime = 1f;

        [Space(5), Header("Progress")]
        public List<AchievementGeneral> AchievementInfoList = new List<AchievementGeneral>();
        public List<int> ChallengeRewardsList = new List<int>();
        public List<int> ScoreToNextPoolSurvival = new List<int>();

        /// <summary>
        /// FetchAvatar fills Username and AvatarSprite. FullLeaderboardName compares against the
        /// LB...Name strings exactly.
        /// </summary>
        [Space(5), Header("Steam")]
        public string Username = "";
        public string SteamPlayerName = "";
        public Sprite AvatarSprite;
        public string SteamAppPageURL = "";
        public string LBPM1PName = "";
        public string LBPM2PName = "";
        public string LBSur1PName = "";
        public string LBSur2PName = "";
        public string LBTTDName = "";
        public SteamPanelScript SteamPanelOnMenuScript;
        public Transform SteamPanelOnScreenTrans;
        public Transform SteamPanelOffScreenTrans;
        public GameObject SteamLBScreenGO;
        public GameObject SteamLeaderboardsGOPanel;
        public GameObject SteamLeaderboardsLoadingScreen;

        [Space(5), Header("Languages And Fonts")]
        public LanguageTypeEnglish CurrentLanguageEnglish;
        /// <summary>
        /// Replaced by the chosen language's holder from LanguageStringsAllHolder. AddScore and
        /// FullLeaderboardName take their labels from it.
        /// </summary>
        public LanguageStringHolder CurrentLanguageStringHolder = new LanguageStringHolder();
        public SubtitleStringHolder CurrentSubtitleStringHolder = new SubtitleStringHolder();
        [Tooltip("The strings of every language; CycleLanguage and LanguageType pick from these")]
        public LanguageStringAllHolder LanguageStringsAllHolder = new LanguageStringAllHolder();
        [Tooltip("The subtitles of every language; CycleLanguage and LanguageType pick from these")]
        public SubtitleStringAllHolder SubtitleStringsAllHolder = new SubtitleStringAllHolder();
        public TMP_FontAsset RomanAlphabetGlowFont;
        public TMP_FontAsset ChineseFont;
        public TMP_FontAsset ChineseOLFont;
        public TMP_FontAsset JapaneseFont;
        public TMP_FontAsset JapaneseOLFont;
        public TMP_FontAsset KoreanFont;
        public TMP_FontAsset KoreanOLFont;
        public TMP_FontAsset RussianFont;
        public TMP_FontAsset RussianOLFont;
        public Font RomanAlphaFontTx;
        public Font RomanAlphaOLFontTx;
        public Font ChineseFontTx;
        public Font ChineseOLFontTx;
        public Font JapaneseFontTx;
        public Font JapaneseOLFontTx;
        public Font KoreanFontTx;
        public Font KoreanOLFontTx;
        public Font RussianFontTx;
        public Font RussianOLFontTx;

        [Space(5), Header("Audio")]
        public AudioMixer MasterMixer;
        public AudioMixer MusicMixer;
        public AudioMixer SFXMixer;
        /// <summary>
        /// PauseAndUnpauseGame moves the mixers back to this snapshot when the game unpauses.
        /// </summary>
        public AudioMixerSnapshot UnpausedSnapshot;
        public SFXHolder SoundFXHolder = new SFXHolder();
        public VoicesAllHolder VoicesFXHolder = new VoicesAllHolder();
        public VoiceFXHolder P1VoiceFXHolder = new VoiceFXHolder();
        public VoiceFXHolder P2VoiceFXHolder = new VoiceFXHolder();
        public AudioClip ButtonSelectedAudioClip;
        public AudioClip ButtonPressedAudioClip;
        public AudioClip ButtonCancelAudioClip;
        public AudioClip ButtonBuyAudioClip;
        public AudioClip BeepTimerAC;
        public float VHighVol = 1f;
        public float HighVol = 0.8f;
        public float MidVol = 0.6f;
        public float LowVol = 0.4f;
        public float VLowVol = 0.2f;
        public float VVLowVol = 0.1f;
        public float TelraVanVoiceVol = 1f;
        /// <summary>
        /// The last-minute tick-tock object. PauseAndUnpauseGame switches it off on pause and back
        /// on after, and CloseMatchScreens always switches it off.
        /// </summary>
        public GameObject TickTockASGO;

        [Space(5), Header("Cursors")]
        public Texture2D ArrowCursor;
        public Texture2D HandCursor;
        public Texture2D TargetCursor;
        public Texture2D ArrowCursorPC;
        public Texture2D HandCursorPC;
        public Texture2D TargetCursorPC;
        public Texture2D ArrowCursorPCP2;
        public Texture2D HandCursorPCP2;
        public Texture2D TargetCursorPCP2;

        [Space(5), Header("Input And Menus")]
        public RewiredStandaloneInputModule _rewiredStandAloneInputModule;
        public float MenuButtonTimeGap = 0.2f;
        public Camera PersistentMainUICamera;
        /// <summary>
        /// After a language change made through this class, this is shown only while LanguageType
        /// is 0.
        /// </summary>
        public GameObject HintsPanelGO;

        [Space(5), Header("Subtitles And Messages")]
        public bool SubsOn;
        public float SubTitleStayTime = 3f;
        public float CurrentSubsTimer;
        public float CurrentSubsTimerP2;
        public List<string> SubsList = new List<string>();
        public List<string> SubsP2List = new List<string>();
        public GameObject SubsCentreGO;
        public GameObject SubsLeftGO;
        public GameObject SubsRightGO;
        public TextMeshProUGUI SubsCentreTMP;
        public TextMeshProUGUI SubsLeftTMP;
        public TextMeshProUGUI SubsRightTMP;
        public bool MessageBoxActive;
        public List<MessageHolder> MessageHolderList = new List<MessageHolder>();
        public Animator MessageBoxAnimator;
        public TextMeshProUGUI MessageTMP;
        public TextMeshProUGUI MessageAchTMP;
        public Image MessageAchImage;

        [Space(5), Header("Loading Screen")]
        public GameObject LoadingScreenUIGO;
        public Animator LoadingAnimator;
        public GameObject LoadingInfoPanel;
        public GameObject RKGOSteering;
        public GameObject RKGOBoost;
        public GameObject RKGOBrake;
        public GameObject RKGOShoot;
        public GameObject RKGOBomb;
        public GameObject RKGOPunish;
        public GameObject RKGORewards;
        public TextMeshProUGUI Left1PTMP;
        public TextMeshProUGUI Left2PTMP;
        public TextMeshProUGUI Right1PTMP;
        public TextMeshProUGUI Right2PTMP;
        public TextMeshProUGUI Boost1PTMP;
        public TextMeshProUGUI Boost2PTMP;
        public TextMeshProUGUI Brake1PTMP;
        public TextMeshProUGUI Brake2PTMP;
        public TextMeshProUGUI Shoot1PTMP;
        public TextMeshProUGUI Shoot2PTMP;
        public TextMeshProUGUI Bomb1PTMP;
        public TextMeshProUGUI Bomb2PTMP;
        public TextMeshProUGUI Punish1PTMP;
        public TextMeshProUGUI Punish2PTMP;
        public TextMeshProUGUI Rewards1PTMP;
        public TextMeshProUGUI Rewards2PTMP;
        public TextMeshProUGUI Rewards3PTMP;

        [Space(5), Header("Pause Menu")]
        public GameObject PauseMenuUIScreen;
        public Button PauseResumeButton;
        public Button PauseQuitTMButton;
        public Slider PauseMasterVolSlider;
        public Slider PauseMusicVolSlider;
        public Slider PauseSFXVolSlider;
        public Slider PauseVoiceVolSlider;
        public GameObject PauseQuiYesNoPanel;
        public Button PauseQuitYesButton;
        public Button PauseQuitNoButton;

        [Space(5), Header("Game Over")]
        public GameObject GameOverUIScreen;
        public Button GameOverTryAgainButton;
        public Button GameOverQuitTmButton;
        public Button GameOverTwitterButton;
        public TextMeshProUGUI ScoreNumberTMP;
        public TextMeshProUGUI TimeNumberTMP;
        public TextMeshProUGUI NewHighScoreTMP;
        public TextMeshProUGUI LeaderboardTypeTMP;

        [Space(5), Header("HUD")]
        public GameObject HUDOverlay;
        public GameObject SideLinesGO;
        public GameObject MiddleLineGO;
        public TextMeshProUGUI CentralScoreTMP;
        public TextMeshProUGUI P1ScoreTMP;
        public TextMeshProUGUI P2ScoreTMP;
        public TextMeshProUGUI ClockTMP;
        public Transform TimeTopPos;
        public Transform TimeBottomPos;
        public TextMeshProUGUI P1ComboTMP;
        public TextMeshProUGUI P2ComboTMP;
        public Transform P1ComboTopPos;
        public Transform P2ComboTopPos;
        public Transform P1ComboBottomPos;
        public Transform P2ComboBottomPos;
        public Image P1ComboTimerImage;
        public Image P2ComboTimerImage;
        public TextMeshProUGUI P1EscapedTMP;
        public TextMeshProUGUI P2EscapedTMP;
        public Transform EscapedProtectMotherPos;
        public Transform Escaped2PPos;
        public TextMeshProUGUI P1RelaunchTMP;
        public TextMeshProUGUI P2RelaunchTMP;
        public TextMeshProUGUI P1WinsTMP;
        public TextMeshProUGUI P2WinsTMP;
        public TextMeshProUGUI P1WinnerLoserTMP;
        public TextMeshProUGUI P2WinnerLoserTMP;
        public TextMeshProUGUI P1AmmoTMP;
        public TextMeshProUGUI P2AmmoTMP;
        public TextMeshProUGUI P1MaxAmmoTMP;
        public TextMeshProUGUI P2MaxAmmoTMP;
        public GameObject P2HudHolder;
        public Image P1BombImage1;
        public Image P1BombImage2;
        public Image P1BombImage3;
        public Image P2BombImage1;
        public Image P2BombImage2;
        public Image P2BombImage3;
        public Image P1ShieldImage;
        public Image P2ShieldImage;
        public Image P1ProtectorImage;
        public Image P2ProtectorImage;
        public Image P1BBFillImage;
        public Image P2BBFillImage;
        public Image BBButtonImageP1;
        public Image BBButtonImageP2;
        public GameObject P1PUBarGO;
        public GameObject P2PUBarGO;
        public Image P1PUFillImage;
        public Image P2PUFillImage;
        public GameObject P1RapidFireGO;
        public GameObject P2RapidFireGO;
        public GameObject P1FuelHolderGO;
        public GameObject P2FuelHolderGO;
        public Transform P1AllButFuel;
        public Transform P2AllButFuel;
        public Transform P1FuelPosTrans;
        public Transform P2FuelPosTrans;
        public Transform P1NoFuelPosTrans;
        public Transform P2NoFuelPosTrans;
        public GameObject P1PunishMeterGO;
        public GameObject P2PunishMeterGO;
        public Image P1PunishMeterFillImage;
        public Image P2PunishMeterFillImage;
        public List<GameObject> P1PunishButtonList = new List<GameObject>();
        public List<GameObject> P2PunishButtonList = new List<GameObject>();
        public GameObject P1DarknessGO;
        public GameObject P2DarknessGO;

        [Space(5), Header("Motherships")]
        public GameObject CentralMothershipCraftGO;
        public GameObject P1MothershipCraftGO;
        public GameObject P2MothershipCraftGO;
        public MothershipScript CentralMothership;
        public MothershipScript P1Mothership;
        public MothershipScript P2Mothership;
        public GameObject CentralMotherGO;
        public GameObject P1MotherGO;
        public GameObject P2MotherGO;
        public Image CentralMotherFill;
        public Image P1MotherFill;
        public Image P2MotherFill;
        public TextMeshProUGUI CentralMothershipDestroyedTMP;
        public TextMeshProUGUI P1MothershipDestroyedTMP;
        public TextMeshProUGUI P2MothershipDestroyedTMP;
        public Transform MotherDropsBomb;
        public Transform MotherDropsShield;
        public Transform MotherDropsRandom;
        [Tooltip("TopHolder children below this index are P1's spawn points in ToTheDeath")]
        public int TopEndP1MotherCount;
        [Tooltip("TopHolder children from this index on are P2's spawn points in ToTheDeath")]
        public int BottomEndP2MotherCount;

        [Space(5), Header("Spawn Points")]
        public Transform TopHolder;
        public Transform BottomHolder;
        public Transform LeftHolder;
        public Transform RightHolder;
        public Transform TopArrowAlignerTrans;
        public Transform BottomArrowAlignerTrans;
        public Transform LeftArrowAlignerTrans;
        public Transform RightArrowAlignerTrans;

        /// <summary>
        /// The children of each holder are pools, and the children of each pool are the pooled
        /// objects. ClearAllEnemies depends on exactly this two-level layout.
        /// </summary>
        [Space(5), Header("Enemy Pools")]
        public Transform EnemyPoolsParentHolder;
        public Transform EnemyPool1;
        public Transform EnemyPool2;
        public Transform EnemyPool3;
        public Transform EnemyPool4;
        public Transform EnemyPool5;
        public Transform EnemyPool6;
        public Transform EnemyPool7;
        public Transform EnemyPool8;
        public Transform EnemyPool9;
        public Transform EnemyPool10;
        /// <summary>
        /// ClearAllEnemies also clears the asteroid and mother-punishment holders two levels deep.
        /// A pooled object must therefore sit directly under a pool that sits directly under the
        /// holder.
        /// </summary>
        public Transform AstroidPoolsParentHolder;
        public Transform SmallAstroidPool;
        public Transform MotherPunishmentPoolHolder;
        public Transform MotherPunishmentPool1;
        public Transform MotherPunishmentPool2;
        public Transform MotherPunishmentPool3;

        [Space(5), Header("Boss")]
        public Transform BossPool;
        public Transform Boss1Trans;
        public Boss1Script FirstBoss1Script;
        public Transform BossSmashedOuterTrans;
        public Transform BossTopLeftPos;
        public Transform BossTopRightPos;
        public Transform BossBottomLeftPos;
        public Transform BossBottomRightPos;

        [Space(5), Header("Projectile Pools")]
        public Transform ProjPoolsParentHolder;
        public Transform PlayerProjPool;
        public Transform Player2ProjPool;
        public Transform P1HomersPool;
        public Transform P2HomersPool;
        public Transform P1ThroughShotPool;
        public Transform P2ThroughShotPool;
        public Transform P1BombshotPool;
        public Transform P2BombshotPool;
        public Transform P1MultiShotPool;
        public Transform P2MultiShotPool;
        public Transform P1MinePool;
        public Transform P2MinePool;
        public Transform Player1ReboundProjPool;
        public Transform Player2ReboundProjPool;
        public Transform P1BigBombPool;
        public Transform P2BigBombPool;
        public Transform P1BombEnderPool;
        public Transform P2BombEnderPool;
        /// <summary>
        /// GetAmmoPool hands out these three. EnemyProjPool2 is also what it returns for any
        /// AmmoType it does not name.
        /// </summary>
        public Transform EnemyProjPool2;
        public Transform EnemyBombProjPool;
        public Transform BossProjectilePool;

        [Space(5), Header("Drop Pools")]
        public Transform DropPoolsParentHolder;
        public Transform AmmoPoolSmall;
        public Transform FuelPoolSmall;
        [Tooltip("Index for index the collectables of AmmoPoolSmall's children")]
        public List<CollectableScript> AmmoSmallList = new List<CollectableScript>();
        [Tooltip("Index for index the collectables of FuelPoolSmall's children")]
        public List<CollectableScript> FuelSmallList = new List<CollectableScript>();
        public Transform AmmoLargeDropsPool;
        public Transform CoinDropsPool;
        public Transform Level1DropsPool;
        public Transform Level2DropsPool;
        public Transform Level3DropsPool;

        [Space(5), Header("Particle Pools And Materials")]
        public Transform EExplode1Pool;
        public Transform EExplode2Pool;
        public Transform P1SmallExplodePool;
        public Transform P2SmallExplodePool;
        public Transform CollExplodePool;
        public Transform CollP2ExplodePool;
        public Material FlashRedMat;
        public Material FlashWhiteMat;
        public Material SpritesDiffuseMat;

        // The ten languages of LanguageTypeEnglish; LanguageType runs 0 to NumberOfLanguages - 1.
        private const int NumberOfLanguages = 10;
        // Build index of the start menu (BasicMenuScript), the scene after the splash.
        public const int StartMenuSceneNumber = 1;
        /// <summary>
        /// The shortest match, in minutes, that MatchLengthDown allows.
        /// </summary>
        private const int MinMatchLength = 1;
        // 100 and more show as "--" in the menus: a match with no time limit.
        public const int MaxMatchLength = 100;

        /// <summary>
        /// -1 matches no LanguageType from 0 to 9, so the first Update always applies the language
        /// holders.
        /// </summary>
        private int appliedLanguageType = -1;
        /// <summary>
        /// This starts null, so on the first Update it differs from _dataToSave, and the save's
        /// LastMatchLength is taken in once.
        /// </summary>
        private DataToSave appliedDataToSave;
        /// <summary>
        /// FreeAudioSource adds to this list as needed, and nothing in this class removes entries.
        /// Every source is a child of this object, so the sources last as long as it does.
        /// </summary>
        private List<AudioSource> reusableAudioSourceList = new List<AudioSource>();

        void Awake()
        {
            // The first instance to wake keeps itself across scene loads and becomes control. A
            // copy that arrives with a later scene load destroys its whole game object, so any
            // other components on that object go with it.
            if (control == null)
            {
                // Unity applies DontDestroyOnLoad only to root objects, so this object must sit at
                // the root of its scene.
                DontDestroyOnLoad(gameObject);
                control = this;
            }
            else if (control != this)
            {
                Destroy(gameObject);
            }
        }

        void Update()
        {
            // LongTermMemory puts a new DataToSave in place whenever it loads a save, so the match
            // length kept in that save is taken up once per loaded save.
            if (_dataToSave != appliedDataToSave)
            {
                appliedDataToSave = _dataToSave;
                // Example: a save with LastMatchLength 5 is loaded as a new object, so the
                // references differ and CurrentMatchLength becomes 5 on the next frame.
                // MatchLengthUp later edits that same object, so nothing is read back after that.
                CurrentMatchLength = _dataToSave.LastMatchLength;
            }

            // The language is also chosen outside TheBrain (the flag buttons, a loaded save), so
            // the string holders follow LanguageType from here.
            if (_dataToSave.LanguageType != appliedLanguageType)
            {
                // SetLanguageHolders records the number it applied, so this runs once per change
                // and not every frame.
                SetLanguageHolders();
            }
        }

        #region Score And HUD

        /// <summary>
        /// isCoop true is player 2. Only ToTheDeath keeps a score per player; the other modes share
        /// one score, which the central label shows and the co-op records take.
        /// </summary>
        public void AddScore(bool isCoop, int scoreToGive)
        {
            // Example: in ToTheDeath, AddScore(true, 50) adds 50 to CurrentScoreP2. In Survival
            // the same call adds 50 to CurrentScore.
            if (isCoop && CurrentGameMode == GameMode.ToTheDeath)
            {
                CurrentGameManager.CurrentScoreP2 += scoreToGive;
            }
            else
            {
                CurrentGameManager.CurrentScore += scoreToGive;
            }

            // All three labels are rewritten on every call, whichever score changed, each with the
            // current language's Score word. The central and P1 labels always show CurrentScore,
            // and the P2 label shows CurrentScoreP2.
            CentralScoreTMP.text = CurrentLanguageStringHolder.Score + ": " + CurrentGameManager.CurrentScore;
            P1ScoreTMP.text = "P1 " + CurrentLanguageStringHolder.Score + ": " + CurrentGameManager.CurrentScore;
            P2ScoreTMP.text = "P2 " + CurrentLanguageStringHolder.Score + ": " + CurrentGameManager.CurrentScoreP2;
        }

        /// <summary>
        /// GameManagerScript calls this on enable before it registers itself, when the current
        /// game manager is still the last match's (gone) or none.
        /// </summary>
        public void ResetScore()
        {
            // With no manager there is nothing to zero, so the call does nothing.
            if (CurrentGameManager != null)
            {
                CurrentGameManager.CurrentScore = 0;
                CurrentGameManager.CurrentScoreP2 = 0;
            }
        }

        /// <summary>
        /// Player 2's count shows only in co-op, as GameManagerScript shows it each frame.
        /// </summary>
        public void UpdateAmmoHUD()
        {
            P1AmmoTMP.text = CurrentP1Ammo.ToString();
            // The co-op flag comes from ControlTypeDetectScript, not from a parameter. In single
            // player the P2 label is blanked, so no count from an earlier co-op match stays on
            // screen.
            if (ControlTypeDetectScript.controlDetectStatic.isCoop)
            {
                P2AmmoTMP.text = CurrentP2Ammo.ToString();
            }
            else
            {
                P2AmmoTMP.text = "";
            }
        }

        /// <summary>
        /// In Survival the combo timer bar shows the fuel. isCoop is the co-op flag: player 1's
        /// bar is always set, player 2's too in co-op.
        /// </summary>
        public void UpdateFuelHUD(bool isCoop)
        {
            // Player 1's ship entry is read first. If P1Ship is past the end of the list, this
            // throws before either bar is set.
            SetFuelBar(P1ComboTimerImage, CurrentP1Fuel, P1ShipSelector.PlayerShipList[P1Ship].MaxFuel, PlayerOneColour);
            if (isCoop)
            {
                SetFuelBar(P2ComboTimerImage, CurrentP2Fuel, P2ShipSelector.PlayerShipList[P2Ship].MaxFuel, PlayerTwoColour);
            }
        }

        // Below a quarter the bar turns red, as the combo bar does.
        void SetFuelBar(Image fuelBar, float fuel, float maxFuel, Color playerColour)
        {
            // Unity's Image clamps fillAmount to 0 to 1, so fuel above the maximum shows a full
            // bar. Example: 20 fuel of a MaxFuel of 100 gives 0.2, which is below 0.25, so the bar
            // turns red. 30 of 100 gives 0.3 and the player's colour.
            fuelBar.fillAmount = fuel / maxFuel;
            if (fuelBar.fillAmount < 0.25f)
            {
                fuelBar.color = Color.red;
            }
            else
            {
                fuelBar.color = playerColour;
            }
        }

        #endregion

        #region Progress

        /// <summary>
        /// Ship 0 is free from the start, so only ships 1 and up count.
        /// </summary>
        public int ShipsUnlocked()
        {
            int count = 0;
            // Starting at index 1 skips ship 0. Example: true, true, false, true counts 2. A list
            // with only ship 0 counts 0.
            for (int i = 1; i < _dataToSave.ShipUnlockedList.Count; i++)
            {
                if (_dataToSave.ShipUnlockedList[i])
                {
                    count++;
                }
            }
            return count;
        }

        public int ChallengesComplete()
        {
            // An empty list counts 0.
            return CountTrue(_dataToSave.ChallengeCompletedList);
        }

        public int AchievementsCompleted()
        {
            return CountTrue(_dataToSave.AchievementCompletedList);
        }

        public int EnemiesSeen()
        {
            return CountTrue(_dataToSave.EnemiesSeenList);
        }

        /// <summary>
        /// Whole percent of ships bought, challenges, achievements and enemies seen together,
        /// rounded down.
        /// </summary>
        public int PercentageComplete()
        {
            int done = ShipsUnlocked() + ChallengesComplete() + AchievementsCompleted() + EnemiesSeen();
            // One is taken off the ship count for the free ship, to match ShipsUnlocked, which
            // also leaves ship 0 out.
            int total = (_dataToSave.ShipUnlockedList.Count - 1) + _dataToSave.ChallengeCompletedList.Count
                + _dataToSave.AchievementCompletedList.Count + _dataToSave.EnemiesSeenList.Count;
            // This is integer maths, so the result rounds down. Example: 7 done of 40 gives 700 /
            // 40 = 17. Multiplying before dividing matters, because 7 / 40 alone would already be
            // 0.
            return done * 100 / total;
        }

        public string PercetageCompleteString()
        {
            // A bare number with no percent sign, for example "17".
            return PercentageComplete().ToString();
        }

        /// <summary>
        /// The first challenge not yet completed, or -1 once all are.
        /// </summary>
        public int CurrentChallengeNumber()
        {
            // The first false entry is returned even when later entries are true. Example: true,
            // false, true gives 1. An empty list gives -1, the same as all complete.
            for (int i = 0; i < _dataToSave.ChallengeCompletedList.Count; i++)
            {
                if (!_dataToSave.ChallengeCompletedList[i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Back to the first-run unlocks, challenges, achievements and enemies seen; credits, high
        /// scores and settings stay. Saved at once.
        /// </summary>
        public void ResetGameProgress()
        {
            // A fresh DataToSave supplies the first-run lists, so whatever its constructor sets
            // up, such as which ships start unlocked, is what progress goes back to.
            DataToSave firstRunData = new DataToSave();
            // The lists are taken by reference from the throwaway object, so _dataToSave now holds
            // those list instances. The save object itself stays the same, so Update does not read
            // the match length again.
            _dataToSave.ShipUnlockedList = firstRunData.ShipUnlockedList;
            _dataToSave.ChallengeCompletedList = firstRunData.ChallengeCompletedList;
            _dataToSave.AchievementCompletedList = firstRunData.AchievementCompletedList;
            _dataToSave.EnemiesSeenList = firstRunData.EnemiesSeenList;
            // Saving at once means the reset stays after a quit even if nothing else saves.
            LongTermMemory.longTermMemory.SaveTelraVanGame();
        }

        /// <summary>
        /// The progress counters share this loop.
        /// </summary>
        int CountTrue(List<bool> list)
        {
            int count = 0;
            foreach (bool value in list)
            {
                if (value)
                {
                    count++;
                }
            }
            return count;
        }

        #endregion

        #region Language

        public void CycleLanguage()
        {
            // 3 becomes 4. A value of 9, or any higher saved value, wraps round to 0.
            if (_dataToSave.LanguageType < NumberOfLanguages - 1)
            {
                _dataToSave.LanguageType++;
            }
            else
            {
                _dataToSave.LanguageType = 0;
            }
            // LanguageChanged applies the new holders right away instead of waiting for the next
            // Update, then saves.
            LanguageChanged();
        }

        public void CycleLanguageDown()
        {
            // 4 becomes 3. A value of 0, or any negative one, wraps round to 9.
            if (_dataToSave.LanguageType > 0)
            {
                _dataToSave.LanguageType--;
            }
            else
            {
                _dataToSave.LanguageType = NumberOfLanguages - 1;
            }
            LanguageChanged();
        }

        /// <summary>
        /// The English name of a LanguageType, as CurrentLanguageEnglish.ToString() gives it; a
        /// number outside 0 to 9 counts as English.
        /// </summary>
        public string ConvertIntToLanguageStringEnglish(int languageType)
        {
            // Example: 8 gives "Russian", and 12 gives "English".
            return LanguageFromInt(languageType).ToString();
        }

        // As the flag buttons do: the hints panel is for English only, and the choice is saved.
        void LanguageChanged()
        {
            SetLanguageHolders();
            HintsPanelGO.SetActive(_dataToSave.LanguageType == 0);
            LongTermMemory.longTermMemory.SaveTelraVanGame();
        }

        /// <summary>
        /// A language whose holder was left empty keeps the holder shown before.
        /// </summary>
        void SetLanguageHolders()
        {
            // Recording the number first is what stops Update from calling this again every frame.
            // It is recorded even when the holder for that language is missing.
            appliedLanguageType = _dataToSave.LanguageType;
            CurrentLanguageEnglish = LanguageFromInt(_dataToSave.LanguageType);

            LanguageStringHolder languageStrings = null;
            SubtitleStringHolder subtitleStrings = null;
            // LanguageFromInt has already checked the range, so exactly one of the ten cases
            // always matches.
            switch (CurrentLanguageEnglish)
            {
                case LanguageTypeEnglish.English:
                    languageStrings = LanguageStringsAllHolder.EnglishStrings;
                    subtitleStrings = SubtitleStringsAllHolder.EnglishStrings;
                    break;
                case LanguageTypeEnglish.Spanish:
                    languageStrings = LanguageStringsAllHolder.SpanishStrings;
                    subtitleStrings = SubtitleStringsAllHolder.SpanishStrings;
                    break;
                case LanguageTypeEnglish.French:
                    languageStrings = LanguageStringsAllHolder.FrenchStrings;
                    subtitleStrings = SubtitleStringsAllHolder.FrenchStrings;
                    break;
                case LanguageTypeEnglish.German:
                    languageStrings = LanguageStringsAllHolder.GermanStrings;
                    subtitleStrings = SubtitleStringsAllHolder.GermanStrings;
                    break;
                case LanguageTypeEnglish.Italian:
                    languageStrings = LanguageStringsAllHolder.ItalianStrings;
                    subtitleStrings = SubtitleStringsAllHolder.ItalianStrings;
                    break;
                case LanguageTypeEnglish.Portuguese:
                    languageStrings = LanguageStringsAllHolder.PortugueseStrings;
                    subtitleStrings = SubtitleStringsAllHolder.PortugueseStrings;
                    break;
                case LanguageTypeEnglish.Mandarin:
                    languageStrings = LanguageStringsAllHolder.MandarinStrings;
                    subtitleStrings = SubtitleStringsAllHolder.MandarinStrings;
                    break;
                case LanguageTypeEnglish.Korean:
                    languageStrings = LanguageStringsAllHolder.KoreanStrings;
                    subtitleStrings = SubtitleStringsAllHolder.KoreanStrings;
                    break;
                case LanguageTypeEnglish.Russian:
                    languageStrings = LanguageStringsAllHolder.RussianStrings;
                    subtitleStrings = SubtitleStringsAllHolder.RussianStrings;
                    break;
                case LanguageTypeEnglish.Japanese:
                    languageStrings = LanguageStringsAllHolder.JapaneseStrings;
                    subtitleStrings = SubtitleStringsAllHolder.JapaneseStrings;
                    break;
            }

            if (languageStrings != null)
            {
                CurrentLanguageStringHolder = languageStrings;
            }
            if (subtitleStrings != null)
            {
                CurrentSubtitleStringHolder = subtitleStrings;
            }
        }

        LanguageTypeEnglish LanguageFromInt(int languageType)
        {
            // This guards the enum cast. Without it, a number such as 10 would cast to an unnamed
            // LanguageTypeEnglish value that the switch in SetLanguageHolders has no case for.
            if (languageType < 0 || languageType >= NumberOfLanguages)
            {
                return LanguageTypeEnglish.English;
            }
            return (LanguageTypeEnglish)languageType;
        }

        #endregion

        #region Settings

        /// <summary>
        /// 0, 2, 4, 8 and round to 0 again, as the AA button does; any other level goes to 2.
        /// </summary>
        public void CycleAA()
        {
            // Example: a stored level of 6 matches no case and becomes 2, which puts it back on
            // the cycle.
            switch (_gameSettings.AALevel)
            {
                case 0:
                    SetAALevel(2);
                    break;
                case 2:
                    SetAALevel(4);
                    break;
                case 4:
                    SetAALevel(8);
                    break;
                case 8:
                    SetAALevel(0);
                    break;
                default:
                    SetAALevel(2);
                    break;
            }
        }

        /// <summary>
        /// 8, 4, 2, 0 and round to 8 again; any other level goes to 0.
        /// </summary>
        public void CycleAADown()
        {
            // Example: a stored level of 6 matches no case and becomes 0.
            switch (_gameSettings.AALevel)
            {
                case 8:
                    SetAALevel(4);
                    break;
                case 4:
                    SetAALevel(2);
                    break;
                case 2:
                    SetAALevel(0);
                    break;
                case 0:
                    SetAALevel(8);
                    break;
                default:
                    SetAALevel(0);
                    break;
            }
        }

        void SetAALevel(int aaLevel)
        {
            // Three copies are kept in step: the settings object, Unity's
            // QualitySettings.antiAliasing, and the "AALevel" key in ZPlayerPrefs. Unity takes 0,
            // 2, 4 or 8 samples for antiAliasing, which are the only values the two cycles set.
            _gameSettings.AALevel = aaLevel;
            QualitySettings.antiAliasing = aaLevel;
            ZPlayerPrefs.SetInt("AALevel", aaLevel);
        }

        /// <summary>
        /// One minute a step, from 1 up to 100 (no time limit); kept in the save as the last match
        /// length.
        /// </summary>
        public void MatchLengthUp()
        {
            // 99 becomes 100, which the menus show as no limit. At 100, further presses change
            // nothing.
            if (CurrentMatchLength < MaxMatchLength)
            {
                CurrentMatchLength++;
            }
            // Written even when the value did not change, so the save field always matches. The
            // same save object is edited, so Update does not read it back.
            _dataToSave.LastMatchLength = CurrentMatchLength;
        }

        public void MatchLengthDown()
        {
            // Stops at 1 minute, since the check is against MinMatchLength.
            if (CurrentMatchLength > MinMatchLength)
            {
                CurrentMatchLength--;
            }
            _dataToSave.LastMatchLength = CurrentMatchLength;
        }

        /// <summary>
        /// false sets player 1's pilot voice from P1Voice, true player 2's from P2Voice. Voice 0 is
        /// no pilot voice: an empty holder, which the callers never play from.
        /// </summary>
        public void SetVoices(bool isCoop)
        {
            if (!isCoop)
            {
                P1VoiceFXHolder = VoiceFromNumber(_dataToSave.P1Voice);
            }
            else
            {
                P2VoiceFXHolder = VoiceFromNumber(_dataToSave.P2Voice);
            }
        }

        // Numbered as the AI pilot voices cycle in the ship select screen.
        VoiceFXHolder VoiceFromNumber(int voiceNumber)
        {
            // Numbers 1 to 9 each pick one holder from VoicesFXHolder.
            switch (voiceNumber)
            {
                case 1:
                    return VoicesFXHolder.UKFemaleVoiceHolder;
                case 2:
                    return VoicesFXHolder.UKMaleVoiceHolder;
                case 3:
                    return VoicesFXHolder.USFemaleVoiceHolder;
                case 4:
                    return VoicesFXHolder.USMaleVoiceHolder;
                case 5:
                    return VoicesFXHolder.JFemaleVoiceHolder;
                case 6:
                    return VoicesFXHolder.JMaleVoiceHolder;
                case 7:
                    return VoicesFXHolder.MexFemaleVoiceHolder;
                case 8:
                    return VoicesFXHolder.RusMaleVoiceHolder;
                case 9:
                    return VoicesFXHolder.KFemaleVoiceHolder;
                default:
                    // 0, and any number outside 1 to 9, gets a new empty holder on every call.
                    return new VoiceFXHolder();
            }
        }

        #endregion

        #region Modes, Scenes And Pause

        /// <summary>
        /// The index as LastPlayedMode stores it: 0 ProtectMother, 1 Survival, 2 ToTheDeath.
        /// </summary>
        public GameMode GameModeFromIndex(int index)
        {
            // Anything other than 1 or 2, negatives included, falls back to ProtectMother.
            switch (index)
            {
                case 1:
                    return GameMode.Survival;
                case 2:
                    return GameMode.ToTheDeath;
                default:
                    return GameMode.ProtectMother;
            }
        }

        /// <summary>
        /// The mode levels follow one another from FirstLevelSceneNumber in the order of
        /// GameModeFromIndex.
        /// </summary>
        public int SceneNumberFromGameMode()
        {
            // Example: with FirstLevelSceneNumber 2, ToTheDeath gives scene 4. This reads
            // CurrentGameMode, so the mode must be set before TryAgain or a level start uses it.
            switch (CurrentGameMode)
            {
                case GameMode.Survival:
                    return FirstLevelSceneNumber + 1;
                case GameMode.ToTheDeath:
                    return FirstLevelSceneNumber + 2;
                default:
                    return FirstLevelSceneNumber;
            }
        }

        /// <summary>
        /// Loads the level behind the loading screen and its progress bar.
        /// </summary>
        public void StartALevelASync(int sceneNumber, AsyncOperation asyncOperation)
        {
            // A pass-through. The scene number and the operation go to LongTermMemory, which does
            // the loading.
            LongTermMemory.longTermMemory.LoadLevelASync(sceneNumber, asyncOperation);
        }

        /// <summary>
        /// Pausing stops time and opens the pause menu; a match that is over is not paused.
        /// Unpausing closes it and lets time run again. The last-minute tick-tock stops with the
        /// pause and comes back with the game.
        /// </summary>
        public void PauseAndUnpauseGame()
        {
            if (!IsPaused)
            {
                if (IsInGameOver)
                {
                    return;
                }
                IsPaused = true;
                // A timeScale of 0 stops scaled time and physics, which holds the match still
                // while the menu is open.
                Time.timeScale = 0;
                // The state is read before the object is switched off, so unpausing restores it
                // only if it was running.
                TickTockTimerOnInPause = TickTockASGO.activeSelf;
                TickTockASGO.SetActive(false);
                // Every pause opens with the quit confirmation closed and the resume, quit and
                // volume controls ready to use.
                PauseQuiYesNoPanel.SetActive(false);
                PauseResumeButton.interactable = true;
                PauseQuitTMButton.interactable = true;
                PauseMasterVolSlider.interactable = true;
                PauseMusicVolSlider.interactable = true;
                PauseSFXVolSlider.interactable = true;
                PauseMenuUIScreen.SetActive(true);
            }
            else
            {
                IsPaused = false;
                PauseQuiYesNoPanel.SetActive(false);
                PauseMenuUIScreen.SetActive(false);
                if (TickTockTimerOnInPause)
                {
                    TickTockASGO.SetActive(true);
                    TickTockTimerOnInPause = false;
                }
                // The mixers move back to the unpaused snapshot over 0.02 seconds.
                UnpausedSnapshot.TransitionTo(0.02f);
                // Time starts again last, after the menu, tick-tock and audio are set for play.
                Time.timeScale = 1;
            }
        }

        /// <summary>
        /// From the pause menu or the game-over screen back to the start menu. IsPaused stays set
        /// until LongTermMemory activates the new scene, so the match stays still meanwhile.
        /// </summary>
        public void QuitToMainMenu()
        {
            // Match screens close and pooled objects go back to their pools before the start menu
            // loads.
            CloseMatchScreens();
            // Uses LongTermMemory's shared ASOPublic operation, as TryAgain does.
            LongTermMemory.longTermMemory.LoadLevelASync(StartMenuSceneNumber, LongTermMemory.longTermMemory.ASOPublic);
        }

        /// <summary>
        /// Loads the current mode's level again, with the loading info panel as a start from the
        /// ship select screen has it.
        /// </summary>
        public void TryAgain()
        {
            CloseMatchScreens();
            LoadingInfoPanel.SetActive(true);
            StartALevelASync(SceneNumberFromGameMode(), LongTermMemory.longTermMemory.ASOPublic);
        }

        /// <summary>
        /// Shared teardown for QuitToMainMenu and TryAgain. IsPaused and Time.timeScale are left as
        /// they were.
        /// </summary>
        void CloseMatchScreens()
        {
            PauseQuiYesNoPanel.SetActive(false);
            PauseMenuUIScreen.SetActive(false);
            GameOverUIScreen.SetActive(false);
            TickTockASGO.SetActive(false);
            // Cleared so that a later unpause cannot switch the tick-tock back on in the next
            // scene.
            TickTockTimerOnInPause = false;
            ClearAllEnemies();
        }

        /// <summary>
        /// Every active pooled object goes back to its pool: mother punishers, enemies,
        /// projectiles, drops and asteroids (holder, pool, object), and bosses, which also return
        /// to the boss pool's position and rotation.
        /// </summary>
        public void ClearAllEnemies()
        {
            ReturnPooledObjects(MotherPunishmentPoolHolder);
            ReturnPooledObjects(EnemyPoolsParentHolder);
            ReturnPooledObjects(ProjPoolsParentHolder);
            ReturnPooledObjects(DropPoolsParentHolder);
            ReturnPooledObjects(AstroidPoolsParentHolder);

            // Bosses sit one level down, so they get their own loop. Inactive bosses are left
            // where they are.
            for (int i = 0; i < BossPool.childCount; i++)
            {
                if (BossPool.GetChild(i).gameObject.activeSelf)
                {
                    BossPool.GetChild(i).gameObject.SetActive(false);
                    // Example: a boss switched off in a far corner is snapped to BossPool's
                    // position and rotation, so its next activation starts from the pool and not
                    // from where it was.
                    BossPool.GetChild(i).position = BossPool.position;
                    BossPool.GetChild(i).rotation = BossPool.rotation;
                }
            }
        }

        /// <summary>
        /// Only two levels are walked: the holder's children are pools, and their children are the
        /// objects. Objects are only deactivated, they keep their positions, and anything nested
        /// deeper is not visited.
        /// </summary>
        void ReturnPooledObjects(Transform poolsHolder)
        {
            for (int i = 0; i < poolsHolder.childCount; i++)
            {
                Transform pool = poolsHolder.GetChild(i);
                for (int j = 0; j < pool.childCount; j++)
                {
                    // Checking activeSelf first skips the call for objects already back in the
                    // pool.
                    if (pool.GetChild(j).gameObject.activeSelf)
                    {
                        pool.GetChild(j).gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Quits the program; isQuitting keeps a second quit from starting.
        /// </summary>
        public void SignOutAndQuit()
        {
            isQuitting = true;
            // Unity ignores Application.Quit in the editor, so there only the flag changes.
            Application.Quit();
        }

        #endregion

        #region Pools And Sounds

        /// <summary>
        /// The pool an effect comes from and goes back to; none has no pool.
        /// </summary>
        public Transform SetParticlePool(ParticlePoolType particlePoolType)
        {
            // Example: PlayerExplode gives P1SmallExplodePool, and none gives null, so callers
            // must handle a missing pool.
            switch (particlePoolType)
            {
                case ParticlePoolType.Enemy1Explode:
                    return EExplode1Pool;
                case ParticlePoolType.PlayerExplode:
                    return P1SmallExplodePool;
                case ParticlePoolType.Player2Explode:
                    return P2SmallExplodePool;
                default:
                    return null;
            }
        }

        public Transform GetAmmoPool(AmmoType ammoType)
        {
            // EnemyProj2, and any value not listed, lands on EnemyProjPool2.
            switch (ammoType)
            {
                case AmmoType.EnemyBombProj:
                    return EnemyBombProjPool;
                case AmmoType.BossProjectile:
                    return BossProjectilePool;
                default:
                    return EnemyProjPool2;
            }
        }

        public AudioClip GetAudioClip(AudioClipType audioClipType)
        {
            // Example: eExplode1 gives SoundFXHolder.EnemyExplode1AC, and none gives null, which
            // PlayClipAt then ignores, so a caller can pass the result straight on.
            switch (audioClipType)
            {
                case AudioClipType.eExplode1:
                    return SoundFXHolder.EnemyExplode1AC;
                case AudioClipType.pExplode:
                    return SoundFXHolder.PlayerExplodeAC;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Plays the clip at trans's place from a free audio source of TheBrain's own, so the
        /// sound plays on when the object that made it is switched off.
        /// </summary>
        public void ReleaseReusableAudioSource(AudioClip clip, Transform trans, float pitch, float volume)
        {
            PlayClipAt(clip, trans, pitch, volume);
        }

        /// <summary>
        /// Pitch and volume at random between the two pitches and between the two volumes.
        /// </summary>
        public void ReleaseReusableAudioSource(AudioClip clip, Transform trans, float minPitch, float maxPitch, float minVolume, float maxVolume)
        {
            // Unity's float Random.Range can return either end. Example: pitch 0.9 to 1.1 and
            // volume 0.5 to 0.7 give a fresh pair for each sound.
            PlayClipAt(clip, trans, Random.Range(minPitch, maxPitch), Random.Range(minVolume, maxVolume));
        }

        /// <summary>
        /// Menu sounds; they play while the game is paused as well.
        /// </summary>
        public void ReleaseReusableAudioSourceInStartMenu(AudioClip clip, Transform trans, float pitch, float volume)
        {
            PlayClipAt(clip, trans, pitch, volume);
        }

        // With no clip there is nothing to play, as an engine audio source plays nothing then.
        void PlayClipAt(AudioClip clip, Transform trans, float pitch, float volume)
        {
            if (clip == null)
            {
                return;
            }
            AudioSource audioSource = FreeAudioSource();
            // trans must not be null. Only its position is copied, so the sound stays where it
            // started even if trans moves away or is switched off.
            audioSource.transform.position = trans.position;
            audioSource.clip = clip;
            // Pitch, volume and clip are set on every play, because a reused source still has the
            // values from its last sound.
            audioSource.pitch = pitch;
            audioSource.volume = volume;
            audioSource.Play();
        }

        // A source that has finished is used again; a new one is added only when all are busy.
        AudioSource FreeAudioSource()
        {
            // The first idle source wins, in the order they were created. Example: with three
            // sources where the second has finished, the second is used again. With all three
            // playing, a fourth is made and kept for later.
            foreach (AudioSource audioSource in reusableAudioSourceList)
            {
                if (!audioSource.isPlaying)
                {
                    return audioSource;
                }
            }
            GameObject audioSourceGO = new GameObject("ReusableAudioSource");
            // Parented to TheBrain, so it lasts across scene loads with it and is not destroyed
            // with the scene.
            audioSourceGO.transform.SetParent(transform);
            // The new source keeps Unity's defaults for everything PlayClipAt does not set.
            AudioSource newAudioSource = audioSourceGO.AddComponent<AudioSource>();
            reusableAudioSourceList.Add(newAudioSource);
            return newAudioSource;
        }

        #endregion

        #region Steam

        public void UnlockSteamAchievement(string achievementID)
        {
            if (IsSteamVersion)
            {
                // StoreStats sends the change to Steam. SetAchievement on its own only changes the
                // local state.
                SteamUserStats.SetAchievement(achievementID);
                SteamUserStats.StoreStats();
            }
        }

        /// <summary>
        /// The board's name as the menus show it, in the current language: mode and 1P or 2P.
        /// </summary>
        public string FullLeaderboardName(string leaderboardName)
        {
            // Exact string comparisons, checked in this order. A name that matches none comes back
            // as given. If two fields held the same name, the first match would win.
            if (leaderboardName == LBPM1PName)
            {
                return CurrentLanguageStringHolder.ProtectMother + " 1P";
            }
            if (leaderboardName == LBPM2PName)
            {
                return CurrentLanguageStringHolder.ProtectMother + " 2P";
            }
            if (leaderboardName == LBSur1PName)
            {
                return CurrentLanguageStringHolder.Survival + " 1P";
            }
            if (leaderboardName == LBSur2PName)
            {
                return CurrentLanguageStringHolder.Survival + " 2P";
            }
            if (leaderboardName == LBTTDName)
            {
                return CurrentLanguageStringHolder.ToTheDeath;
            }
            return leaderboardName;
        }

        /// <summary>
        /// Takes the player's Steam name into Username at once and the avatar into AvatarSprite
        /// once Steam has it; a player with no avatar keeps AvatarSprite as it is.
        /// </summary>
        public void FetchAvatar()
        {
            // The name is read at once. The avatar may arrive frames later through the coroutine.
            Username = SteamFriends.GetPersonaName();
            StopCoroutine(FetchAvatarCo());
            StartCoroutine(FetchAvatarCo());
        }

        IEnumerator FetchAvatarCo()
        {
            // Steam returns an image handle: -1 while the avatar is still loading, 0 when there is
            // none, and above 0 an image that can be read.
            int avatarInt = SteamFriends.GetLargeFriendAvatar(SteamUser.GetSteamID());
            // -1 means Steam is still loading the avatar, so it is asked for again next frame.
            while (avatarInt == -1)
            {
                // Polls once a frame with no limit, so it waits as long as Steam reports loading,
                // and only while this object stays active.
                yield return null;
                avatarInt = SteamFriends.GetLargeFriendAvatar(SteamUser.GetSteamID());
            }

            if (avatarInt > 0)
            {
                uint avatarWidth;
                uint avatarHeight;
                // The size is asked for first, so the buffer can be exactly width times height
                // times 4 bytes.
                SteamUtils.GetImageSize(avatarInt, out avatarWidth, out avatarHeight);
                if (avatarWidth > 0 && avatarHeight > 0)
                {
                    // RGBA: 4 bytes a pixel.
                    byte[] image = new byte[avatarWidth * 4 * avatarHeight];
                    // Example: a 184 by 184 avatar needs 184 * 4 * 184 = 135424 bytes, and the
                    // same count is passed as the buffer size.
                    SteamUtils.GetImageRGBA(avatarInt, image, (int)(avatarWidth * 4 * avatarHeight));
                    // No mipmaps. RGBA32 matches the byte layout that GetImageRGBA fills in.
                    Texture2D avatarTexture = new Texture2D((int)avatarWidth, (int)avatarHeight, TextureFormat.RGBA32, false);
                    avatarTexture.LoadRawTextureData(image);
                    avatarTexture.Apply();
                    // The sprite covers the whole texture, with its pivot at the centre. It
                    // replaces AvatarSprite only when a real image was read.
                    AvatarSprite = Sprite.Create(avatarTexture, new Rect(0, 0, avatarWidth, avatarHeight), new Vector2(0.5f, 0.5f));
                }
            }
        }

        /// <summary>
        /// Once the pointer is no longer used, the hand cursor a hovered button left behind goes
        /// back to the arrow.
        /// </summary>
        public void ClearPointerMess()
        {
            // The hotspot is at the top-left corner, and Auto mode uses the hardware cursor where
            // the platform supports it.
            Cursor.SetCursor(ArrowCursor, Vector2.zero, CursorMode.Auto);
        }

        #endregion
    }
}
