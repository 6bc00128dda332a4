// Stand-in for LapinerTools' Steam leaderboards UI, a plain stand-in for a game's score server:
// uploaded scores are kept in memory per board name (each user's best); a download makes the
// chosen board's entries, best first, the ones the component shows.
using System;
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;

namespace LapinerTools.Steam.UI
{
    public class SteamLeaderboardsUI : MonoBehaviour
    {
        public struct Entry
        {
            public int rank;
            public string name;
            public int score;
        }

        static readonly Dictionary<string, List<(string name, int score)>> boards = new Dictionary<string, List<(string, int)>>();
        readonly List<Entry> entries = new List<Entry>();

        public static SteamLeaderboardsUI Instance { get; private set; }

        /// <summary>The title shown over the entries.</summary>
        public string LeaderboardName { get; private set; } = "";

        /// <summary>The entries shown, best first.</summary>
        public IReadOnlyList<Entry> Entries => entries;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>Keeps the score for the local user if it beats the user's best on that board.</summary>
        public static void UploadScore(string leaderboardName, int score) => AddScore(leaderboardName, SteamFriends.GetPersonaName(), score);

        /// <summary>For the host: a score by any user (another player on the server), kept if it is that user's best.</summary>
        public static void AddScore(string leaderboardName, string userName, int score)
        {
            if (!boards.TryGetValue(leaderboardName, out var board)) boards[leaderboardName] = board = new List<(string, int)>();
            int i = board.FindIndex(e => e.name == userName);
            if (i < 0) board.Add((userName, score));
            else if (score > board[i].score) board[i] = (userName, score);
        }

        /// <summary>For the host: every board empty, as for a new server.</summary>
        public static void ClearBoards() => boards.Clear();

        public void SetLeaderboardName(string name) => LeaderboardName = name;

        /// <summary>Shows all the board's entries.</summary>
        public void DownloadScores(string leaderboardName) => Show(leaderboardName, int.MaxValue);

        /// <summary>Shows the entries within `range` ranks of the local user's (none if the user has no score there).</summary>
        public void DownloadScoresAroundUser(string leaderboardName, int range) => Show(leaderboardName, range);

        void Show(string leaderboardName, int range)
        {
            entries.Clear();
            if (!boards.TryGetValue(leaderboardName, out var board)) return;
            // Best first; equal scores keep the order they were first uploaded in.
            var ranked = board.OrderByDescending(e => e.score).ToList();
            int me = ranked.FindIndex(e => e.name == SteamFriends.GetPersonaName());
            for (int r = 0; r < ranked.Count; r++)
            {
                if (range != int.MaxValue && (me < 0 || Math.Abs(r - me) > range)) continue;
                entries.Add(new Entry { rank = r + 1, name = ranked[r].name, score = ranked[r].score });
            }
        }
    }
}
