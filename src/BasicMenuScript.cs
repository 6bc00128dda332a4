/*
 * Runs the main menu's start-up work. It shows the build label, and the first time the menu sets
 * up it plays one randomly chosen spoken title clip. After a one-second real-time delay it applies
 * the saved key-redefinition flag. After a two-second delay it reconciles the save file with Steam
 * achievements, running the ship, challenge, score and platinum checks in that order. Each of the
 * first three checks reads the save lists on the shared control object, asks Steam whether the
 * matching achievement is already set, and if not, queues an on-screen message and unlocks it; any
 * unlock raises a shared flag so the coroutine saves the game once afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired.UI.ControlMapper;
using static TelraVan.TheBrain;
using Steamworks;

namespace TelraVan
{

    public partial class BasicMenuScript : MonoBehaviour
    {
        /// <summary>
        /// SetBuildDetails writes the version string here; like the other public fields in this
        /// class, it is serialized by Unity and can be assigned in the Inspector.
        /// </summary>
        public TextMeshProUGUI CurrentBuildTMP;
        public GameObject ShipSelectScreen;
        public GameObject MainMenuScreen;
        public GameObject QuitScreen;

        public MenuScreen CurrentMenuScreen;
        public ProgressOptionsScreenType CurrentProgressScreen;

        public Button InvisibleButton;
        public Button PlayButton;
        public Button StatsButton;
        public Button OptionsButton;
        public Button QuitButton;
        public Button QuitPanelYesButton;
        public Button QuitPanelNoButton;

        public Button SteamLeaderboardsButton;
        public Image P1ShipImage;
        public Image P2ShipImage;
        public GameObject P1ShipLocked;
        public GameObject P1BuyShip;
        public GameObject P1ShipCost;
        public GameObject P2ShipLocked;


        public GameObject IntroUIScreen;
        public GameObject LanguageScreen;


        public TextMeshProUGUI ShipCostTMP;
        public TextMeshProUGUI CurrentCreditsTMP;
        public TextMeshProUGUI AIPilotP1TMP;
        public TextMeshProUGUI AIPilotP2TMP;

        public TextMeshProUGUI SelectLanguageTMP;
        public TextMeshProUGUI ResDullTMP;
        public TextMeshProUGUI ResGlowTMP;
        public TextMeshProUGUI AADullTMP;
        public TextMeshProUGUI AAGlowTMP;
        /// <summary>
        /// Any check that unlocks a Steam achievement during start-up sets this.
        /// CheckSteamAchievementsCo reads it to decide whether to save and then clears it, so
        /// several unlocks in one pass still cause a single save.
        /// </summary>
        bool HasAddedSteamAchievementsAtStartUp;

        public Camera MainMenuUICamera;
        public Camera MainMenuCamera;
        public ControlMapper ThisCM;
        public GameObject ControlMapperCanvasGO;
        /// <summary>
        /// SetKeysCo shows this panel when the saved RedefineKeys preference is non-zero and hides
        /// it when it is zero.
        /// </summary>
        public GameObject RedefinedKeysOverlayPanelGO;

        public TextMeshProUGUI Left1TMP;
        public TextMeshProUGUI Left2TMP;
        public TextMeshProUGUI Right1TMP;
        public TextMeshProUGUI Right2TMP;
        public TextMeshProUGUI Boost1TMP;
        public TextMeshProUGUI Boost2TMP;
        public TextMeshProUGUI Brake1TMP;
        public TextMeshProUGUI Brake2TMP;
        public TextMeshProUGUI Shoot1TMP;
        public TextMeshProUGUI Shoot2TMP;
        public TextMeshProUGUI Bomb1TMP;
        public TextMeshProUGUI Bomb2TMP;
        public TextMeshProUGUI Punish1TMP;
        public TextMeshProUGUI Punish2TMP;

        public TextMeshProUGUI RewardsLeft1TMP;
        public TextMeshProUGUI RewardsMid1TMP;
        public TextMeshProUGUI RewardsRight1TMP;

        public Toggle OptionsGenVibrationToggle;
        public Animator OptionsGenLangAnim;
        public Toggle OptionsGenSubTitlesToggle;

        public int CurrentOptionsGeneralButton;

        public LanguageSelectionButtonScript LangScript;
        public bool NeedsToSave;

        public int CurrentOptionsVideoButton;
        public ResPanelScript ResScript;
        public Animator ResPanelAnim;
        public Animator AAPanelAnim;
        public Toggle FullScreenToggle;
        public Toggle VSyncToggle;
        public Toggle AFToggle;

        public int CurrentOptionsControlsButton;

        public GameObject SteamLeaderboardsButttonPanelGO;

        public Animator ProgressmainButtonAnim;
        public Animator ProgChallButAnim;
        public Animator ProgAchButAnim;
        public Animator ProgEnemiesButAnim;


        public Animator OptionsGenButAnim;
        public Animator OptionsAudioButAnim;
        public Animator OptionsVideoButAnim;
        public Animator OptionsControlsButAnim;


        public int CurrentSelectedFlagLanguageButton;

        public int CurrentSelectedAudioOption;

        public Slider MainMasterVolSlider;
        public Slider MainMusicVolSlider;
        public Slider MainSFXVolSlider;
        public Slider MainVoiceVolSlider;

        public Slider AxisSlider;

        /// <summary>
        /// Start caches this from P2ShipButton so later code need not call GetComponent again; it
        /// is null before Start runs.
        /// </summary>
        ShipSelectorButtons P2ShipSSBSc;
        /// <summary>
        /// Start caches this from P2ReadyButton in the same way as P2ShipSSBSc.
        /// </summary>
        ShipSelectorButtons P2ReadySSBSc;

        public int CurrentSelectedMenuButton;
        public int LastSelectedMenuButton;
        public int CurrentSelectedP1ShipSelectorButton;
        public int CurrentSelectedP2ShipSelectorButton;
        public int LastSelectedFlagButton;

        public ControlTypeDetectScript.CurrentControllerType LastControllerType;
        public bool JustChangedMenuButton;
        public bool JustChangedMenuButtonP2;

        //LANGUAGE THINGS
        public bool LanguageScreenIsActive;

        public GameObject P1RayBlockerGO;
        public GameObject P2RayBlockerGO;

        public bool P1Ready;
        public bool P2Ready;

        public GameObject QuitPanelGO;


        public GameObject CoopJoinOnShipSelectorPanel;
        public Image CoopJoinFillImage;
        public Button P1ShipButton;
        public Button P1ModeButton;
        public Button P1ReadyButton;
        public Button P2ShipButton;
        public Button P2ReadyButton;


        public TextMeshProUGUI P1ShipNameTMP;
        public TextMeshProUGUI P2ShipNameTMP;

        public TextMeshProUGUI P1ReadyButtonTMP;
        public TextMeshProUGUI P2ReadyButtonTMP;

        public TextMeshProUGUI P1CentreTMP;
        public TextMeshProUGUI P2CentreTMP;

        public TextMeshProUGUI ModeTitleTMP;
        public TextMeshProUGUI ModeDescTMP;

        public TextMeshProUGUI CountDownTMP;

        public TextMeshProUGUI P1BackTMP;

        public TextMeshProUGUI MatchLengthTMP;

        public TextMeshProUGUI ModePlayerTypeTMP;
        public GameObject ConnectContP2GO;
        public GameObject HoldToJoinP2GO;

        public GameObject P2NotReadyGO;


        /// <summary>
        /// Space adds a five-pixel gap and Header adds a label above the following fields in the
        /// Unity Inspector; neither changes runtime behaviour.
        /// </summary>
        [Space(5)]
        [Header("Main Menu Panels")]
        public GameObject ProgressPanelGO;
        public GameObject OptionsPanelGO;

        public GameObject ProgMainPanelGO;
        public GameObject ProgChallengesPanelGO;
        public GameObject ProgAchPanelGO;
        public GameObject ProgEnemiesPanelGO;
        public GameObject OptionsGenGO;
        public GameObject OptionsAudioGO;
        public GameObject OptionsVideoGO;
        public GameObject OptionsControlsGO;

        public TextMeshProUGUI TotalTimeTMP;
        public TextMeshProUGUI PercCompTMP;
        public TextMeshProUGUI ShipsUnlockedTMP;
        public TextMeshProUGUI ChallengesCompTMP;
        public TextMeshProUGUI AchievementsCompTMP;
        public TextMeshProUGUI EnemiesSeenTMP;
        public TextMeshProUGUI HSSurv1PTMP;
        public TextMeshProUGUI HSSurv2PTMP;
        public TextMeshProUGUI HSPM1PTMP;
        public TextMeshProUGUI HSPM2PTMP;
        public TextMeshProUGUI HSTTDTMP;
        public TextMeshProUGUI SurvTimeTMP;
        public TextMeshProUGUI PMTimeTMP;

        /// <summary>
        /// Puts the per-player ship statistics references under their own Inspector heading; each
        /// P1 field below has a matching P2 field.
        /// </summary>
        [Space(5)]
        [Header("SHIP STATS")]
        public GameObject P1ShipStatspanelGO;
        public GameObject P2ShipStatspanelGO;
        public GameObject P1ShipStatsBlankPanelGO;
        public GameObject P2ShipStatsBlankPanelGO;

        public GameObject P1Turret1GO;
        public GameObject P1Turret2GO;

        public GameObject P2Turret1GO;
        public GameObject P2Turret2GO;

        public Image P1SpeedFill;
        public Image P2SpeedFill;

        public Image P1BoostFill;
        public Image P2BoostFill;

        public Image P1BrakeFill;
        public Image P2BrakeFill;

        public Image P1AccelFill;
        public Image P2AccelFill;

        public Image P1MagnetFill;
        public Image P2MagnetFill;

        public Image P1FireRateFill;
        public Image P2FireRateFill;

        public Image P1Bomb1Image;
        public Image P1Bomb2Image;
        public Image P1Bomb3Image;

        public Image P2Bomb1Image;
        public Image P2Bomb2Image;
        public Image P2Bomb3Image;

        public Image P1StartShieldImage;
        public Image P2StartShieldImage;

        public Image P1HandlingFill;
        public Image P2HandlingFill;

        public Image P1WeaponTimeFill;
        public Image P2WeaponTimeFill;

        public TextMeshProUGUI P1GunsTMP;
        public TextMeshProUGUI P2GunsTMP;

        public TextMeshProUGUI P1MaxFuelStatTMP;
        public TextMeshProUGUI P2MaxFuelStatTMP;

        public TextMeshProUGUI P1MaxAmmoStatTMP;
        public TextMeshProUGUI P2MaxAmmoStatTMP;


        /// <summary>
        /// Runs once before the first frame update and only caches the two player-two
        /// ShipSelectorButtons components, so any code that reads P2ShipSSBSc or P2ReadySSBSc
        /// earlier finds them null.
        /// </summary>
        void Start()
        {
            P2ShipSSBSc = P2ShipButton.GetComponent<ShipSelectorButtons>();
            P2ReadySSBSc = P2ReadyButton.GetComponent<ShipSelectorButtons>();        
        }

        /// <summary>
        /// Writes "v " plus the version and an optional bracketed stage suffix to CurrentBuildTMP.
        /// Then, only while control.BasicMenuHasLoadedOnce is false, it plays a spoken title clip
        /// through a pooled audio source at this object's transform.
        /// </summary>
        public void SetBuildDetails()
        {
            // The stage text comes from the enum's ToString, so it shows the member's identifier
            // exactly as declared. For example, version 1.0 with a stage member named S gives the
            // label "v 1.0 (S)".
            string DevStageName = control.CurrentDevStageEnum.ToString();
            string CurrentDevStageName = " (" + DevStageName + ")";
            // Released builds drop the bracketed suffix, so the label is just "v " followed by the
            // version.
            if (control.CurrentDevStageEnum == DevStage.Released) { CurrentDevStageName = ""; }

            // The version is read from control.VersionNumberUniversal on each call, so calling
            // this again after that value changes refreshes the label.
            CurrentBuildTMP.text = "v " + control.VersionNumberUniversal + CurrentDevStageName;

            // The flag is kept on control rather than on this component, so a new BasicMenuScript
            // instance still sees it as set while the same control object is in use.
            if (control.BasicMenuHasLoadedOnce == false) //THIS STOPS THE VOICES FROM PLAYING MULTIPLE TIMES!
            {
                // Unity's integer Random.Range excludes its upper bound, so RandNum is 1 to 9 and
                // each value matches exactly one case below; no other value can occur, so there is
                // no default branch.
                int RandNum = Random.Range(1, 10);
                switch (RandNum)
                {
                    case 1:
                        // Every case passes this.transform, 1f and control.TelraVanVoiceVol; only
                        // the voice holder differs. For example, RandNum 4 selects the
                        // USMaleVoiceHolder clip.
                        control.ReleaseReusableAudioSourceInStartMenu(control.VoicesFXHolder.UKFemaleVoiceHolder.TelraVanVoice, this.transform, 1f, control.TelraVanVoiceVol);
                        break;
                    case 2:
                        control.ReleaseReusableAudioSourceInStartMenu(control.VoicesFXHolder.UKMaleVoiceHolder.TelraVanVoice, this.transform, 1f, control.TelraVanVoiceVol);
                        break;
                    case 3:
                        control.ReleaseReusableAudioSourceInStartMenu(control.VoicesFXHolder.USFemaleVoiceHolder.TelraVanVoice, this.transform, 1f, control.TelraVanVoiceVol);
                        break;
                    case 4:
                        control.ReleaseReusableAudioSourceInStartMenu(control.VoicesFXHolder.USMaleVoiceHolder.TelraVanVoice, this.transform, 1f, control.TelraVanVoiceVol);
                        break;
                    case 5:
                        control.ReleaseReusableAudioSourceInStartMenu(control.VoicesFXHolder.JFemaleVoiceHolder.TelraVanVoice, this.transform, 1f, control.TelraVanVoiceVol);
                        break;
                    case 6:
                        control.ReleaseReusableAudioSourceInStartMenu(control.VoicesFXHolder.JMaleVoiceHolder.TelraVanVoice, this.transform, 1f, control.TelraVanVoiceVol);
                        break;
                    case 7:
                        control.ReleaseReusableAudioSourceInStartMenu(control.VoicesFXHolder.MexFemaleVoiceHolder.TelraVanVoice, this.transform, 1f, control.TelraVanVoiceVol);
                        break;
                    case 8:
                        control.ReleaseReusableAudioSourceInStartMenu(control.VoicesFXHolder.RusMaleVoiceHolder.TelraVanVoice, this.transform, 1f, control.TelraVanVoiceVol);
                        break;
                    case 9:
                        control.ReleaseReusableAudioSourceInStartMenu(control.VoicesFXHolder.KFemaleVoiceHolder.TelraVanVoice, this.transform, 1f, control.TelraVanVoiceVol);
                        break;
                }

                // Set after the clip is requested, so every later call skips the whole block.
                control.BasicMenuHasLoadedOnce = true;
            }


            

        }

        /// <summary>
        /// Waits one second of real time, which Time.timeScale does not affect. It then reads the
        /// RedefineKeys preference, tells the shared ControlTypeDetectScript instance whether
        /// custom keys are active, and sets the overlay panel to match.
        /// </summary>
        IEnumerator SetKeysCo()
        {
            yield return new WaitForSecondsRealtime(1f);

            // Only a stored value of exactly 0 counts as off; any other value, such as 1, takes
            // the else branch.
            if (ZPlayerPrefs.GetInt("RedefineKeys") == 0)
            {
                //THIS HAS BEEN SWITCHED OFF
                ControlTypeDetectScript.controlDetectStatic.SetKeysNotRedefined();
                // The call goes to the static controlDetectStatic instance, so that instance must
                // exist when this coroutine resumes after its wait.
                RedefinedKeysOverlayPanelGO.SetActive(false);              
            }
            else
            {
                //THIS HAS BEEN SWITCHED ON
                ControlTypeDetectScript.controlDetectStatic.SetKeysRedefined();
                // The overlay panel is turned on together with the detector state, so the visible
                // hint and the detector agree.
                RedefinedKeysOverlayPanelGO.SetActive(true);
            }
        }


        /// <summary>
        /// Waits two seconds, then runs every achievement check. It saves at most once, and only if
        /// some check set HasAddedSteamAchievementsAtStartUp.
        /// </summary>
        IEnumerator CheckSteamAchievementsCo()
        {
            // WaitForSecondsRealtime still counts down when Time.timeScale is 0, so a paused game
            // does not hold back the checks.
            yield return new WaitForSecondsRealtime(2f);
            CheckAllSteamAchievements();
            
            if(HasAddedSteamAchievementsAtStartUp == true)
            {
                // The save stores any flags the checks wrote into control._dataToSave, such as
                // AchievementCompletedList or ShipUnlockedList entries.
                LongTermMemory.longTermMemory.SaveTelraVanGame();
                // Cleared after the save, so a later run of this coroutine saves again only if it
                // finds new unlocks.
                HasAddedSteamAchievementsAtStartUp = false;
            }
        }

        /// <summary>
        /// Runs the ship, challenge, score and platinum checks in that order. Each of the first
        /// three queues a message and unlocks on Steam any achievement that the save marks complete
        /// but Steam reports as not yet achieved.
        /// </summary>
        void CheckAllSteamAchievements()
        {
            //CHECK ALL THE SHIPS UNLOCK ACHIEVEMNTS
            for (int i = 0; i < 10; i++)
            {
                // Ship indices 0 to 9 are passed. Index 0 matches no achievement and has no
                // effect, so ships 1 to 9 map to achievements 0 to 8.
                CheckIfSaveHasShipUnlockedAndAchievementShouldBeUnlocked(i);
            }

            //CHECK ALL THE CAHLLENGES AND DO THE ACHIEVEMENTS FIRST
            CheckIfChallengeAchievementsShouldBeUnlocked();


            // Score achievements use indices 12 to 21 of the achievement lists, after the ship
            // achievements (0 to 8) and the challenge achievements (9 to 11).
            CheckIfScoreSchievementsShouldBeUnlocked();


            // Called after the other checks, so any save flags they set are already in place when
            // it runs.
            CheckPlatinumAchievements();

        }

        /// <summary>
        /// Every GetAchievement call in this class writes Steam's achieved state here. Each call
        /// overwrites it just before its test, so the value only matters right after the call that
        /// filled it.
        /// </summary>
        bool Check_SteamAch;
        bool HasClearedAllEnemies;
        /// <summary>
        /// For each index i from 12 to 21, if the save marks achievement i complete but Steam
        /// reports it unset, this queues "Achievement (i+1) complete!" and unlocks it on Steam; for
        /// i = 12 the message shows 13. Here the saved achievement flag is the only trigger, with
        /// no ship or challenge flag.
        /// </summary>
        public void CheckIfScoreSchievementsShouldBeUnlocked()
        {
            string TheAchID = "";
            // The upper bound of 22 requires both AchievementCompletedList and AchievementInfoList
            // to hold at least 22 entries; a shorter list throws an index-out-of-range exception.
            for (int i = 12; i < 22; i++)//NOTE TO SELF I LEFT THIS OPEN TO MORE ACHIEVEMENTS FOR LEADERBOARDS IF NEEDED
            {
                //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
                if (control._dataToSave.AchievementCompletedList[i] == true)
                {

                    // Only a false result leads to an unlock, so an achievement that Steam already
                    // has produces no repeat message.
                    Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[i].AchievementID, out Check_SteamAch);
                    if (Check_SteamAch == false)
                    {
                        TheAchID = control.AchievementInfoList[i].AchievementID;
                        control._dataToSave.AchievementCompletedList[i] = true;

                        // The message image is shared, so when several achievements unlock in one
                        // pass it ends up showing the sprite of the last one processed.
                        control.MessageAchImage.sprite = control.AchievementInfoList[i].AchievementSprite;
                        // The third argument is the zero-based achievement index, while the text
                        // joins the localized words with the one-based number.
                        control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " " + (i + 1) + " " + control.CurrentLanguageStringHolder.complete + "!", 0, i));
                        control.UnlockSteamAchievement(TheAchID);
                        // Tells CheckSteamAchievementsCo to save once all checks finish.
                        HasAddedSteamAchievementsAtStartUp = true;
                    }




                }
            }
        }

        /// <summary>
        /// Handles achievements 9, 10 and 11, each fed by one challenge: challenge 0 feeds
        /// achievement 9, challenge 10 feeds 10, and challenge 20 feeds 11. Either the saved
        /// achievement flag or the challenge flag is enough, and the achievement flag is then set
        /// true so the save records it.
        /// </summary>
        public void CheckIfChallengeAchievementsShouldBeUnlocked()
        {
            string TheAchID = "";
            // Example: a save with ChallengeCompletedList[0] true and AchievementCompletedList[9]
            // false still enters this block. If Steam reports achievement 9 unset, the flag
            // becomes true and "Achievement 10 complete!" is queued.
            if (control._dataToSave.AchievementCompletedList[9] == true || control._dataToSave.ChallengeCompletedList[0] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
            {
                // Steam is only queried when the save already shows completion; otherwise neither
                // Steam nor the save is touched.
                Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[9].AchievementID, out Check_SteamAch);
                if (Check_SteamAch == false)
                {
                    TheAchID = control.AchievementInfoList[9].AchievementID;
                    // Brings the achievement flag into line with the challenge flag that may have
                    // triggered the block, so both lists agree after the next save.
                    control._dataToSave.AchievementCompletedList[9] = true;

                    control.MessageAchImage.sprite = control.AchievementInfoList[9].AchievementSprite;
                    // The number is a literal here, one more than index 9, rather than computed as
                    // in the score check.
                    control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 10 " + control.CurrentLanguageStringHolder.complete + "!", 0, 9));
                    control.UnlockSteamAchievement(TheAchID);
                    HasAddedSteamAchievementsAtStartUp = true;
                }


            }


            // Achievement 11 (index 10) follows the same pattern, keyed on challenge index 10.
            if (control._dataToSave.AchievementCompletedList[10] == true || control._dataToSave.ChallengeCompletedList[10] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
            {
                Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[10].AchievementID, out Check_SteamAch);
                if (Check_SteamAch == false)
                {
                    TheAchID = control.AchievementInfoList[10].AchievementID;
                    control._dataToSave.AchievementCompletedList[10] = true;

                    control.MessageAchImage.sprite = control.AchievementInfoList[10].AchievementSprite;
                    control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 11 " + control.CurrentLanguageStringHolder.complete + "!", 0, 10));
                    control.UnlockSteamAchievement(TheAchID);
                    HasAddedSteamAchievementsAtStartUp = true;
                }


            }


            // Challenge 20, not challenge 12, feeds achievement index 11, so the challenges
            // between 10 and 20 trigger no achievement in this method.
            if(control._dataToSave.AchievementCompletedList[11] == true || control._dataToSave.ChallengeCompletedList[20] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
            {
                Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[11].AchievementID , out Check_SteamAch);
                if (Check_SteamAch == false)
                {
                    TheAchID = control.AchievementInfoList[11].AchievementID;
                    control._dataToSave.AchievementCompletedList[11] = true;

                    control.MessageAchImage.sprite = control.AchievementInfoList[11].AchievementSprite;
                    // The literal 12 is index 11 plus one, matching the one-based numbers the
                    // other checks display.
                    control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 12 " + control.CurrentLanguageStringHolder.complete + "!", 0, 11));
                    control.UnlockSteamAchievement(TheAchID);
                    HasAddedSteamAchievementsAtStartUp = true;
                }


            }
        }

        /// <summary>
        /// Maps ship shipToCheck (1 to 9) to achievement shipToCheck - 1. On Steam builds only, it
        /// unlocks that achievement when the save's achievement flag or ship-unlocked flag is set
        /// and Steam reports it unset. Ship 0, and any value outside 0 to 9, does nothing because
        /// the switch has no default.
        /// </summary>
        public void CheckIfSaveHasShipUnlockedAndAchievementShouldBeUnlocked(int shipToCheck)
        {
            // Logged on every call, so one CheckAllSteamAchievements pass writes ten log entries.
            Debug.Log("CheckShipUnlock");

            string TheAchID = "";

            // When IsSteamVersion is false, the method does nothing beyond the log line above.
            if (control.IsSteamVersion == true)
            {
                switch (shipToCheck)
                {
                    // Ship 0 has no unlock achievement, so it goes straight to break.
                    case 0:
                        break;
                    case 1:

                        // Example for ship 1: ShipUnlockedList[1] is true,
                        // AchievementCompletedList[0] is false, and Steam reports achievement 0
                        // unset. The method sets both flags true, queues "Achievement 1 complete!"
                        // and unlocks achievement 0.
                        if (control._dataToSave.AchievementCompletedList[0] == true || control._dataToSave.ShipUnlockedList[1] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
                        {
                            Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[0].AchievementID, out Check_SteamAch);
                            if (Check_SteamAch == false)
                            {
                                TheAchID = control.AchievementInfoList[0].AchievementID;
                                control._dataToSave.AchievementCompletedList[0] = true;

                                control.MessageAchImage.sprite = control.AchievementInfoList[0].AchievementSprite;
                                control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 1 " + control.CurrentLanguageStringHolder.complete + "!", 0, 0));
                                // Setting the ship flag too keeps the two save lists in step: a
                                // save that only had the achievement flag set also gets the ship
                                // marked unlocked.
                                control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                                // The unlock comes after the save lists and message are updated;
                                // the save itself waits for CheckSteamAchievementsCo.
                                control.UnlockSteamAchievement(TheAchID);
                                HasAddedSteamAchievementsAtStartUp = true;
                            }


                        }
                        break;

                    case 2:
                        // Each later case repeats the case-1 steps with the achievement index one
                        // below the ship number, so ship 2 uses index 1 and shows "Achievement 2".
                        if (control._dataToSave.AchievementCompletedList[1] == true || control._dataToSave.ShipUnlockedList[2] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
                        {
                            Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[1].AchievementID, out Check_SteamAch);
                            if (Check_SteamAch == false)
                            {
                                TheAchID = control.AchievementInfoList[1].AchievementID;
                                control._dataToSave.AchievementCompletedList[1] = true;

                                control.MessageAchImage.sprite = control.AchievementInfoList[1].AchievementSprite;
                                control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 2 " + control.CurrentLanguageStringHolder.complete + "!", 0, 1));
                                control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                                control.UnlockSteamAchievement(TheAchID);
                                HasAddedSteamAchievementsAtStartUp = true;
                            }


                        }
                        break;

                    case 3:
                        if (control._dataToSave.AchievementCompletedList[2] == true || control._dataToSave.ShipUnlockedList[3] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
                        {

                            Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[2].AchievementID, out Check_SteamAch);
                            if (Check_SteamAch == false)
                            {
                                TheAchID = control.AchievementInfoList[2].AchievementID;
                                control._dataToSave.AchievementCompletedList[2] = true;

                                control.MessageAchImage.sprite = control.AchievementInfoList[2].AchievementSprite;
                                control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 3 " + control.CurrentLanguageStringHolder.complete + "!", 0, 2));
                                control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                                control.UnlockSteamAchievement(TheAchID);
                                HasAddedSteamAchievementsAtStartUp = true;
                            }


                        }
                        break;

                    case 4:
                        if (control._dataToSave.AchievementCompletedList[3] == true || control._dataToSave.ShipUnlockedList[4] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
                        {
                            Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[3].AchievementID, out Check_SteamAch);
                            if (Check_SteamAch == false)
                            {
                                TheAchID = control.AchievementInfoList[3].AchievementID;
                                control._dataToSave.AchievementCompletedList[3] = true;

                                control.MessageAchImage.sprite = control.AchievementInfoList[3].AchievementSprite;
                                control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 4 " + control.CurrentLanguageStringHolder.complete + "!", 0, 3));
                                control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                                control.UnlockSteamAchievement(TheAchID);
                                HasAddedSteamAchievementsAtStartUp = true;
                            }


                        }
                        break;

                    case 5:
                        // Ship 5 pairs with achievement index 4; as in every case, a later unlock
                        // in the same pass overwrites the sprite set below.
                        if (control._dataToSave.AchievementCompletedList[4] == true || control._dataToSave.ShipUnlockedList[5] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
                        {
                            Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[4].AchievementID, out Check_SteamAch);
                            if (Check_SteamAch == false)
                            {
                                TheAchID = control.AchievementInfoList[4].AchievementID;
                                control._dataToSave.AchievementCompletedList[4] = true;

                                control.MessageAchImage.sprite = control.AchievementInfoList[4].AchievementSprite;
                                control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 5 " + control.CurrentLanguageStringHolder.complete + "!", 0, 4));
                                control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                                control.UnlockSteamAchievement(TheAchID);
                                HasAddedSteamAchievementsAtStartUp = true;
                            }


                        }
                        break;

                    case 6:
                        if (control._dataToSave.AchievementCompletedList[5] == true || control._dataToSave.ShipUnlockedList[6] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
                        {
                            Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[5].AchievementID, out Check_SteamAch);
                            if (Check_SteamAch == false)
                            {
                                TheAchID = control.AchievementInfoList[5].AchievementID;
                                control._dataToSave.AchievementCompletedList[5] = true;

                                control.MessageAchImage.sprite = control.AchievementInfoList[5].AchievementSprite;
                                control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 6 " + control.CurrentLanguageStringHolder.complete + "!", 0, 5));
                                control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                                control.UnlockSteamAchievement(TheAchID);
                                HasAddedSteamAchievementsAtStartUp = true;
                            }


                        }
                        break;

                    case 7:
                        if (control._dataToSave.AchievementCompletedList[6] == true || control._dataToSave.ShipUnlockedList[7] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
                        {
                            Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[6].AchievementID, out Check_SteamAch);
                            if (Check_SteamAch == false)
                            {
                                TheAchID = control.AchievementInfoList[6].AchievementID;
                                control._dataToSave.AchievementCompletedList[6] = true;

                                control.MessageAchImage.sprite = control.AchievementInfoList[6].AchievementSprite;
                                control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 7 " + control.CurrentLanguageStringHolder.complete + "!", 0, 6));
                                control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                                control.UnlockSteamAchievement(TheAchID);
                                HasAddedSteamAchievementsAtStartUp = true;
                            }


                        }
                        break;

                    case 8:
                        // In every case, ShipUnlockedList[shipToCheck] is the same entry tested in
                        // the condition, because shipToCheck equals the case value.
                        if (control._dataToSave.AchievementCompletedList[7] == true || control._dataToSave.ShipUnlockedList[8] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
                        {
                            Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[7].AchievementID, out Check_SteamAch);
                            if (Check_SteamAch == false)
                            {
                                TheAchID = control.AchievementInfoList[7].AchievementID;
                                control._dataToSave.AchievementCompletedList[7] = true;

                                control.MessageAchImage.sprite = control.AchievementInfoList[7].AchievementSprite;
                                control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 8 " + control.CurrentLanguageStringHolder.complete + "!", 0, 7));
                                control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                                control.UnlockSteamAchievement(TheAchID);
                                HasAddedSteamAchievementsAtStartUp = true;
                            }


                        }
                        break;

                    case 9:
                        // Ship 9 is the last case and uses achievement index 8, so indices 0 to 8
                        // are the ship achievements and the challenge achievements start at 9.
                        if (control._dataToSave.AchievementCompletedList[8] == true || control._dataToSave.ShipUnlockedList[9] == true) //IF THE SAVE HAS THE ACHIEVEMENT SET TO TRUE AND(&&) THE STEAM ACHIEVEMENTS HASN'T HAS BEEN TURNED ON YET UNLOCK THE ACHIEVEMENT AND DO THE MESSAGE AND SO ON.
                        {
                            Steamworks.SteamUserStats.GetAchievement(control.AchievementInfoList[8].AchievementID, out Check_SteamAch);
                            if (Check_SteamAch == false)
                            {
                                TheAchID = control.AchievementInfoList[8].AchievementID;
                                control._dataToSave.AchievementCompletedList[8] = true;

                                control.MessageAchImage.sprite = control.AchievementInfoList[8].AchievementSprite;
                                control.MessageHolderList.Add(new MessageHolder(control.CurrentLanguageStringHolder.Achievement + " 9 " + control.CurrentLanguageStringHolder.complete + "!", 0, 8));
                                control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                                control.UnlockSteamAchievement(TheAchID);
                                HasAddedSteamAchievementsAtStartUp = true;
                            }


                        }
                        break;
                }
            }

           

        }

    }//END OF CLASS








}//END OF NAMESPACE
