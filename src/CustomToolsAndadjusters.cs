/*
 * Plain data containers that Unity can serialize: value pairs, game settings, a save record with
 * its default values, per-language string tables, per-voice audio clip sets, and small records for
 * achievements, challenges, messages, leaderboard rank changes and key-map names. Apart from a few
 * constructors that copy arguments or set defaults, nothing here has behaviour, so every rule
 * about valid values has to be kept by the code that fills these objects. DataToSave is the
 * centre: its constructor creates a PlayerUnlocks and a PlayerStats and fills four bool lists to
 * fixed lengths for a fresh save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rewired;

namespace TelraVan
{
    /// <summary>
    /// A pair of strings stored as one serializable field. The parameterless constructor sets
    /// nothing, so both fields stay null until a caller or the serializer fills them. DoubleBool,
    /// DoubleInt, DoubleTransform and BoolString below follow the same two-constructor pattern.
    /// </summary>
    [System.Serializable]
    public class DoubleString
    {
        public string String1;
        public string String2;

        public DoubleString() {}
        public DoubleString(string string1, string string2)
        {
            String1 = string1;
            String2 = string2;
        }
    }

    [System.Serializable]
    public class DoubleBool
    {
        public bool Bool1;
        public bool Bool2;

        public DoubleBool() {}
        public DoubleBool(bool bool1, bool bool2)
        {
            Bool1 = bool1;
            Bool2 = bool2;
        }
    }

    [System.Serializable]
    public class DoubleInt
    {
        public int Int1;
        public int Int2;

        public DoubleInt() {}
        public DoubleInt(int int1, int int2)
        {
            Int1 = int1;
            Int2 = int2;
        }
    }

    /// <summary>
    /// Holds two Transform references, a start and an end. Both are references to scene objects,
    /// not copies of a position, so reading them later reflects wherever those objects have moved.
    /// </summary>
    [System.Serializable]
    public class DoubleTransform
    {
        public Transform StartTransform;
        public Transform EndTransform;

        public DoubleTransform() {}
        public DoubleTransform(Transform startTransform, Transform endTransform)
        {
            StartTransform = startTransform;
            EndTransform = endTransform;
        }
    }

    [System.Serializable]
    public class BoolString
    {
        public bool Bool1;
        public string String1;

        public BoolString() {}
        public BoolString(bool bool1, string string1)
        {
            Bool1 = bool1;
            String1 = string1;
        }
    }

    /// <summary>
    /// Declares no fields, so serializing it stores no data. DataToSave still creates an instance,
    /// so PlayerStatsCurrent is never null in a freshly constructed save.
    /// </summary>
    [System.Serializable]
    public class PlayerStats
    {
    }

    /// <summary>
    /// Pairs an achievement's number, ID, name and description with two sprites. Nothing here
    /// checks that AchievementNumber matches a position in DataToSave.AchievementCompletedList.
    /// </summary>
    [System.Serializable]
    public class AchievementGeneral
    {
        public int AchievementNumber;
        public string AchievementID;
        public string AchievementName;
        public string AchievementDescription;
        public Sprite AchievementSprite;
        public Sprite AchievementSpriteBW;
    }

    /// <summary>
    /// The Header, Tooltip and Space attributes only shape how these fields appear in the Unity
    /// inspector. No code here validates the values; for example, the screen width and height
    /// accept any int.
    /// </summary>
    [System.Serializable]
    public class GameSettings
    {
        //Graphics''''''''''''''
        [Header("Graphics Settings")]
        public int FrameRate;
        [Tooltip("Screen width in pixels")]
        public int DesiredScreenWidth;
        [Tooltip("Screen height in pixels")]
        public int DesiredScreenHeight;
        public bool IsFullScreen;
        public bool VSyncOn;
        public int VSyncLevel;
        public int AALevel;
        public bool AFOn;
        public int DisplayNumber;

        //Audio''''''''''''''''
        [Header("Audio Settings"), Space(5)]
        [Range(-80, 0)] public float MasterVolume;
        /// <summary>
        /// Range limits the inspector slider for each of the three volumes to -80 through 0. A
        /// value assigned from code is not clamped, so anything reading these fields can still
        /// receive a value outside that range.
        /// </summary>
        [Range(-80, 0)] public float SoundFXVolume;
        [Range(-80, 0)] public float MusicVolume;

        //Controls'''''''''''''
        [Header("Control Settings"), Space(5)]
        public bool AllowCoopDropIn;
        public bool VibrationOn;
        
        //UI''''''''''''''''''''
        [Header("UI Settings"), Space(5)]
        public bool ShowDamageHealthFloatingText;
        public bool ShowAllOtherFloatingText;
        
    }

    /// <summary>
    /// The record that holds player progress and preferences. SaveDate and SaveTime are plain
    /// strings with no format enforced here.
    /// </summary>
    [System.Serializable]
    public class DataToSave
    {
        public string SaveDate;
        public string SaveTime;
        public int SaveNumber;
        public bool LangauageHasBeenSet;


        //player progress
        public PlayerUnlocks UnlockedStuff;
        public PlayerStats PlayerStatsCurrent;
        public int Credits;
        public int HiScoreProtectMother;
        public int HiScoreSurvival;
        public int HiScoreToTheDeath;
        public int HiScoreCoopProtectMother;
        public int HiScoreCoopSurvival;
        public int LongestSuvivalPlayTime;
        public int LongestProtectMotherPlayTime;
        public int TotalPlayTime;
        public int LastUsedP1Ship;
        public int LastUsedP2Ship;
        public int LastPlayedMode;
        public int P1Voice;
        public int P2Voice;
        public int LastMatchLength;
        //Language
        public int LanguageType;
        
        //lists
        public List<bool> ShipUnlockedList = new List<bool>();
        /// <summary>
        /// All four lists are created empty by their field initializers, which run before the
        /// constructor body. The constructor loops therefore append to empty lists and produce
        /// exact lengths.
        /// </summary>
        public List<bool> ChallengeCompletedList = new List<bool>();
        public List<bool> AchievementCompletedList = new List<bool>();
        public List<bool> EnemiesSeenList = new List<bool>();

        public float VoiceVolume;

        /// <summary>
        /// Sets the defaults for a brand-new save. Most assignments repeat the C# default of 0 or
        /// false. The values that differ are P1Voice 1, P2Voice 3, LastMatchLength 3 and
        /// VoiceVolume 1.
        /// </summary>
        public DataToSave()
        {
            UnlockedStuff = new PlayerUnlocks();
            PlayerStatsCurrent = new PlayerStats();
            LastUsedP1Ship = 0;
            LastUsedP2Ship = 0;
            LastPlayedMode = 0;
            HiScoreProtectMother = 0;
            HiScoreSurvival = 0;
            HiScoreToTheDeath = 0;
            HiScoreCoopProtectMother = 0;
            HiScoreCoopSurvival = 0;
            LongestSuvivalPlayTime = 0;
            LongestProtectMotherPlayTime = 0;
            TotalPlayTime = 0;
            P1Voice = 1;
            P2Voice = 3;
            LastMatchLength = 3;
            LanguageType = 0;
            LangauageHasBeenSet = false;
            VoiceVolume = 1;

            // Produces 10 entries with only index 0 true, so a fresh save reads [true, false,
            // false, …, false]: exactly one unlocked entry. LastUsedP1Ship and LastUsedP2Ship
            // default to 0, the one true index.
            for (int i = 0; i < 10; i++)
            {
                if(i == 0){ShipUnlockedList.Add(true);}
                else{ShipUnlockedList.Add(false);}
            }
            Credits = 0;
            // Produces 21 false entries, so for a fresh save valid indices are 0 to 20 and index
            // 21 would be out of range. The next two loops likewise produce 23 and 18 false
            // entries.
            for (int i = 0; i < 21; i++)
            {
                ChallengeCompletedList.Add(false);
            }
            for (int i = 0; i < 23; i++)
            {
                AchievementCompletedList.Add(false);
            }
            for (int i = 0; i < 18; i++)
            {
                EnemiesSeenList.Add(false);
            }
        }
    }

    /// <summary>
    /// Both the field initializer and the constructor leave ShipUnlockedList empty. DataToSave
    /// fills its own ShipUnlockedList, not this one, so UnlockedStuff.ShipUnlockedList has no
    /// entries in a freshly constructed save.
    /// </summary>
    [System.Serializable]
    public class PlayerUnlocks
    {
        public List<bool> ShipUnlockedList = new List<bool>();

        public PlayerUnlocks()
        {
            ShipUnlockedList = new List<bool>();
        }
    }

    /// <summary>
    /// Pairs a vector with the Space it is meant in. The parameterless constructor leaves the
    /// vector at (0, 0, 0) and space at Space.Self.
    /// </summary>
    [System.Serializable]
    public class Vector3andSpace
    {
        public Vector3 vector3Main;
        public Space space = Space.Self;

        public Vector3andSpace() {}

        public Vector3andSpace(Vector3 v3, Space sp)
        {
            vector3Main = v3;
            space = sp;
        }

        /// <summary>
        /// Vector3 is a struct held directly in this field, so setting x, y and z one at a time
        /// changes the stored vector itself, starting from (0, 0, 0).
        /// </summary>
        public Vector3andSpace(float x, float y, float z, Space sp)
        {
            vector3Main.x = x; 
            vector3Main.y = y; 
            vector3Main.z = z;
            space = sp;
        }
    }

    /// <summary>
    /// There is no constructor, so Pitch and Volume remain 0 unless they are set in the inspector
    /// or by code.
    /// </summary>
    [System.Serializable]
    public class AudioClipWithPitchAndVol
    {
        public AudioClip ThisAudioClip;
        public float Pitch;
        public float Volume;
        
    }

    /// <summary>
    /// Holds one VoiceFXHolder per voice set, nine in all. Choosing among them is left to the code
    /// that reads these fields.
    /// </summary>
    [System.Serializable]
    public class VoicesAllHolder
    {
        //male and female
        public VoiceFXHolder UKFemaleVoiceHolder;
        public VoiceFXHolder UKMaleVoiceHolder;
        public VoiceFXHolder USFemaleVoiceHolder;
        public VoiceFXHolder USMaleVoiceHolder;
        public VoiceFXHolder JFemaleVoiceHolder;
        public VoiceFXHolder JMaleVoiceHolder;
        public VoiceFXHolder MexFemaleVoiceHolder;
        public VoiceFXHolder RusMaleVoiceHolder;
        public VoiceFXHolder KFemaleVoiceHolder;
    }

    /// <summary>
    /// Holds one clip per spoken cue, plus two lists for cues that can have several clips. The
    /// lists are created empty so they are never null when an instance is built in code; an empty
    /// list means no clip is available for that cue.
    /// </summary>
    [System.Serializable]
    public class VoiceFXHolder
    {
        public AudioClip AmmoDepletedVoice;
        public AudioClip BigBombVoice;
        public AudioClip BigshotVoice;
        public AudioClip BombVoice;
        public AudioClip BoomshotVoice;
        public AudioClip BounceshotVoice;
        public AudioClip DamageCriticalVoice;
        public AudioClip DarknessVoice;
        public AudioClip FlashshotVoice;
        public AudioClip FuelDepletedVoice;
        public AudioClip GoodByeVoice;
        public AudioClip HelloVoice;
        public AudioClip HomersVoice;
        public AudioClip LaserVoice;
        public AudioClip MagnetVoice;
        public AudioClip MinesVoice;
        public AudioClip MirrorshotVoice;
        public AudioClip MultishotVoice;
        public AudioClip ProtectMotherVoice;
        public AudioClip ProtectorsVoice;
        // plus win sounds list
        public List<AudioClip> WinningList = new List<AudioClip>();
        public List<AudioClip> FireMissilesList = new List<AudioClip>();
        public AudioClip RamVoice;
        public AudioClip RapidFireVoice;
        public AudioClip ShieldLostVoice;
        public AudioClip ShieldVoice;
        public AudioClip TelraVanVoice;
        public AudioClip SurviveVoice;
        public AudioClip ToTheDeathVoice;
        
    }

    /// <summary>
    /// Holds one LanguageStringHolder per language, ten in all, mirroring the ten fields of
    /// SubtitleStringAllHolder below.
    /// </summary>
    [System.Serializable]
    public class LanguageStringAllHolder
    {
        public LanguageStringHolder EnglishStrings;
        public LanguageStringHolder SpanishStrings;
        public LanguageStringHolder FrenchStrings;
        public LanguageStringHolder GermanStrings;
        public LanguageStringHolder ItalianStrings;
        public LanguageStringHolder PortugueseStrings;
        public LanguageStringHolder MandarinStrings;
        public LanguageStringHolder KoreanStrings;
        public LanguageStringHolder RussianStrings;
        public LanguageStringHolder JapaneseStrings;
    }

    [System.Serializable]
    public class SubtitleStringAllHolder
    {
        public SubtitleStringHolder EnglishStrings;
        public SubtitleStringHolder SpanishStrings;
        public SubtitleStringHolder FrenchStrings;
        public SubtitleStringHolder GermanStrings;
        public SubtitleStringHolder ItalianStrings;
        public SubtitleStringHolder PortugueseStrings;
        public SubtitleStringHolder MandarinStrings;
        public SubtitleStringHolder KoreanStrings;
        public SubtitleStringHolder RussianStrings;
        public SubtitleStringHolder JapaneseStrings;
    }

    /// <summary>
    /// Holds one subtitle string per voice cue, with names matching the clip fields of
    /// VoiceFXHolder. Winning and FireMissiles are lists of clips there but a single subtitle
    /// string each here.
    /// </summary>
    [System.Serializable]
    public class SubtitleStringHolder
    {
        public string AmmoDepletedSubtitle;
        public string BigBombSubtitle;
        public string BigshotSubtitle;
        public string BombSubtitle;
        public string BoomshotSubtitle;
        public string BounceshotSubtitle;
        public string DamageCriticalSubtitle;
        public string DarknessSubtitle;
        public string FlashshotSubtitle;
        public string FuelDepletedSubtitle;
        public string GoodByeSubtitle;
        public string HelloSubtitle;
        public string HomersSubtitle;
        public string LaserSubtitle;
        public string MagnetSubtitle;
        public string MinesSubtitle;
        public string MirrorshotSubtitle;
        public string MultishotSubtitle;
        public string ProtectMotherSubtitle;
        public string ProtectorsSubtitle;
        public string RamSubtitle;
        public string RapidFireSubtitle;
        public string ShieldLostSubtitle;
        public string ShieldSubtitle;
        public string TelraVanSubtitle;
        public string SurviveSubtitle;
        public string ToTheDeathSubtitle;
        public string WinningSubtitle;
        public string FireMissilesSubtitle;
    }

    //Used For UI components, modes
    [System.Serializable]
    public class LanguageStringHolder
    {
        public string Score;
        public string HighScore;
        public string NewHighScore;
        public string Wins;
        public string Combo;
        public string Escaped;

        public string Winner;
        public string Loser;
        public string Draw;

        public string MatchLength;
        public string AI;
        public string RelaunchIn;
        public string Back;
        public string NotReady;

        public string ProtectMother;
        /// <summary>
        /// Survival, ProtectMother and ToTheDeath are read by SteamPanelScript to label the
        /// high-score display. Leaving one unset shows only the appended suffix, such as " 1P".
        /// </summary>
        public string Survival;
        public string ToTheDeath;

        public string ProtectMotherBumf;
        public string SurvivalBumf;
        public string ToTheDeathBumf;

        public string Challenge;
        public string complete;

        public string Achievement;

        public string TweetLanguage;
        public string TweetPreScore;
        public string TweetPostScore;
        public string TweetHashTags;

        public string Rank;
        public string Leaderboard;
        public string MyScore;
        public string AllScores;


        //enemy names
        public string Nibula;
        public string Gobuki;
        public string Lunavi;
        public string Mantis;
        public string Weevil;
        public string Cherub;
        public string Mozi;
        public string Hornet;
        public string Diptera;
        public string MoonWraith;

        //'' more
        public string CoopAnd1P;
        public string Comp2POnly;
        
        
    }

    [System.Serializable]
    public class SFXHolder
    {
        public AudioClip CollectableAC;
        public AudioClip PlayerExplodeAC;
        public AudioClip EnemyExplode1AC;
        public AudioClip EnemyExplode2AC;
        public AudioClip EnemyExplode3AC;
        public AudioClip EnemyProjDestoryAC;
        public AudioClip GongAC;
        public AudioClip PlayerLaserAC;
        public AudioClip PlayerCollectAmmoAC;
        public AudioClip PlayerCollectFuelAC;
        public AudioClip PlayerPlasmaAC;
        public AudioClip PlayerShieldAC;
        public AudioClip PlayerShieldExplodeAC;
        public AudioClip CollectGoldAC;
        public AudioClip EnemyShoot1AC;
        public AudioClip EnemyShoot2AC;
        public AudioClip CrateBreakAC;
        public AudioClip GameOverAC;
        public AudioClip BigBombAC;
        public AudioClip MetalHit;
        public AudioClip ChallengeCompleted;
        public AudioClip AchievementUnlocked;

    }

    /// <summary>
    /// The two-argument constructor marks the message as having no achievement by setting AchNumber
    /// to -1. For example, new MessageHolder(msg, 50) gives Reward 50 and AchNumber -1. The
    /// parameterless constructor leaves AchNumber at 0, not -1.
    /// </summary>
    [System.Serializable]
    public class MessageHolder
    {
        public string Message;
        public int Reward;
        public int AchNumber;

        public MessageHolder() {}
        public MessageHolder(string message, int reward)
        {
            Message = message;
            Reward = reward;
            AchNumber = -1;
        }
        public MessageHolder(string message, int reward, int achNumber)
        {
            Message = message;
            Reward = reward;
            AchNumber = achNumber;
        }
    }

    /// <summary>
    /// Holds a challenge's number, its coin reward, a crate index and a completion flag. IsComplete
    /// here is separate from DataToSave.ChallengeCompletedList, and nothing in this class syncs the
    /// two.
    /// </summary>
    [System.Serializable]
    public class ChallengeHolder
    {
        public int ChallengeNumber;
        public int CoinsReward;
        public int RewardCrateIndex;
        public bool IsComplete;
    }

    /// <summary>
    /// Nothing here derives RankChange from NewRank and OldRank or sets the two flags; each field
    /// is written on its own.
    /// </summary>
    [System.Serializable]
    public class SteamLeaderboardScoreEntryDataHolder
    {
        public int NewRank;
        public int OldRank;
        public int RankChange;

        public bool ScoreHasChanged;
        public bool RankHasChanged;
    }

    /// <summary>
    /// Stores two name strings per action, plus a third only for Rewards. All are plain strings
    /// with no link to an input map in this class.
    /// </summary>
    [System.Serializable]
    public class KeyMapData
    {
        public string Left1;
        public string Left2;

        public string Right1;
        public string Right2;
        
        public string Boost1;
        public string Boost2;

        public string Brake1;
        public string Brake2;
        
        public string Shoot1;
        public string Shoot2;
        
        public string Bomb1;
        public string Bomb2;
        
        public string Punish1;
        public string Punish2;

        public string Rewards1;
        public string Rewards2;
        
        public string Rewards3;


    }
}
