// Stand-in for the Steamworks sign-in and achievements service: a plain stand-in with one local
// user (an id and a persona name the host may set), achievements kept in a file in the data folder
// (as the service keeps them between starts), no avatar image.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Steamworks
{
    public struct CSteamID
    {
        public ulong m_SteamID;

        public CSteamID(ulong id) { m_SteamID = id; }

        public override string ToString() => m_SteamID.ToString();
    }

    public static class SteamUser
    {
        /// <summary>The local user's id; the host may set it.</summary>
        public static CSteamID LocalUser = new CSteamID(76561197960265729UL);

        public static CSteamID GetSteamID() => LocalUser;
    }

    public static class SteamFriends
    {
        /// <summary>The local user's name; the host may set it.</summary>
        public static string PersonaName = "Player";

        public static string GetPersonaName() => PersonaName;

        /// <summary>The handle of the user's avatar image: 0, no avatar.</summary>
        public static int GetLargeFriendAvatar(CSteamID steamIDFriend) => 0;
    }

    public static class SteamUtils
    {
        /// <summary>No image is ever held, so there is no size to give.</summary>
        public static bool GetImageSize(int iImage, out uint pnWidth, out uint pnHeight)
        {
            pnWidth = pnHeight = 0;
            return false;
        }

        public static bool GetImageRGBA(int iImage, byte[] pubDest, int nDestBufferSize) => false;
    }

    public static class SteamUserStats
    {
        /// <summary>The file's name in the data folder: one achievement id a line.</summary>
        public const string FileName = "SteamAchievements.txt";

        static HashSet<string> achieved;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        /// <summary>Host-facing: the achievements the user holds, read from the data folder when it changed.</summary>
        public static HashSet<string> Achieved
        {
            get
            {
                string path = FilePath;
                if (loadedFrom != path)
                {
                    achieved = File.Exists(path) ? new HashSet<string>(File.ReadAllLines(path)) : new HashSet<string>();
                    loadedFrom = path;
                }
                return achieved;
            }
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = Achieved.Contains(pchName);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            Achieved.Add(pchName);
            return true;
        }

        /// <summary>Keeps the achievements set so far in the data folder.</summary>
        public static bool StoreStats()
        {
            File.WriteAllLines(FilePath, Achieved);
            return true;
        }
    }
}
