/*
 * Keeps a single persistent object across scene loads that reads and writes save slots, a
 * last-played record and a key map as binary files under the persistent data folder, and applies
 * audio, display and input settings stored through ZPlayerPrefs. OnEnable counts the slot files,
 * reads the last-played record, loads that slot and loads or creates the key map. Start reads
 * subtitle, key and sensitivity prefs, then starts a delayed coroutine that sets up resolution,
 * display, frame rate and volumes. Menu buttons go through LoadTelraVanGameASync, which loads slot
 * data into TheBrain.control and then streams the first level behind a loading screen. Slot files
 * are named "TelraVan" plus the slot number plus ".dat", and SaveTelraVanGame and LoadTelraVanGame
 * both take the slot from _currentLastSavedGameData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine.UI;
using Rewired;
using Steamworks;
using System;

namespace TelraVan
{
    public class LongTermMemory : MonoBehaviour
    {
        public float ProgressBarSpeed = 1f;
        public float ExitFadeDuration = 0.1f;
        /// <summary>
        /// Seconds of unscaled time that LoadLevelASyncCo waits after setting GetReady and before
        /// it lets the new scene activate.
        /// </summary>
        public float LoadCompleteDelay = 0.2f;
        /// <summary>
        /// Prefix for every file path in this class. CheckForSaves sets it to "/" plus the Steam ID
        /// on Steam builds, so it must run before any save or load builds a path.
        /// </summary>
        public string SteamExtraDataPath = "";
        /// <summary>
        /// The surviving instance, set in Awake. OnEnable and InitialiseCo check it before doing
        /// any work.
        /// </summary>
        [HideInInspector] public static LongTermMemory longTermMemory;
        /// <summary>
        /// Slots 0 to MaxNumberOfSaves - 1 are scanned. For example, 12 covers TelraVan0.dat to
        /// TelraVan11.dat.
        /// </summary>
        public int MaxNumberOfSaves = 12;
        [HideInInspector] public int MaxNumberOfNintendoSwitchSaves = 1;
        [HideInInspector] public int MaxNumberOfPS4Saves = 1;
        /// <summary>
        /// Count of slot files on disk. CheckForSaves recounts it, SaveTelraVanGame adds one when
        /// it creates a file, and DeleteSpecificTelraVanGame subtracts one.
        /// </summary>
        public int NumberOfSaves = 0;
        /// <summary>
        /// Stays -1 until DeleteSpecificTelraVanGame stores the list index that its caller passed
        /// in.
        /// </summary>
        public int SaveHolderToDeleteIndexInList = -1;
        /// <summary>
        /// Stays -1 until a delete succeeds. After that it holds the slot number of the deleted
        /// file.
        /// </summary>
        public int SaveNumberJustDeleted = -1;
        public bool SaveGameExists = false;
        public bool ReadyToMoveOn = false;

        [Space(5), Header("Loading Progress Bar Variable")]
        public Image LoadingProgressBarImage;
        public CanvasGroup LoadingCanvasGroup;
        public Animator LoadingAnimator;
        /// <summary>
        /// Target fill for the loading bar, from 0 to 1. LoadLevelASyncCo waits until
        /// LoadingProgressBarImage.fillAmount equals this value exactly, so the fill must land on
        /// 1.0 precisely before the scene can activate.
        /// </summary>
        [HideInInspector] public float fillTargetLoadingBar;


        public bool EnterSwitchSave = false;
        public bool SwitchSaving = false;
        public bool LeaveSwitchSave = false;
        public SaveHolderScript SaveHolderToDelete;
        /// <summary>
        /// Holds CurrentSaveNumber, the slot that saves and loads act on, and HighestSaveNumber. It
        /// is written to and read from CurrentSaveData.dat.
        /// </summary>
        public CurrentLastSavedGameData _currentLastSavedGameData = new CurrentLastSavedGameData();

        public List<Display> displaysList = new List<Display>();
        public List<Resolution> resolutionsList = new List<Resolution>();
        public List<int> FrameRatesSupportedList = new List<int>();
        /// <summary>
        /// Updated by SetNewFrameRatesSupportedList whenever it meets a refresh rate higher than
        /// the previous distinct rate in its scan.
        /// </summary>
        public int MaxFrameRateSupported = 60;
        public List<int> resolutionWidths = new List<int>();
        public List<int> resolutionHeights = new List<int>();

        string MainPPrefsSaveDataString = "MainSaveData";
        string SettingsPPrefsSaveDataString = "SettingsSaveData";
        [HideInInspector] public string SettingsMasterVol = "MasterVolPS4";
        [HideInInspector] public string SettingsMusicVol = "MusicVolPS4";
        [HideInInspector] public string SettingsSFXVol = "SFXVolPS4";
        [HideInInspector] public string SettingsVibration = "VibrationOnOffPS4";


        AsyncOperation ASO;
        public AsyncOperation ASOPublic;
        /// <summary>
        /// Largest width plus height seen in Screen.resolutions. For example, 1920x1080 gives 3000,
        /// and MaxResWidth and MaxResHeight keep that mode's size.
        /// </summary>
        public int MaxResSupported = 0;
        public int MaxResWidth = 0;
        public int MaxResHeight = 0;

        /// <summary>
        /// The first instance marks itself to survive scene loads and becomes longTermMemory. Any
        /// later copy, such as one in a reloaded scene, destroys itself, so only one object touches
        /// the save files.
        /// </summary>
        private void Awake()
        {
            if (longTermMemory == null)
            {
                DontDestroyOnLoad(gameObject);
                longTermMemory = this;
            }
            else if (longTermMemory != this)
            {
                Destroy(gameObject);
            }
        }
        /// <summary>
        /// Each pref is read if present. Otherwise a default is written, so later reads always find
        /// a key.
        /// </summary>
        void Start()
        {
            StopCoroutine(InitialiseCo());
            // InitialiseCo waits 0.2 s of real time, so resolution, display and volume setup
            // happen after the rest of Start has run.
            StartCoroutine(InitialiseCo());
            // Subtitles are stored as 1 for on and anything else for off. A missing key defaults
            // to off and is written as 0.
            if (ZPlayerPrefs.HasKey("SubsOn"))
            {
                if (ZPlayerPrefs.GetInt("SubsOn") == 1) { TheBrain.control.SubsOn = true; }
                else { TheBrain.control.SubsOn = false; }
            }
            else
            {
                ZPlayerPrefs.SetInt("SubsOn", 0);
                TheBrain.control.SubsOn = false;
            }

            if (ZPlayerPrefs.HasKey("RedefineKeys"))
            {
                if (ZPlayerPrefs.GetInt("RedefineKeys") == 0) { ControlTypeDetectScript.controlDetectStatic.KeysAreRedefined = false; }
                else { ControlTypeDetectScript.controlDetectStatic.KeysAreRedefined = true; }
            }
            else { ZPlayerPrefs.SetInt("RedefineKeys", 0); ControlTypeDetectScript.controlDetectStatic.KeysAreRedefined = false; }

            // The key is spelled "AxisSensitivty" in storage, and any other code reading it must
            // use the same spelling. It defaults to 1.
            if (ZPlayerPrefs.HasKey("AxisSensitivty"))
            {
                ControlTypeDetectScript.controlDetectStatic.AxisSensitivity = ZPlayerPrefs.GetFloat("AxisSensitivty");
            }
            else { ZPlayerPrefs.SetFloat("AxisSensitivty", 1); ControlTypeDetectScript.controlDetectStatic.AxisSensitivity = 1; }

            // Prefs hold volumes as linear values from 0 to 1, while the mixers take decibels.
            // Music and SFX are only applied when the master key exists.
            if (ZPlayerPrefs.HasKey("MasterVol"))
            {
                TheBrain.control.MasterMixer.SetFloat("MasterVolume", LinearToDecibel(ZPlayerPrefs.GetFloat("MasterVol")));
                if (ZPlayerPrefs.HasKey("MusicVol"))
                {
                    TheBrain.control.MusicMixer.SetFloat("MusicVolume", LinearToDecibel(ZPlayerPrefs.GetFloat("MusicVol")));
                }
                if (ZPlayerPrefs.HasKey("SFXVol"))
                {
                    TheBrain.control.SFXMixer.SetFloat("SFXVolume", LinearToDecibel(ZPlayerPrefs.GetFloat("SFXVol")));
                }
            }
            else
            {
                // On first run, nothing is in prefs yet. The mixers' current decibel levels are
                // turned into linear values and stored, so 0 dB is stored as 1 and -80 dB as 0.
                float dBValue;
                if (TheBrain.control.MasterMixer.GetFloat("MasterVolume", out dBValue))
                {
                    ZPlayerPrefs.SetFloat("MasterVol", DecibelToLinear(dBValue));
                }
                dBValue = 0;
                if (TheBrain.control.MusicMixer.GetFloat("MusicVolume", out dBValue))
                {
                    ZPlayerPrefs.SetFloat("MusicVol", DecibelToLinear(dBValue));
                }
                dBValue = 0;
                if (TheBrain.control.SFXMixer.GetFloat("SFXVolume", out dBValue))
                {
                    ZPlayerPrefs.SetFloat("SFXVol", DecibelToLinear(dBValue));
                }
            }
        }
        
        /// <summary>
        /// Runs after Awake, so longTermMemory is already set, and only the surviving instance goes
        /// on. CheckForSaves must come first because it sets SteamExtraDataPath and reads the
        /// last-played record that the next two loads depend on.
        /// </summary>
        private void OnEnable()
        {
            if (longTermMemory == this)
            {
                CheckForSaves();
                LoadTelraVanGame();
                LoadKeyMap();
            }
        }
        /// <summary>
        /// Counts existing slot files and sets the flags that say whether Continue is possible.
        /// When saves exist, it reads the last-played record and loads that slot.
        /// </summary>
        public void CheckForSaves()
        {
            NumberOfSaves = 0;
            int n = 0;
            if (TheBrain.control.IsSteamVersion)
            {
                // On Steam builds, each user gets a subfolder named after their Steam ID. It is
                // created if missing so that File.Create does not fail later.
                SteamExtraDataPath = ("/" + SteamUser.GetSteamID().ToString());
                if (!Directory.Exists(Application.persistentDataPath + "/" + SteamUser.GetSteamID()))
                {
                    Directory.CreateDirectory(Application.persistentDataPath + "/" + SteamUser.GetSteamID());
                }
            }
            // Gaps are allowed. For example, files for slots 0 and 2 give NumberOfSaves 2 even
            // though slot 1 is empty.
            for (int i = 0; i < MaxNumberOfSaves; i++)
            {
                if (File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/TelraVan" + i + ".dat"))
                {
                    NumberOfSaves += 1;
                    n += 1;
                }
            }
            if (n > 0)
            {
                SaveGameExists = true;
                TheBrain.control.ReadyToContinue = true;
                StopCoroutine(LastPlayedThenLoadCo());
                // StartCoroutine runs LastPlayedThenLoadCo up to its first yield at once. The
                // record is therefore read here, before OnEnable's own LoadTelraVanGame call.
                StartCoroutine(LastPlayedThenLoadCo());
                Debug.Log(NumberOfSaves + " save games found and _saveCount > 0");
            }
            else
            {
                // With no slot files, slot 0 becomes the target of the next save or load.
                _currentLastSavedGameData.CurrentSaveNumber = 0;
                SaveGameExists = false;
                Debug.Log(NumberOfSaves + " save games found and _saveCount = 0");
            }
        }

        /// <summary>
        /// Reads CurrentSaveData.dat into _currentLastSavedGameData immediately, then loads that
        /// slot again 0.1 s of real time later if any saves were counted.
        /// </summary>
        private IEnumerator LastPlayedThenLoadCo()
        {
            LoadLastPlayedGameData();
            yield return new WaitForSecondsRealtime(0.1f);
            if (NumberOfSaves > 0)
            {
                LoadTelraVanGame();
            }
        }

        #region Save Functions

        /// <summary>
        /// Wraps _currentLastSavedGameData in a LastSavedGameData and writes it to
        /// CurrentSaveData.dat. Both branches produce the same file; the second one deletes the old
        /// file first and logs the slot number.
        /// </summary>
        public void SaveLastPlayedGameData()
        {
            if (!File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/CurrentSaveData.dat"))
            {
                string saveFileTitle = "/CurrentSaveData.dat";
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = File.Create(Application.persistentDataPath + SteamExtraDataPath + "/" + saveFileTitle);
                LastSavedGameData _lastSavedGameData = new LastSavedGameData();
                _lastSavedGameData._lastSavedGameData = _currentLastSavedGameData;
                bf.Serialize(file, _lastSavedGameData);
                file.Close();
            }
            else if (File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/CurrentSaveData.dat"))
            {
                BinaryFormatter bf = new BinaryFormatter();
                File.Delete(Application.persistentDataPath + SteamExtraDataPath + "/CurrentSaveData.dat");
                string saveFileTitle = "/CurrentSaveData.dat";
                FileStream file = File.Create(Application.persistentDataPath + SteamExtraDataPath + "/" + saveFileTitle);
                LastSavedGameData _lastSavedGameData = new LastSavedGameData();
                _lastSavedGameData._lastSavedGameData = _currentLastSavedGameData;
                Debug.Log("Save Last Played Save Number As: " + _currentLastSavedGameData.CurrentSaveNumber);
                bf.Serialize(file, _lastSavedGameData);
                file.Close();
            }
        }

        /// <summary>
        /// If the file is missing, _currentLastSavedGameData is left as it was, so
        /// CurrentSaveNumber keeps its earlier value.
        /// </summary>
        public void LoadLastPlayedGameData()
        {
            if (File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/CurrentSaveData.dat"))
            {
                string saveFileTitle = "/CurrentSaveData.dat";
                BinaryFormatter bf = new BinaryFormatter();
                // The formatter's binder maps the type names stored in the stream to types during
                // Deserialize.
                bf.Binder = new SaveDataBinder();
                FileStream file = File.Open(Application.persistentDataPath + SteamExtraDataPath + "/" + saveFileTitle, FileMode.Open);
                LastSavedGameData _lastSavedGameData = (LastSavedGameData)bf.Deserialize(file);
                file.Close();
                _currentLastSavedGameData = _lastSavedGameData._lastSavedGameData;
            }
            else
            {
                Debug.Log("Could Not Load Last Played Data");
            }
        }

        /// <summary>
        /// Writes TheBrain.control._keyMapDataToSave to TelraVanKeyMap.dat. If the file already
        /// exists, it is deleted and created again.
        /// </summary>
        public void SaveKeyMap()
        {
            Debug.Log("Saving Key Map...");
            if (!File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/TelraVanKeyMap.dat"))
            {
                Debug.Log("/TelraVanKeyMap.dat Not Found - Creating New Key map");
                string saveFileTitle = "/TelraVanKeyMap.dat";
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = File.Create(Application.persistentDataPath + SteamExtraDataPath + saveFileTitle);
                SaveKeyMapData _keyMapToSave = new SaveKeyMapData();
                _keyMapToSave._keyMapDataToSave = TheBrain.control._keyMapDataToSave;
                bf.Serialize(file, _keyMapToSave);
                file.Close();
            }
            else if (File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/TelraVanKeyMap.dat"))
            {
                Debug.Log("/TelraVanKeyMap.dat Found Overwriting Key Map");
                BinaryFormatter bf = new BinaryFormatter();
                File.Delete(Application.persistentDataPath + SteamExtraDataPath + "/TelraVanKeyMap.dat");
                string saveFileTitle = "/TelraVanKeyMap.dat";
                FileStream file = File.Create(Application.persistentDataPath + SteamExtraDataPath + saveFileTitle);
                SaveKeyMapData _keyMapToSave = new SaveKeyMapData();
                _keyMapToSave._keyMapDataToSave = TheBrain.control._keyMapDataToSave;
                bf.Serialize(file, _keyMapToSave);
                file.Close();
            }
        }

        /// <summary>
        /// Loads the key map into TheBrain.control. If no file exists, the current in-memory map is
        /// saved instead, so the next run finds a file.
        /// </summary>
        public void LoadKeyMap()
        {
            Debug.Log("Loading key map...");
            if (File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/TelraVanKeyMap.dat"))
            {
                string saveFileTitle = "/TelraVanKeyMap.dat";
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SaveDataBinder();
                FileStream file = File.Open(Application.persistentDataPath + SteamExtraDataPath + saveFileTitle, FileMode.Open);
                SaveKeyMapData _keyMapToSave = (SaveKeyMapData)bf.Deserialize(file);
                file.Close();
                TheBrain.control._keyMapDataToSave = _keyMapToSave._keyMapDataToSave;
                Debug.Log("LOADED KEY MAP: Found /TelraVanKeyMap.dat");
            }
            else
            {
                Debug.Log("KEY MAP LOAD FAIL: Could Not Find /TelraVanKeyMap.dat");
                SaveKeyMap();
            }
        }


        /// <summary>
        /// Creates a save, then loads it and enters the first level. When saves already exist, the
        /// first free slot is chosen; with none, the current slot number is used, which
        /// CheckForSaves sets to 0.
        /// </summary>
        public void NewSaveGameFromButton()
        {
            if (NumberOfSaves == 0) { SaveTelraVanGame(); }
            else
            {
                _currentLastSavedGameData.CurrentSaveNumber = FindFreeSaveSlotNumber();
                // Runs the slot scan a second time just for the log. No file is written between
                // the two calls, so it reports the same slot.
                Debug.Log("Found Free Slot Number: " + FindFreeSaveSlotNumber());
                SaveTelraVanGame();
            }
            // The coroutine starts at once and runs up to its first yield, loading this slot's
            // data before the flags below are set.
            LoadTelraVanGameASync(_currentLastSavedGameData.CurrentSaveNumber);
            TheBrain.control.ReadyToContinue = true;
            SaveGameExists = true;
            // Stores the new slot as the last played, so Continue goes back to it.
            SaveLastPlayedGameData();
        }

        /// <summary>
        /// Loads whichever slot the last-played record or the latest load left in
        /// CurrentSaveNumber.
        /// </summary>
        public void ContinueGameFromButton()
        {
            LoadTelraVanGameASync(_currentLastSavedGameData.CurrentSaveNumber);
        }

        public void LoadGameFromButton(int saveNumberToLoad)
        {
            LoadTelraVanGameASync(saveNumberToLoad);
        }
        #endregion

        #region PS4 // Switch Save Functions

        public void SavePS4()
        {
        }

        public void LoadPS4()
        {
        }

        public void SaveSwitchSettingsToCache()
        {
        }

        public void SaveSwitch()
        {
        }

        public void LoadSwitchSettings()
        {
        }

        public void LoadSwitch()
        {
        }
        #endregion


        #region Actual Save Functions

        /// <summary>
        /// Copies TheBrain.control._dataToSave into the current slot's file and stamps it with
        /// local date (day/month/year), time and slot number. Only the branch that creates a new
        /// file raises NumberOfSaves and may raise HighestSaveNumber; overwriting leaves both
        /// alone.
        /// </summary>
        public void SaveTelraVanGame()
        {
            Debug.Log("Saving Game...");
            if (!File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/TelraVan" + _currentLastSavedGameData.CurrentSaveNumber + ".dat"))
            {
                Debug.Log("/TelraVan" + _currentLastSavedGameData.CurrentSaveNumber + ".dat Not Found - Creating New Save");
                string saveFileTitle = "/TelraVan" + _currentLastSavedGameData.CurrentSaveNumber + ".dat";
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = File.Create(Application.persistentDataPath + SteamExtraDataPath + saveFileTitle);
                SaveGameData _gameData = new SaveGameData();
                NumberOfSaves += 1;
                TheBrain.control._dataToSave.SaveDate = System.DateTime.Now.ToString("dd/MM/yyyy");
                TheBrain.control._dataToSave.SaveTime = System.DateTime.Now.ToString("HH:mm:ss");
                TheBrain.control._dataToSave.SaveNumber = _currentLastSavedGameData.CurrentSaveNumber;
                // HighestSaveNumber only grows. For example, saving slot 3 when it is 1 makes it
                // 3. It reaches disk only when SaveLastPlayedGameData runs afterwards.
                if(_currentLastSavedGameData.CurrentSaveNumber > _currentLastSavedGameData.HighestSaveNumber)
                {
                    _currentLastSavedGameData.HighestSaveNumber = _currentLastSavedGameData.CurrentSaveNumber;
                }
                _gameData._dataToSave = TheBrain.control._dataToSave;
                bf.Serialize(file, _gameData);
                file.Close();
            }
            else if (File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/TelraVan" + _currentLastSavedGameData.CurrentSaveNumber + ".dat"))
            {
                Debug.Log("/TelraVan" + _currentLastSavedGameData.CurrentSaveNumber + ".dat Found Overwriting Save");
                BinaryFormatter bf = new BinaryFormatter();
                File.Delete(Application.persistentDataPath + SteamExtraDataPath + "/TelraVan" + _currentLastSavedGameData.CurrentSaveNumber + ".dat");
                string saveFileTitle = "/TelraVan" + _currentLastSavedGameData.CurrentSaveNumber + ".dat";
                FileStream file = File.Create(Application.persistentDataPath + SteamExtraDataPath + saveFileTitle);
                SaveGameData _gameData = new SaveGameData();
                TheBrain.control._dataToSave.SaveDate = System.DateTime.Now.ToString("dd/MM/yyyy");
                TheBrain.control._dataToSave.SaveTime = System.DateTime.Now.ToString("HH:mm:ss");
                TheBrain.control._dataToSave.SaveNumber = _currentLastSavedGameData.CurrentSaveNumber;
                _gameData._dataToSave = TheBrain.control._dataToSave;
                bf.Serialize(file, _gameData);
                file.Close();
            }
        }

        /// <summary>
        /// Returns the lowest slot below MaxNumberOfSaves that has no file. With MaxNumberOfSaves
        /// 12 and files 0, 1 and 3, it returns 2.
        /// </summary>
        public int FindFreeSaveSlotNumber()
        {
            bool getNewSaveSlot = false;
            int foundHighestSlotNumber = 0;
            int foundSlotNumber = 0;
            bool foundFreeSlot = false;
            for (int i = 0; i < MaxNumberOfSaves; i++)
            {
                if (File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/TelraVan" + i + ".dat"))
                {
                    foundHighestSlotNumber = i;
                    getNewSaveSlot = true;
                }
                else
                {
                    if (!foundFreeSlot)
                    {
                        foundSlotNumber = i;
                        foundFreeSlot = true;
                    }
                }
            }

            // Every scanned slot has a file, so the slot after the highest is used. With all of 0
            // to 11 present and MaxNumberOfSaves 12, it returns 12.
            if (!foundFreeSlot && getNewSaveSlot)
            {
                foundSlotNumber = foundHighestSlotNumber + 1;
                
            }
            else if (!getNewSaveSlot)
            {
                // No file exists at all. Slot 0 was also the first free slot found, so the result
                // is 0 either way.
                foundSlotNumber = 0;
            }
            return foundSlotNumber;
        }

        /// <summary>
        /// Replaces TheBrain.control._dataToSave with the current slot's file and, on success,
        /// records that slot as last played. A missing file is not treated as an error: the current
        /// in-memory data is saved into that slot instead, creating the file and raising
        /// NumberOfSaves.
        /// </summary>
        public void LoadTelraVanGame()
        {
            Debug.Log("Loading game...");
            if (File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/TelraVan" + _currentLastSavedGameData.CurrentSaveNumber + ".dat"))
            {
                string saveFileTitle = "/TelraVan" + _currentLastSavedGameData.CurrentSaveNumber + ".dat";
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SaveDataBinder();
                FileStream file = File.Open(Application.persistentDataPath + SteamExtraDataPath + saveFileTitle, FileMode.Open);
                SaveGameData _gameData = (SaveGameData)bf.Deserialize(file);
                file.Close();
                TheBrain.control._dataToSave = _gameData._dataToSave;
                Debug.Log("LOADED: Found /TelraVan" + _currentLastSavedGameData.CurrentSaveNumber + ".dat");
                SaveLastPlayedGameData();
            }
            else
            {
                Debug.Log("LOAD FAIL: Could Not Find /TelraVan" + _currentLastSavedGameData.CurrentSaveNumber + ".dat");
                SaveTelraVanGame();
            }
        }

        /// <summary>
        /// Deletes one slot file and stores the slot number, holder and index passed in, in public
        /// fields for other code to read. If the file is missing, nothing changes.
        /// </summary>
        public void DeleteSpecificTelraVanGame(int saveNumberToDelete, SaveHolderScript saveHolderToDelete, int saveHolderIndexToDelete)
        {
            if (File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/TelraVan" + saveNumberToDelete + ".dat"))
            {
                File.Delete(Application.persistentDataPath + SteamExtraDataPath + "/TelraVan" + saveNumberToDelete + ".dat");
                SaveNumberJustDeleted = saveNumberToDelete;
                SaveHolderToDelete = saveHolderToDelete;
                SaveHolderToDeleteIndexInList = saveHolderIndexToDelete;
                NumberOfSaves -= 1;
                // Once the last slot is gone, the last-played record is removed as well, and
                // Continue is disabled.
                if (NumberOfSaves == 0)
                {
                    if (File.Exists(Application.persistentDataPath + SteamExtraDataPath + "/CurrentSaveData.dat"))
                    {
                        File.Delete(Application.persistentDataPath + SteamExtraDataPath + "/CurrentSaveData.dat");
                    }
                    SaveGameExists = false;
                    TheBrain.control.ReadyToContinue = false;
                }
                Debug.Log("/TelraVan" + saveNumberToDelete + ".dat found and deleted");
            }
        }
        #endregion


        #region Load ASync Game


        /// <summary>
        /// Restarts the load-and-enter coroutine for the given slot.
        /// </summary>
        public void LoadTelraVanGameASync(int saveNumberToLoad)
        {
            StopCoroutine("LoadTelraVanGameASyncCo");
            StartCoroutine(LoadTelraVanGameASyncCo(saveNumberToLoad));
        }

        /// <summary>
        /// Same as LoadTelraVanGameASync, with slot 0.
        /// </summary>
        public void LoadSwitchTelraVanGameASync()
        {
            StopCoroutine("LoadTelraVanGameASyncCo");
            StartCoroutine(LoadTelraVanGameASyncCo(0));
        }

        /// <summary>
        /// Same as LoadTelraVanGameASync, with slot 1.
        /// </summary>
        public void LoadDataThenLoadSwitchTelraVanGameASync()
        {
            StopCoroutine("LoadTelraVanGameASyncCo");
            StartCoroutine(LoadTelraVanGameASyncCo(1));
        }

        /// <summary>
        /// Same as LoadTelraVanGameASync, with slot 0.
        /// </summary>
        public void LoadPS4TelraVanGameASync()
        {
            StopCoroutine("LoadTelraVanGameASyncCo");
            StartCoroutine(LoadTelraVanGameASyncCo(0));
        }

        /// <summary>
        /// Same as LoadTelraVanGameASync, with slot 1.
        /// </summary>
        public void LoadDataThenLoadPS4TelraVanGameASync()
        {
            StopCoroutine("LoadTelraVanGameASyncCo");
            StartCoroutine(LoadTelraVanGameASyncCo(1));
        }

        /// <summary>
        /// Shows the loading screen with an empty bar, loads the slot's data straight away, waits
        /// 0.2 s of real time, then streams in the scene numbered
        /// TheBrain.control.FirstLevelSceneNumber.
        /// </summary>
        IEnumerator LoadTelraVanGameASyncCo(int saveNumberToLoad)
        {
            fillTargetLoadingBar = 0;
            LoadingAnimator.SetBool("GetReady", false);
            TheBrain.control.LoadingScreenUIGO.SetActive(true);
            LoadingCanvasGroup.alpha = 1.0f;

            // Must be set before LoadTelraVanGame, which reads this slot and then writes it as the
            // last played.
            _currentLastSavedGameData.CurrentSaveNumber = saveNumberToLoad;

            LoadTelraVanGame();
            yield return new WaitForSecondsRealtime(0.2f);
            LoadLevelASync(TheBrain.control.FirstLevelSceneNumber, ASO);
        }

        #endregion


        #region Load ASync Level

        public void LoadLevelASync(int levelNumberToLoad, AsyncOperation ASO)
        {
            StopCoroutine("LoadLevelCo");
            StartCoroutine(LoadLevelASyncCo(levelNumberToLoad, ASO));
        }


        /// <summary>
        /// Streams a scene behind the loading screen and activates it only once the bar is full and
        /// the GetReady animation has had LoadCompleteDelay seconds to play.
        /// </summary>
        IEnumerator LoadLevelASyncCo(int levelNumberToLoad, AsyncOperation ASO)
        {
            LoadingAnimator.SetBool("GetReady", false);
            fillTargetLoadingBar = 0;
            // The screen may already be showing from LoadTelraVanGameASyncCo, so it is turned on
            // and made opaque only when inactive.
            if (!TheBrain.control.LoadingScreenUIGO.activeSelf) 
            {
                TheBrain.control.LoadingScreenUIGO.SetActive(true);
                LoadingCanvasGroup.alpha = 1.0f;
            }
            ASO = SceneManager.LoadSceneAsync(levelNumberToLoad, LoadSceneMode.Single);
            // With activation held back, the operation's progress stops at 0.9 until activation is
            // allowed. That is why the loop below ends at 0.9 rather than 1.
            ASO.allowSceneActivation = false;
            // Time.timeScale is forced to 1 here and on every frame of the loop, so scaled-time
            // effects such as the bar fill keep running even if the game was paused.
            Time.timeScale = 1;

            while (ASO.progress < 0.9f)
            {
                Time.timeScale = 1;
                fillTargetLoadingBar = ASO.progress;
                yield return null;
            }

            // After 0.9 the target jumps to full, and the coroutine waits until the displayed fill
            // matches it exactly.
            fillTargetLoadingBar = 1.0f;
            while (LoadingProgressBarImage.fillAmount != fillTargetLoadingBar)
            {
                yield return null;
            }
            LoadingAnimator.SetBool("GetReady", true);
            yield return new WaitForSecondsRealtime(LoadCompleteDelay);
            Time.timeScale = 1;
            TheBrain.control.IsPaused = false;
            // Unpauses and lets the scene switch. LoadSceneMode.Single unloads the current scenes,
            // while this object survives because of DontDestroyOnLoad.
            ASO.allowSceneActivation = true;
        }

        #endregion


        #region Initialise Rewired and Sound




        /// <summary>
        /// Converts a 0 to 1 gain to decibels as 20·log10(linear). For example, 0.5 gives about
        /// -6.02 dB, values of 0 or below give the -80 dB floor, and values of 1 or more give 0 dB.
        /// </summary>
        public float LinearToDecibel(float linear)
        {
            float dB;

            if (linear > 0 && linear < 1)
                dB = 20.0f * Mathf.Log10(linear);
            else if (linear <= 0)
                dB = -80.0f;
            else
                dB = 0.0f;

            return dB;
        }

        /// <summary>
        /// Inverse of LinearToDecibel: 10^(dB/20). For example, -6.02 dB gives about 0.5, -80 dB or
        /// lower gives 0, and 0 dB or higher gives 1. A round trip through both methods sends
        /// 0.0001 to -80 dB and back to 0.
        /// </summary>
        public float DecibelToLinear(float dB)
        {
            float linear;
            if (dB > -80f && dB < 0)
                linear = Mathf.Pow(10.0f, dB / 20.0f);
            else if (dB <= -80)
                linear = 0;
            else
                linear = 1;

            return linear;
        }

        /// <summary>
        /// Same logic as the volume block in Start. It runs again from InitialiseCo after the 0.2 s
        /// wait, reapplying stored volumes to the mixers.
        /// </summary>
        void SetUpVolumes()
        {
            if (ZPlayerPrefs.HasKey("MasterVol"))
            {
                TheBrain.control.MasterMixer.SetFloat("MasterVolume", LinearToDecibel(ZPlayerPrefs.GetFloat("MasterVol")));
                if (ZPlayerPrefs.HasKey("MusicVol"))
                {
                    TheBrain.control.MusicMixer.SetFloat("MusicVolume", LinearToDecibel(ZPlayerPrefs.GetFloat("MusicVol")));
                }
                if (ZPlayerPrefs.HasKey("SFXVol"))
                {
                    TheBrain.control.SFXMixer.SetFloat("SFXVolume", LinearToDecibel(ZPlayerPrefs.GetFloat("SFXVol")));
                }
            }
            else
            {
                float dBValue;
                if (TheBrain.control.MasterMixer.GetFloat("MasterVolume", out dBValue))
                {
                    ZPlayerPrefs.SetFloat("MasterVol", DecibelToLinear(dBValue));
                }
                dBValue = 0;
                if (TheBrain.control.MusicMixer.GetFloat("MusicVolume", out dBValue))
                {
                    ZPlayerPrefs.SetFloat("MusicVol", DecibelToLinear(dBValue));
                }
                dBValue = 0;
                if (TheBrain.control.SFXMixer.GetFloat("SFXVolume", out dBValue))
                {
                    ZPlayerPrefs.SetFloat("SFXVol", DecibelToLinear(dBValue));
                }
            }
        }

        /// <summary>
        /// Reads each mixer's current decibel level and stores it as a linear value. A mixer whose
        /// parameter cannot be read keeps its old pref.
        /// </summary>
        public void SaveVolume()
        {
            float dBValue;
            if (TheBrain.control.MasterMixer.GetFloat("MasterVolume", out dBValue))
            {
                ZPlayerPrefs.SetFloat("MasterVol", DecibelToLinear(dBValue));
            }
            dBValue = 0;

            if (TheBrain.control.MusicMixer.GetFloat("MusicVolume", out dBValue))
            {
                ZPlayerPrefs.SetFloat("MusicVol", DecibelToLinear(dBValue));
            }
            dBValue = 0;

            if (TheBrain.control.SFXMixer.GetFloat("SFXVolume", out dBValue))
            {
                ZPlayerPrefs.SetFloat("SFXVol", DecibelToLinear(dBValue));
            }
        }

        /// <summary>
        /// Walks Screen.resolutions from last to first to find the mode with the largest width plus
        /// height. On ties, the first one met keeps the record. It then refreshes the frame-rate
        /// list.
        /// </summary>
        public void SetNewResolutionList()
        {
            int m_LastWidth = 0, m_LastHeight = 0, m_MaxRes = 0;
            for (int i = Screen.resolutions.Length - 1; i > -1; i--)
            {
                if (m_LastWidth != Screen.resolutions[i].width || m_LastHeight != Screen.resolutions[i].height)
                {
                    resolutionsList.Insert(resolutionsList.Count, Screen.resolutions[i]);
                    if ((Screen.resolutions[i].width + Screen.resolutions[i].height) > m_MaxRes)
                    {
                        MaxResSupported = Screen.resolutions[i].width + Screen.resolutions[i].height;
                        MaxResWidth = Screen.resolutions[i].width;
                        MaxResHeight = Screen.resolutions[i].height;
                        m_MaxRes = (Screen.resolutions[i].width + Screen.resolutions[i].height);
                    }
                }
            }

            SetNewFrameRatesSupportedList();

            // The entries appended in the loop above are cleared here, so only the MaxRes fields
            // carry over from it.
            resolutionsList.Clear();
            // Copies just width and height into new Resolution values, so modes that differ only
            // by refresh rate become equal. Distinct then keeps one, so 1920x1080 at 60 Hz and at
            // 144 Hz become one entry.
            resolutionsList = Screen.resolutions.Select(resolution => new Resolution { width = resolution.width, height = resolution.height }).Distinct().ToList();
        }

        /// <summary>
        /// Builds the frame-rate choices from the display modes' refresh rates and checks that the
        /// saved FrameRate is among them. If it is not, FrameRate is reset to the first entry.
        /// </summary>
        public void SetNewFrameRatesSupportedList()
        {
            FrameRatesSupportedList.Clear();
            int prevFrameRate = 0;
            bool _frameRateSet = false;
            for (int i = Screen.resolutions.Length - 1; i > -1; i--)
            {
                // Only consecutive repeats are skipped. For example, scanned rates 60, 60, 144, 60
                // give the list 60, 144, 60.
                if (prevFrameRate != Screen.resolutions[i].refreshRate)
                {
                    FrameRatesSupportedList.Insert(FrameRatesSupportedList.Count, Screen.resolutions[i].refreshRate);
                    if ((Screen.resolutions[i].refreshRate) > prevFrameRate)
                    {
                        MaxFrameRateSupported = Screen.resolutions[i].refreshRate;
                    }
                    prevFrameRate = Screen.resolutions[i].refreshRate;
                }
                // The saved rate is written back to prefs once, on its first match with any mode.
                if (TheBrain.control._gameSettings.FrameRate == Screen.resolutions[i].refreshRate)
                {
                    if (!_frameRateSet)
                    {
                        _frameRateSet = true;
                        ZPlayerPrefs.SetInt("FrameRate", TheBrain.control._gameSettings.FrameRate);
                    }
                }
            }

            // If 60 is offered but 30 is not, 30 is put at the front. The break right after the
            // Insert is needed, because changing a List while foreach enumerates it throws on the
            // next step.
            foreach (var frameRate in FrameRatesSupportedList)
            {
                if (frameRate == 60)
                {
                    bool _found = false;
                    for (int i = 0; i < FrameRatesSupportedList.Count; i++)
                    {
                        if (FrameRatesSupportedList[i] == 30)
                        {
                            _found = true;
                            break;
                        }
                    }
                    if (_found) { break; }
                    else
                    {
                        FrameRatesSupportedList.Insert(0, 30);
                        break;
                    }
                }
            }

            // 0 always goes to index 0, so a saved rate that matched no mode falls back to 0. For
            // example, 60 and 144 become 0, 30, 60, 144.
            FrameRatesSupportedList.Insert(0, 0);
            if (!_frameRateSet)
            {
                TheBrain.control._gameSettings.FrameRate = FrameRatesSupportedList[0];
                ZPlayerPrefs.SetInt("FrameRate", TheBrain.control._gameSettings.FrameRate);
            }
            for (int i = 0; i < FrameRatesSupportedList.Count; i++)
            {
                Debug.Log("Framerate List: " + FrameRatesSupportedList[i]);
            }
        }

        /// <summary>
        /// Reads the vibration and co-op drop-in flags, where 1 means on. When a key is missing, it
        /// defaults to on and writes 1.
        /// </summary>
        public void SetUpVibrationAndCoopDropIn()
        {
            if (ZPlayerPrefs.HasKey("VibrationOn"))
            {
                if (ZPlayerPrefs.GetInt("VibrationOn") == 1) { TheBrain.control._gameSettings.VibrationOn = true; }
                else { TheBrain.control._gameSettings.VibrationOn = false; }
            }
            else
            {
                TheBrain.control._gameSettings.VibrationOn = true;
                ZPlayerPrefs.SetInt("VibrationOn", 1);
            }

            if (ZPlayerPrefs.HasKey("CoopDropIn"))
            {
                if (ZPlayerPrefs.GetInt("CoopDropIn") == 1) { TheBrain.control._gameSettings.AllowCoopDropIn = true; }
                else { TheBrain.control._gameSettings.AllowCoopDropIn = false; }
            }
            else
            {
                TheBrain.control._gameSettings.AllowCoopDropIn = true;
                ZPlayerPrefs.SetInt("CoopDropIn", 1);
            }
        }

        /// <summary>
        /// Joins the numbers with no separator, so 30 and 60 become "3060" and an empty list gives
        /// an empty string.
        /// </summary>
        public string ToString(List<int> list)
        {
            string str = "";
            foreach (int i in list)
            {
                str += i.ToString();
            }
            return str;
        }
        /// <summary>
        /// Checks that 0, 30 and 60 are all in FrameRatesSupportedList, appending each missing one
        /// after a 0.1 s real-time wait, then sorts the list in ascending order.
        /// </summary>
        IEnumerator SetFrameRatesNowCo()
        {
            bool _found0FPS = false, _found30FPS = false, _found60FPS = false;
            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < FrameRatesSupportedList.Count; i++)
            {
                if (FrameRatesSupportedList[i] == 0) { _found0FPS = true; }
                if (FrameRatesSupportedList[i] == 30) { _found30FPS = true; }
                if (FrameRatesSupportedList[i] == 60) { _found60FPS = true; }
                if (_found0FPS && _found30FPS && _found60FPS)
                {
                    break;
                }
            }
            if (!_found0FPS) { yield return new WaitForSecondsRealtime(0.1f); FrameRatesSupportedList.Insert(FrameRatesSupportedList.Count, 0); }
            if (!_found30FPS) { yield return new WaitForSecondsRealtime(0.1f); FrameRatesSupportedList.Insert(FrameRatesSupportedList.Count, 30); }
            if (!_found60FPS) { yield return new WaitForSecondsRealtime(0.1f); FrameRatesSupportedList.Insert(FrameRatesSupportedList.Count, 60); }
            yield return new WaitForSecondsRealtime(0.1f); FrameRatesSupportedList.Sort();
        }

        /// <summary>
        /// Waits 0.2 s of real time before applying display settings, then applies volumes whether
        /// or not the display setup ran.
        /// </summary>
        IEnumerator InitialiseCo()
        {
            yield return new WaitForSecondsRealtime(0.2f);
            if (longTermMemory != null)
            {
                initialiseSettings();
            }
            SetUpVolumes();
        }

        /// <summary>
        /// On first run, the marker key GraphicsSet is absent: defaults are applied and written,
        /// then the marker is set, so later runs go through LoadSettings instead.
        /// Screen.resolutions must be non-empty, since entry 0 of the list is read.
        /// </summary>
        void initialiseSettings()
        {
            int m_LastWidth = 0, m_LastHeight = 0, m_MaxRes = 0;

            resolutionsList.Clear();

            SetUpVibrationAndCoopDropIn();

            // The loop walks backwards, so resolutionsList[0] becomes the last entry of
            // Screen.resolutions. That entry is the default resolution applied below.
            for (int i = Screen.resolutions.Length - 1; i > -1; i--)
            {
                if (m_LastWidth != Screen.resolutions[i].width || m_LastHeight != Screen.resolutions[i].height)
                {
                    resolutionsList.Insert(resolutionsList.Count, Screen.resolutions[i]);
                    if ((Screen.resolutions[i].width + Screen.resolutions[i].height) > m_MaxRes)
                    {
                        MaxResSupported = Screen.resolutions[i].width + Screen.resolutions[i].height;
                        MaxResWidth = Screen.resolutions[i].width;
                        MaxResHeight = Screen.resolutions[i].height;
                        m_MaxRes = (Screen.resolutions[i].width + Screen.resolutions[i].height);
                    }
                }
            }
            for (int i = 0; i < Display.displays.Length; i++)
            {
                displaysList.Insert(displaysList.Count, Display.displays[i]);
            }

            if (!ZPlayerPrefs.HasKey("GraphicsSet"))
            {
                Debug.Log("GraphicsNotSet");

                Screen.SetResolution(resolutionsList[0].width, resolutionsList[0].height, true);
                TheBrain.control._gameSettings.DesiredScreenWidth = resolutionsList[0].width;
                TheBrain.control._gameSettings.DesiredScreenHeight = resolutionsList[0].height;
                TheBrain.control._gameSettings.VSyncOn = true;
                TheBrain.control._gameSettings.VSyncLevel = 1;
                TheBrain.control._gameSettings.IsFullScreen = true;
                TheBrain.control._gameSettings.DisplayNumber = 1;
                TheBrain.control._gameSettings.AALevel = 0;
                TheBrain.control._gameSettings.AFOn = true;
                TheBrain.control._gameSettings.FrameRate = 60;
                
                SetAAandAF();
                SetDisplay();
                // Runs after FrameRate is set to 60, so 60 is kept if any display mode offers it.
                SetNewFrameRatesSupportedList();                               
                Application.targetFrameRate = 60;
                QualitySettings.vSyncCount = 1;

                // Replaces the backwards-built list with distinct width and height pairs, the same
                // form LoadSettings and LookForResolution use.
                resolutionsList = Screen.resolutions.Select(resolution => new Resolution { width = resolution.width, height = resolution.height }).Distinct().ToList();
                ZPlayerPrefs.SetInt("VSyncOn", 1);
                ZPlayerPrefs.SetInt("VSyncLevel", 1);
                ZPlayerPrefs.SetInt("ScreenWidth", TheBrain.control._gameSettings.DesiredScreenWidth);
                ZPlayerPrefs.SetInt("ScreenHeight", TheBrain.control._gameSettings.DesiredScreenHeight);
                ZPlayerPrefs.SetInt("FrameRate", 60);
                ZPlayerPrefs.SetInt("AFOn", 1);
                ZPlayerPrefs.SetInt("AALevel", 0);
                ZPlayerPrefs.SetInt("DisplayNumber", 1);
                ZPlayerPrefs.SetInt("IsFullScreen", 1);
                ZPlayerPrefs.SetInt("GraphicsSet", 1);
                Debug.Log("AFOn2 = " + TheBrain.control._gameSettings.AFOn + " PPref of AFOn2 = " + ZPlayerPrefs.GetInt("AFOn").ToString());
            }
            else
            {
                Debug.Log("GraphicsAlreadySet");
                LoadSettings();
            }
        }

        /// <summary>
        /// Restores the stored graphics settings into TheBrain.control._gameSettings and applies
        /// them. Order matters: the resolution list is rebuilt before LookForResolution searches
        /// it.
        /// </summary>
        void LoadSettings()
        {
            resolutionsList = Screen.resolutions.Select(resolution => new Resolution { width = resolution.width, height = resolution.height }).Distinct().ToList();
            
            if (ZPlayerPrefs.GetInt("IsFullScreen") == 1) { TheBrain.control._gameSettings.IsFullScreen = true; }
            else { TheBrain.control._gameSettings.IsFullScreen = false; }
            LookForResolution(ZPlayerPrefs.GetInt("ScreenWidth"), ZPlayerPrefs.GetInt("ScreenHeight"));
            // With a single display, a stored display number is ignored and reset to 1.
            if (Display.displays.Length == 1)
            {
                TheBrain.control._gameSettings.DisplayNumber = 1;
                ZPlayerPrefs.SetInt("DisplayNumber", 1);
            }
            else { TheBrain.control._gameSettings.DisplayNumber = ZPlayerPrefs.GetInt("DisplayNumber"); }
            TheBrain.control._gameSettings.AALevel = ZPlayerPrefs.GetInt("AALevel");
            if (ZPlayerPrefs.GetInt("AFOn") == 1) { TheBrain.control._gameSettings.AFOn = true; }
            else { TheBrain.control._gameSettings.AFOn = false; }
            if (ZPlayerPrefs.GetInt("VSyncOn") == 1) { TheBrain.control._gameSettings.VSyncOn = true; }
            else { TheBrain.control._gameSettings.VSyncOn = false; }
            TheBrain.control._gameSettings.VSyncLevel = ZPlayerPrefs.GetInt("VSyncLevel");
            TheBrain.control._gameSettings.FrameRate = ZPlayerPrefs.GetInt("FrameRate");
            SetAAandAF();
            SetDisplay();
            // SetVSyncLevel's coroutine runs its switch at once, so VSyncOn ends up derived from
            // VSyncLevel, overriding the VSyncOn pref read above.
            SetVSyncLevel();
            SetNewFrameRatesSupportedList();
            // Uses FrameRate after SetNewFrameRatesSupportedList, which may have reset it to 0.
            Application.targetFrameRate = TheBrain.control._gameSettings.FrameRate;
        }

        /// <summary>
        /// Applies the requested size only if an exact width and height pair is in resolutionsList.
        /// Otherwise it falls back to the list's first entry and writes that size back to prefs.
        /// For example, a stored 2560x1440 on a display without that mode falls back.
        /// </summary>
        void LookForResolution(int _desiredScreenWidth, int _desiredScreenHeight)
        {
            bool _found = false;
            for (int i = 0; i < resolutionsList.Count; i++)
            {
                if (resolutionsList[i].width == _desiredScreenWidth)
                {
                    if (resolutionsList[i].height == _desiredScreenHeight)
                    {
                        TheBrain.control._gameSettings.DesiredScreenWidth = _desiredScreenWidth;
                        TheBrain.control._gameSettings.DesiredScreenHeight = _desiredScreenHeight;
                        SetScreenResolution();
                        _found = true;
                        break;
                    }
                }
            }
            if (!_found)
            {
                Screen.SetResolution(resolutionsList[0].width, resolutionsList[0].height, ZPlayerPrefs.GetInt("IsFullScreen") == 1 ? true : false);
                TheBrain.control._gameSettings.DesiredScreenWidth = resolutionsList[0].width;
                TheBrain.control._gameSettings.DesiredScreenHeight = resolutionsList[0].height;
                ZPlayerPrefs.SetInt("ScreenWidth", TheBrain.control._gameSettings.DesiredScreenWidth);
                ZPlayerPrefs.SetInt("ScreenHeight", TheBrain.control._gameSettings.DesiredScreenHeight);
            }
        }

        /// <summary>
        /// Only 0, 2, 4 and 8 pass through as multisample counts; any other level, such as 3, turns
        /// anti-aliasing off.
        /// </summary>
        public void SetAA()
        {
            switch (TheBrain.control._gameSettings.AALevel)
            {
                case 0:
                    QualitySettings.antiAliasing = 0;
                    break;
                case 2:
                    QualitySettings.antiAliasing = 2;
                    break;
                case 4:
                    QualitySettings.antiAliasing = 4;
                    break;
                case 8:
                    QualitySettings.antiAliasing = 8;
                    break;
                default:
                    QualitySettings.antiAliasing = 0;
                    break;
            }
        }

        public void SetAF()
        {
            if (TheBrain.control._gameSettings.AFOn) { QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable; }
            else { QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable; }
        }

        public void SetAAandAF()
        {
            SetAA();
            SetAF();
        }

        /// <summary>
        /// Switching monitors is only attempted when more than one display exists.
        /// </summary>
        public void SetDisplay()
        {
            if (Display.displays.Length > 1)
            {
                StopCoroutine(SetDisplayCo());
                StartCoroutine(SetDisplayCo());
            }
        }

        /// <summary>
        /// DisplayNumber counts from 1 while the stored monitor index counts from 0, so
        /// DisplayNumber 2 is compared with index 1. On a change, it stores the index, rebuilds the
        /// resolution data, sets 800x600 for one frame, then applies the largest mode found.
        /// </summary>
        IEnumerator SetDisplayCo()
        {
            if (ZPlayerPrefs.GetInt("UnitySelectMonitor") != TheBrain.control._gameSettings.DisplayNumber - 1)
            {
                ZPlayerPrefs.SetInt("UnitySelectMonitor", TheBrain.control._gameSettings.DisplayNumber - 1);
                SetNewResolutionList();
                yield return new WaitForSeconds(0.01f);
                Screen.SetResolution(800, 600, TheBrain.control._gameSettings.IsFullScreen);
                yield return null;
                LookForResolution(MaxResWidth, MaxResHeight);
            }
            yield return null;
        }

        public void SetScreenResolution()
        {
            StopCoroutine(SetScreenResolutionCo());
            StartCoroutine(SetScreenResolutionCo());
        }

        /// <summary>
        /// Applies the desired width, height and full-screen flag from _gameSettings in one call.
        /// </summary>
        IEnumerator SetScreenResolutionCo()
        {
            Screen.SetResolution(TheBrain.control._gameSettings.DesiredScreenWidth,
                TheBrain.control._gameSettings.DesiredScreenHeight, TheBrain.control._gameSettings.IsFullScreen);
            yield return null;
        }

        public void SetFrameRate()
        {
            StopCoroutine(SetFrameRateCo());
            StartCoroutine(SetFrameRateCo());
        }

        /// <summary>
        /// With VSync on, level 2 caps the frame rate at 30 and level 1 at 60, while any other
        /// level leaves the target unchanged. With VSync off, the chosen FrameRate is used.
        /// </summary>
        IEnumerator SetFrameRateCo()
        {
            if (TheBrain.control._gameSettings.VSyncOn)
            {
                if (TheBrain.control._gameSettings.VSyncLevel == 2) { Application.targetFrameRate = 30; }
                else if (TheBrain.control._gameSettings.VSyncLevel == 1) { Application.targetFrameRate = 60; }
            }
            else
            {
                Application.targetFrameRate = TheBrain.control._gameSettings.FrameRate;
            }
            yield return null;
        }

        public void SetVSyncLevel()
        {
            StopCoroutine(SetVSyncLevelCo());
            StartCoroutine(SetVSyncLevelCo());
        }

        /// <summary>
        /// Levels 1 and 2 set that many vertical blanks per frame and mark VSync on. Level 0 and
        /// any unknown level turn it off.
        /// </summary>
        IEnumerator SetVSyncLevelCo()
        {
            switch (TheBrain.control._gameSettings.VSyncLevel)
            {
                case 0:
                    QualitySettings.vSyncCount = 0;
                    TheBrain.control._gameSettings.VSyncOn = false;
                    break;
                case 2:
                    QualitySettings.vSyncCount = 2;
                    TheBrain.control._gameSettings.VSyncOn = true;
                    break;
                case 1:
                    QualitySettings.vSyncCount = 1;
                    TheBrain.control._gameSettings.VSyncOn = true;
                    break;
                default:
                    QualitySettings.vSyncCount = 0;
                    TheBrain.control._gameSettings.VSyncOn = false;
                    break;
            }

            yield return null;
        }

        #endregion
    }
}
