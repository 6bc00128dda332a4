/*
 * Each time this component is enabled, sets the main leaderboard panel's scrollbar value to 1, its
 * upper limit.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TelraVan
{
    public class SteamLeaderBoardHandler : MonoBehaviour
    {
        public LeaderboardPanelHandler MainLBPanel;

        private void OnEnable()
        {
            MainLBPanel.LeaderBoardScrollbar.value = 1;
        }
    }
}
