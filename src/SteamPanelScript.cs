/*
 * Shows the local player's Steam persona name and avatar, and cycles a label and value through
 * five saved high scores. Awake disables the object in non-Steam builds. Start schedules
 * FetchnameAndAvatar two seconds later, and OnEnable reads the name and fetches the avatar on
 * every enable once Steam is initialized; both paths copy the name into
 * TheBrain.control.SteamPlayerName. Update runs a timer that calls SetScoreDisplay roughly every
 * TimeForScoreChange seconds, reading labels from TheBrain.control.CurrentLanguageStringHolder and
 * scores from TheBrain.control._dataToSave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

namespace TelraVan
{
    public class SteamPanelScript : MonoBehaviour
    {
        [Header("UI COMPONENTS")]
        public TextMeshProUGUI SteamNameTMP;
        public TextMeshProUGUI HiScoreTypeTMP;
        public TextMeshProUGUI HiScoreTMP;
        
        public Image SteamAvatarImage;
        /// <summary>
        /// The sprite is cut from a fixed 184 by 184 pixel region starting at the texture's
        /// bottom-left corner, with the pivot at its centre.
        /// </summary>
        private Rect rect = new Rect(0, 0, 184, 184);
        private Vector2 pivot = new Vector2(0.5f, 0.5f);
        public float TimeForScoreChange = 15.0f;
        /// <summary>
        /// Acts as both timer and trigger: exactly 0 means show the next score on this frame.
        /// </summary>
        private float updateCounter;
        
        private int currentScoreDisplay;

        /// <summary>
        /// Called by name through Invoke from Start, so renaming this method breaks that call
        /// silently.
        /// </summary>
        public void FetchnameAndAvatar()
        {
            SteamNameTMP.text = Steamworks.SteamFriends.GetPersonaName();
            TheBrain.control.SteamPlayerName = SteamNameTMP.text;
            // StartCoroutine cannot run on an inactive object, so the avatar is fetched only while
            // this object is active.
            if (gameObject.activeSelf)
            {
                FetchAvatar();
            }
        }
        
        /// <summary>
        /// Deactivating here in a non-Steam build keeps OnEnable, Start and Update from running
        /// while the object stays inactive.
        /// </summary>
        private void Awake()
        {
            if (!TheBrain.control.IsSteamVersion)
            {
                gameObject.SetActive(false);
            }
        }

        private void Start()
        {
            if (!TheBrain.control.IsSteamVersion)
            {
                return;
            }

            if (!SteamManager.Initialized)
            {
                return;
            }

            // The two-second delay comes from Invoke, not a coroutine, so it runs on scaled time.
            Invoke("FetchnameAndAvatar", 2.0f);
        }

        private void OnEnable()
        {
            // Random.Range with int arguments excludes the upper bound, so the first score shown
            // is one of cases 0 to 4. This and the counter reset happen before the Steam check, so
            // scores still cycle when Steam is not initialized.
            currentScoreDisplay = UnityEngine.Random.Range(0, 5);
            updateCounter = 0;
            if (!SteamManager.Initialized)
            {
                return;
            }
           
            SteamNameTMP.text = Steamworks.SteamFriends.GetPersonaName();
            TheBrain.control.SteamPlayerName = SteamNameTMP.text;

            FetchAvatar();
        }

        private void Update()
        {
            // Example with TimeForScoreChange 15: on this frame the counter is 0, so a score is
            // shown and the counter becomes deltaTime. It then grows each frame until it passes
            // 15, is reset to 0, and the next frame shows the following score.
            if (updateCounter == 0)
            {
                SetScoreDisplay();
                updateCounter += Time.deltaTime;
            }
            else
            {
                updateCounter += Time.deltaTime;
                if (updateCounter > TimeForScoreChange)
                {
                    updateCounter = 0;
                }
                
                
            }
        }

        //call the next current score
        public void SetScoreDisplay()
        {
            // Each case sets the mode label and its high score, showing "0000" when the saved
            // score is 0 or below, then stores the next index. The cases run 0 to 4 and case 4
            // wraps back to 0. Only case 4 has no " 1P" or " 2P" suffix.
            switch (currentScoreDisplay)
            {
                //survival1p    
                case 0:
                    HiScoreTypeTMP.text = TheBrain.control.CurrentLanguageStringHolder.Survival + " 1P";
                    if (TheBrain.control._dataToSave.HiScoreSurvival > 0)
                    {
                        HiScoreTMP.text = TheBrain.control._dataToSave.HiScoreSurvival.ToString();
                    }
                    else
                    {
                        HiScoreTMP.text = "0000";
                    }

                    currentScoreDisplay = 1;
                    break;
                
                //survival2p    
                case 1:
                    HiScoreTypeTMP.text = TheBrain.control.CurrentLanguageStringHolder.Survival + " 2P";
                    if (TheBrain.control._dataToSave.HiScoreCoopSurvival > 0)
                    {
                        HiScoreTMP.text = TheBrain.control._dataToSave.HiScoreCoopSurvival.ToString();
                    }
                    else
                    {
                        HiScoreTMP.text = "0000";
                    }

                    currentScoreDisplay = 2;
                    break;                
                    
                case 2:
                    HiScoreTypeTMP.text = TheBrain.control.CurrentLanguageStringHolder.ProtectMother + " 1P";
                    if (TheBrain.control._dataToSave.HiScoreProtectMother > 0)
                    {
                        HiScoreTMP.text = TheBrain.control._dataToSave.HiScoreProtectMother.ToString();
                    }
                    else
                    {
                        HiScoreTMP.text = "0000";
                    }

                    currentScoreDisplay = 3;
                    break;
                
                case 3:
                    HiScoreTypeTMP.text = TheBrain.control.CurrentLanguageStringHolder.ProtectMother + " 2P";
                    if (TheBrain.control._dataToSave.HiScoreCoopProtectMother > 0)
                    {
                        HiScoreTMP.text = TheBrain.control._dataToSave.HiScoreCoopProtectMother.ToString();
                    }
                    else
                    {
                        HiScoreTMP.text = "0000";
                    }

                    currentScoreDisplay = 4;
                    break;
                
                case 4:
                    HiScoreTypeTMP.text = TheBrain.control.CurrentLanguageStringHolder.ToTheDeath;
                    if (TheBrain.control._dataToSave.HiScoreToTheDeath > 0)
                    {
                        HiScoreTMP.text = TheBrain.control._dataToSave.HiScoreToTheDeath.ToString();
                    }
                    else
                    {
                        HiScoreTMP.text = "0000";
                    }

                    currentScoreDisplay = 0;
                    break;
            }
        }

        public void FetchAvatar()
        {
            StopCoroutine(FetchAvatarCo());
            StartCoroutine(FetchAvatarCo());
        }

        IEnumerator FetchAvatarCo()
        {
            avatarInt = Steamworks.SteamFriends.GetLargeFriendAvatar(Steamworks.SteamUser.GetSteamID());
            while (avatarInt == -1)
            {
                yield return null;
            }

            // A handle of 0 means Steam has no avatar for the user, so the sprite is left
            // unchanged.
            if (avatarInt > 0)
            {
                Steamworks.SteamUtils.GetImageSize(avatarInt, out avatarWidth, out avatarHeight);

                if (avatarWidth > 0 && avatarHeight > 0)
                {
                    // RGBA32 uses 4 bytes per pixel, so the buffer is width × 4 × height bytes;
                    // for example, a 184 by 184 avatar needs 135,424 bytes.
                    byte[] Image = new byte[avatarWidth * 4 * avatarHeight];

                    Steamworks.SteamUtils.GetImageRGBA(avatarInt, Image, (int) (avatarWidth * 4 * avatarHeight));
                    downloadedAvatar = new Texture2D((int) avatarWidth, (int) avatarHeight, TextureFormat.RGBA32, false);
                    downloadedAvatar.LoadRawTextureData(Image);
                    downloadedAvatar.Apply();

                    // The sprite rect is fixed at 184 by 184, so it fits within a texture only
                    // when the avatar is at least that size.
                    SteamAvatarImage.sprite = Sprite.Create(downloadedAvatar, rect, pivot);
                }
            }
        }

        /// <summary>
        /// Set by FetchAvatarCo and kept between calls. downloadedAvatar is replaced by a new
        /// texture on each successful fetch.
        /// </summary>
        private int avatarInt;
        private uint avatarWidth;
        private uint avatarHeight;
        private Texture2D downloadedAvatar;
    }
}
