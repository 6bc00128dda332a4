/*
 * Runs a persistent singleton that cross-fades between a menu track and two in-game tracks by
 * stepping AudioSource volumes each frame. In the start menu, it fades the game tracks out one at
 * a time and then raises the menu track to MenuASVol. During play, it calls FadeInMusic each frame
 * until the DesiredTrackNumber track reaches its volume. After that it alternates tracks 1 and 2
 * whenever the current one stops playing. Setting PauseMusic fades all three sources toward
 * silence and resets CurrentTrackNumber to -1, so the target track is faded in again once
 * PauseMusic is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TelraVan
{
    public class MusicControllerScript : MonoBehaviour
    {
        /// <summary>
        /// Static handle to the surviving instance, claimed by the first one to run Awake.
        /// </summary>
        [HideInInspector] public static MusicControllerScript musicControl;

        [SerializeField] public AudioSource MenuMusicAS;
        [SerializeField] public AudioSource GameTrack1AS;
        [SerializeField] public AudioSource GameTrack2AS;

        /// <summary>
        /// These are the volumes the fades stop at; each fade snaps to exactly this value when it
        /// gets there.
        /// </summary>
        [SerializeField] public float MenuASVol = .3f;
        [SerializeField] public float GameTrack1ASVol = .3f;
        [SerializeField] public float GameTrack2ASVol = .3f;

        /// <summary>
        /// Fade rates in volume units per second, applied as Time.deltaTime times the speed; with
        /// speed 1, a track at 0.3 fades out in about 0.3 seconds.
        /// </summary>
        public float FadeInSpeed = 1f;
        public float FadeOutSpeed = 1f;

        public bool PauseMusic = false;

        /// <summary>
        /// -1 means no track has settled, 0 is the menu and 1 and 2 are the game tracks, matching
        /// FadeInMusic's cases.
        /// </summary>
        public int CurrentTrackNumber = -1;
        /// <summary>
        /// The game-time branch fades toward this value; it flips between 1 and 2 each time the
        /// current game track ends.
        /// </summary>
        public int DesiredTrackNumber;

        public List<MusicControllerScript> MCSList = new List<MusicControllerScript>();

        /// <summary>
        /// Keeps the first instance across scene loads and destroys any later duplicate, so only
        /// one set of these AudioSources plays.
        /// </summary>
        private void Awake()
        {
            if(musicControl == null)
            {
                DontDestroyOnLoad(this.gameObject);
                musicControl = this;
            }
            else if(musicControl != this)
            {
                Destroy(this.gameObject);
            }
        }

        // Update is called once per frame
        void Update()
        {
            if(PauseMusic == false)
            {
                // The menu path ignores DesiredTrackNumber. Because of the else-if chain, track 2
                // starts fading only once track 1 reaches 0, and the menu track rises only after
                // both are silent.
                if (TheBrain.control.isInStartMenu == true)
                {
                    // Fade out of track 1/2
                    if (this.GameTrack1AS.volume > 0)
                    {
                        this.GameTrack1AS.volume -= Time.deltaTime * FadeOutSpeed;
                    }
                    else if (this.GameTrack2AS.volume > 0)
                    {
                        this.GameTrack2AS.volume -= Time.deltaTime * FadeOutSpeed;
                    }
                    else
                    {
                        if (this.MenuMusicAS.volume < MenuASVol)
                        {
                            this.MenuMusicAS.volume += Time.deltaTime * FadeInSpeed;
                        }
                        else
                        {
                            // Snapping corrects the overshoot of the last step, for example 0.29
                            // plus 0.02 gives 0.31, which becomes 0.3.
                            this.MenuMusicAS.volume = MenuASVol;
                            // In the menu the menu track is the one reached.
                            CurrentTrackNumber = 0;
                        }
                    }
                }
                else
                {
                    // Until the target track has fully faded in, each frame advances the fade by
                    // one step.
                    if (CurrentTrackNumber != DesiredTrackNumber)
                    {
                        FadeInMusic(DesiredTrackNumber);
                    }
                    else
                    {
                        // Once settled, the code watches the current game track and queues the
                        // other one when it ends.
                        switch (CurrentTrackNumber)
                        {
                            case 1:
                                // isPlaying stays true for a looping clip, so the switch happens
                                // only when a non-looping clip finishes. Track 1 is then rewound
                                // and muted, and track 2 is rewound and started. Because
                                // DesiredTrackNumber now differs from CurrentTrackNumber, the next
                                // frames run FadeInMusic(2) to raise its volume.
                                if (GameTrack1AS.isPlaying == false)
                                {
                                    DesiredTrackNumber = 2;
                                    this.GameTrack1AS.time = 0;
                                    this.GameTrack1AS.volume = 0;
                                    this.GameTrack2AS.time = 0;
                                    this.GameTrack2AS.Play();
                                }
                                break;
                            case 2:
                                if (GameTrack2AS.isPlaying == false)
                                {
                                    DesiredTrackNumber = 1;
                                    this.GameTrack2AS.time = 0;
                                    this.GameTrack2AS.volume = 0;
                                    this.GameTrack1AS.time = 0;
                                    this.GameTrack1AS.Play();
                                }
                                break;
                            // Track 0 or -1 has nothing to hand over to here.
                            default:
                                break;
                        }
                    }
                }
            }
            else
            {
                // Clearing the settled track forces a full fade-in once music resumes.
                CurrentTrackNumber = -1;
                // Unlike the menu and FadeInMusic chains, this branch fades all three sources down
                // at the same time rather than one after another.
                if (this.MenuMusicAS.volume > 0)
                {
                    this.MenuMusicAS.volume -= Time.deltaTime * FadeOutSpeed;
                }
                
                if (this.GameTrack1AS.volume > 0)
                {
                    this.GameTrack1AS.volume -= Time.deltaTime * FadeOutSpeed;
                }

                if (this.GameTrack2AS.volume > 0)
                {
                    this.GameTrack2AS.volume -= Time.deltaTime * FadeOutSpeed;
                }
            }
        }

        /// <summary>
        /// Advances one frame of a fade toward trackNumber. It drains the other sources one at a
        /// time, then raises the target to its configured volume. Only after that does it copy
        /// DesiredTrackNumber into CurrentTrackNumber. It does nothing while PauseMusic is set, and
        /// it needs repeated calls, which Update supplies each frame.
        /// </summary>
        public void FadeInMusic(int trackNumber)
        {
            if (PauseMusic == false)
            {
                switch (trackNumber)
                {
                    case 0:
                        // Fade out of track 1/2
                        if (this.GameTrack1AS.volume > 0)
                        {
                            this.GameTrack1AS.volume -= Time.deltaTime * FadeOutSpeed;
                        }
                        else if (this.GameTrack2AS.volume > 0)
                        {
                            this.GameTrack2AS.volume -= Time.deltaTime * FadeOutSpeed;
                        }
                        else
                        {
                            if (this.MenuMusicAS.volume < MenuASVol)
                            {
                                this.MenuMusicAS.volume += Time.deltaTime * FadeInSpeed;
                            }
                            else
                            {
                                this.MenuMusicAS.volume = MenuASVol;
                                // Recording the current track here ends Update's repeated
                                // FadeInMusic calls.
                                CurrentTrackNumber = DesiredTrackNumber;
                            }
                        }
                        break;
                    case 1:
                        if (MenuMusicAS.volume > 0)
                        {
                            MenuMusicAS.volume -= Time.deltaTime * FadeOutSpeed;
                        }
                        else if (this.GameTrack2AS.volume > 0)
                        {
                            this.GameTrack2AS.volume -= Time.deltaTime * FadeOutSpeed;
                        }
                        else
                        {
                            // The track is raised only after the menu track and track 2 are both
                            // at 0.
                            if (GameTrack1AS.volume < GameTrack1ASVol)
                            {
                                GameTrack1AS.volume += Time.deltaTime * FadeInSpeed;
                            }
                            else
                            {
                                GameTrack1AS.volume = GameTrack1ASVol;
                                CurrentTrackNumber = DesiredTrackNumber;
                            }
                        }
                        break;
                    case 2:
                        if (this.GameTrack1AS.volume > 0)
                        {
                            this.GameTrack1AS.volume -= Time.deltaTime * FadeOutSpeed;
                        }
                        else if (MenuMusicAS.volume > 0)
                        {
                            MenuMusicAS.volume -= Time.deltaTime * FadeOutSpeed;
                        }
                        else
                        {
                            // The track is raised only after track 1 and the menu track are both
                            // at 0.
                            if (this.GameTrack2AS.volume < GameTrack2ASVol)
                            {
                                this.GameTrack2AS.volume += Time.deltaTime * FadeInSpeed;
                            }
                            else
                            {
                                GameTrack2AS.volume = GameTrack2ASVol;
                                CurrentTrackNumber = DesiredTrackNumber;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
