// Stand-in for the Steamworks sign-in and achievements service: a plain stand-in with one local
// user (an id and a persona name the host may set), achievements kept in memory, no avatar image.
using System.Collections.Generic;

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
        static readonly HashSet<string> achieved = new HashSet<string>();

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            achieved.Add(pchName);
            return true;
        }

        /// <summary>The achievements live in memory only, so there is nothing more to store.</summary>
        public static bool StoreStats() => true;

        /// <summary>For the host: no achievement unlocked, as for a new user.</summary>
        public static void ResetAchievements() => achieved.Clear();
    }
}
