/*
 * Shows one achievement entry as completed or locked whenever its panel is enabled. Completion is
 * read from the Steam user stats when TheBrain marks this as the Steam version, and otherwise from
 * the saved AchievementCompletedList. A completed entry gets the colour sprite, full alpha on its
 * texts and extra images, and a visible tick. A locked entry gets the black-and-white sprite, 0.6
 * alpha and a hidden tick. Nothing refreshes until the panel is enabled again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using MoreMountains.Tools;
using Rewired;

namespace TelraVan
{
    public class CheckAchPanelScript : MonoBehaviour
    {
        /// <summary>
        /// Must be a valid position in TheBrain's AchievementInfoList, and in the saved
        /// AchievementCompletedList for non-Steam builds.
        /// </summary>
        public int AchievementIndex;
        public UnityEngine.UI.Image AchImage; //for changing sprite
        public TextMeshProUGUI AchTitleTMP; //grey out if not completed
        public TextMeshProUGUI AchDescTMP; //grey out if not completed
        public GameObject TickImageGO;
      
        /// <summary>
        /// Images that fade with the entry; each one is recoloured with the description text's RGB,
        /// not its own.
        /// </summary>
        public List<UnityEngine.UI.Image> ColorChangeAlphaList = new List<UnityEngine.UI.Image>();
        private bool Check_SteamAch;
        private void OnEnable()
        {
            // Reset before the Steam query, so the entry is treated as locked unless
            // GetAchievement writes true.
            Check_SteamAch = false;
            if (TheBrain.control.IsSteamVersion)
            {
                Steamworks.SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[AchievementIndex].AchievementID, out Check_SteamAch);
                if (Check_SteamAch)
                {
                    // The sprite is only replaced when one is set, so a missing sprite keeps
                    // whatever image the panel already shows.
                    if (TheBrain.control.AchievementInfoList[AchievementIndex].AchievementSprite != null)
                    {
                        AchImage.sprite = TheBrain.control.AchievementInfoList[AchievementIndex].AchievementSprite;
                    }
                    // Builds a new Color from the existing RGB so only the alpha changes; the
                    // texts keep their colour and become fully opaque.
                    AchTitleTMP.color = new Color(AchTitleTMP.color.r, AchTitleTMP.color.g, AchTitleTMP.color.b, 1f);
                    AchDescTMP.color = new Color(AchDescTMP.color.r, AchDescTMP.color.g, AchDescTMP.color.b, 1f);
                    TickImageGO.SetActive(true);
                    foreach(UnityEngine.UI.Image ColorChangeImage in ColorChangeAlphaList)
                    {
                        ColorChangeImage.color = new Color(AchDescTMP.color.r, AchDescTMP.color.g, AchDescTMP.color.b, 1f);
                    }
                }//completed
                else
                { //not completed                    
                    if(TheBrain.control.AchievementInfoList[AchievementIndex].AchievementSpriteBW != null)
                    {
                        AchImage.sprite = TheBrain.control.AchievementInfoList[AchievementIndex].AchievementSpriteBW;
                    }
                    // 0.6 alpha dims the title and description while leaving their hue as it is.
                    AchTitleTMP.color = new Color(AchTitleTMP.color.r, AchTitleTMP.color.g, AchTitleTMP.color.b, 0.6f);
                    AchDescTMP.color = new Color(AchDescTMP.color.r, AchDescTMP.color.g, AchDescTMP.color.b, 0.6f);
                    TickImageGO.SetActive(false);
                    foreach(UnityEngine.UI.Image ColorChangeImage in ColorChangeAlphaList)
                    {
                        ColorChangeImage.color = new Color(AchDescTMP.color.r, AchDescTMP.color.g, AchDescTMP.color.b, 0.6f);
                    }
                }
            }
            else
            {
                // Non-Steam builds use the saved completion flags at the same index as the info
                // list.
                if (TheBrain.control._dataToSave.AchievementCompletedList[AchievementIndex]) //completed
                {
                    if (TheBrain.control.AchievementInfoList[AchievementIndex].AchievementSprite != null)
                    {
                        AchImage.sprite = TheBrain.control.AchievementInfoList[AchievementIndex].AchievementSprite;
                    }
                    AchTitleTMP.color = new Color(AchTitleTMP.color.r, AchTitleTMP.color.g, AchTitleTMP.color.b, 1f);
                    AchDescTMP.color = new Color(AchDescTMP.color.r, AchDescTMP.color.g, AchDescTMP.color.b, 1f);
                    TickImageGO.SetActive(true);
                    foreach (UnityEngine.UI.Image ColorChangeImage in ColorChangeAlphaList)
                    {
                        ColorChangeImage.color = new Color(AchDescTMP.color.r, AchDescTMP.color.g, AchDescTMP.color.b, 1f);
                    }
                }
                else
                { //not completed                    
                    if (TheBrain.control.AchievementInfoList[AchievementIndex].AchievementSpriteBW != null)
                    {
                        AchImage.sprite = TheBrain.control.AchievementInfoList[AchievementIndex].AchievementSpriteBW;
                    }
                    AchTitleTMP.color = new Color(AchTitleTMP.color.r, AchTitleTMP.color.g, AchTitleTMP.color.b, 0.6f);
                    AchDescTMP.color = new Color(AchDescTMP.color.r, AchDescTMP.color.g, AchDescTMP.color.b, 0.6f);
                    TickImageGO.SetActive(false);
                    foreach (UnityEngine.UI.Image ColorChangeImage in ColorChangeAlphaList)
                    {
                        ColorChangeImage.color = new Color(AchDescTMP.color.r, AchDescTMP.color.g, AchDescTMP.color.b, 0.6f);
                    }
                }
            }
        }
    }
}
