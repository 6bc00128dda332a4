// Stand-in for LapinerTools' Steam leaderboards UI, a plain stand-in for a game's score server:
// uploaded scores are kept per board name (each user's best) in a file in the data folder, as the
// server keeps them between starts; a download makes the chosen board's entries, best first, the
// ones the component shows.
using System;
using System.Collections.Generic;
using System.IO;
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

        /// <summary>The file's name in the data folder: one score a line, as "board name score" (board and name escaped).</summary>
        public const string FileName = "SteamLeaderboards.txt";

        static Dictionary<string, List<(string name, int score)>> boards;
        static string loadedFrom;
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
            if (!Boards.TryGetValue(leaderboardName, out var board)) Boards[leaderboardName] = board = new List<(string, int)>();
            int i = board.FindIndex(e => e.name == userName);
            if (i < 0) board.Add((userName, score));
            else if (score > board[i].score) board[i] = (userName, score);
            Write();
        }

        static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        /// <summary>The boards, read from the data folder when it changed.</summary>
        static Dictionary<string, List<(string name, int score)>> Boards
        {
            get
            {
                string path = FilePath;
                if (loadedFrom == path) return boards;
                boards = new Dictionary<string, List<(string, int)>>();
                loadedFrom = path;
                if (!File.Exists(path)) return boards;
                foreach (string[] parts in File.ReadAllLines(path).Select(line => line.Split(' ')).Where(parts => parts.Length == 3))
                {
                    string board = Uri.UnescapeDataString(parts[0]);
                    if (!boards.ContainsKey(board)) boards[board] = new List<(string, int)>();
                    boards[board].Add((Uri.UnescapeDataString(parts[1]), int.Parse(parts[2])));
                }
                return boards;
            }
        }

        static void Write() =>
            File.WriteAllLines(FilePath, Boards.SelectMany(b => b.Value.Select(e => Uri.EscapeDataString(b.Key) + " " + Uri.EscapeDataString(e.name) + " " + e.score)));

        public void SetLeaderboardName(string name) => LeaderboardName = name;

        /// <summary>Shows all the board's entries.</summary>
        public void DownloadScores(string leaderboardName) => Show(leaderboardName, int.MaxValue);

        /// <summary>Shows the entries within `range` ranks of the local user's (none if the user has no score there).</summary>
        public void DownloadScoresAroundUser(string leaderboardName, int range) => Show(leaderboardName, range);

        void Show(string leaderboardName, int range)
        {
            entries.Clear();
            if (!Boards.TryGetValue(leaderboardName, out var board)) return;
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
