/*
 * Drives a pooled boss enemy through one fight. It patrols between fixed corner markers and fires
 * from twenty-four paired side guns and four centre guns. Once its gun count reaches zero it
 * switches to a second phase, and on death it releases effects, drops and score. Effects,
 * projectiles and pickups come from child pools under the shared TheBrain.control object, usually
 * by taking the first inactive child, placing it and activating it. OnEnable resets all per-fight
 * state, so the same object is reused by toggling it active, and DestroyBoss deactivates it and
 * parks it at BossPool. Each frame Update runs movement, the off-screen indicator, the phase check
 * and an ammo safety drop, all skipped once the boss is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

namespace TelraVan
{
    /// <summary>
    /// Per-fight state is reset in OnEnable rather than by field initializers alone, so any new
    /// per-fight field needs a reset there as well.
    /// </summary>
    public class Boss1Script : MonoBehaviour
    {
        /// <summary>
        /// Carries the phase to the animation through its CurrentPhase integer parameter; Awake
        /// falls back to the Animator on this object when none is assigned.
        /// </summary>
        public Animator ThisAnimator;

        /// <summary>
        /// Transform that is moved along the patrol, compared against the screen-edge thresholds
        /// and parked at BossPool; Awake defaults it to this object's own transform.
        /// </summary>
        public Transform MovementTransform;
        /// <summary>
        /// Its StopRotating flag is cleared on enable and set when phase 2 begins, so rotation
        /// stops once the side guns are gone.
        /// </summary>
        public RotateNowScript ThisRotateNowScript;
        /// <summary>
        /// Must hold at least 24 guns: ShootGuns fires index n together with n + 12 for n from 0 to
        /// 11, and a gun only fires while its object is active. OnEnable reactivates every entry.
        /// </summary>
        public List<GameObject> GunList = new List<GameObject>();
        /// <summary>
        /// ShootAllCentreGuns and ShootCentreGuns read indexes 0 to 3, so at least four entries are
        /// required.
        /// </summary>
        public List<GameObject> CentreGunList = new List<GameObject>();
        public float currentSpeed = 1f;
        /// <summary>
        /// Set by the first DestroyBoss call; it stops Update and blocks any second DestroyBoss
        /// until OnEnable clears it.
        /// </summary>
        private bool hasBeenDestroyed;
        /// <summary>
        /// Added to the killing player's score in DestroyBoss.
        /// </summary>
        public int ScoreToGive = 5000;
        /// <summary>
        /// Seconds used as the denominator of each leg's easing fraction in MoveNow, measured with
        /// Time.time; at the default of 4 a leg lands on its target no later than 4 seconds of
        /// Time.time after it starts.
        /// </summary>
        public float MoveDuration = 4f;
        /// <summary>
        /// Time.time at the start of the current leg, written just before IterateCurrentMoveStage
        /// picks the next target.
        /// </summary>
        private float CurrentMovementStartTime;
        /// <summary>
        /// False between legs, which makes MoveNow start the next one; each leg sets it back to
        /// false once the boss is within 0.1 units of its target.
        /// </summary>
        private bool IsMoving;

        /// <summary>
        /// Phase 1 lasts while side guns remain and is the only phase that shows the off-screen
        /// indicator; Update switches to phase 2 when GunsAlive reaches zero or below.
        /// </summary>
        public enum BossPhase
        {
            phase1,
            phase2,
        }

        public BossPhase CurrentBossPhase;

        /// <summary>
        /// Shake settings passed whole to MainCamShaker.Shake in DestroyBoss; the all-zero default
        /// skips the shake.
        /// </summary>
        [Tooltip("intensity, duration, decay")]
        public Vector3 CameraShakeOnDestroy = Vector3.zero;
        /// <summary>
        /// Percent chance of the extra Level1DropsPool item in CheckDrops: a roll from 0 to 99 must
        /// be below it, so 100 always drops and 0 never does.
        /// </summary>
        public int DropChance = 100;
        /// <summary>
        /// Inspector value only; SetArrowAlignerFacingDiection overwrites it whenever the boss lies
        /// beyond the ±9 x or ±5 y thresholds and keeps it otherwise.
        /// </summary>
        public TheBrain.FacingDirection StartFacingDirection = TheBrain.FacingDirection.FaceDown;

        /// <summary>
        /// Indicator placed on a screen edge to point at the boss while it is off-screen in phase
        /// 1; every use is guarded by a null check, so leaving it empty disables the indicator.
        /// </summary>
        public GameObject ArrowAligner;
        /// <summary>
        /// Only its alpha is changed, to fade the indicator in and out; fetched from ArrowAligner
        /// in Awake if unassigned.
        /// </summary>
        public SpriteRenderer ArrowAlignerSR;
        /// <summary>
        /// Its isVisible flag decides whether the off-screen indicator is needed.
        /// </summary>
        public SpriteRenderer ThisMainSR;

        /// <summary>
        /// Remaining side guns; reset to 24 on enable, and the phase 2 switch fires when it is zero
        /// or below.
        /// </summary>
        public int GunsAlive = 24;
        /// <summary>
        /// Latch that keeps the phase 2 transition, debris and explosion to one run per fight.
        /// </summary>
        public bool GunsDestroyedEnteredPhase2;

        /// <summary>
        /// Set after two large ammo packs are released so Update does not release more every frame;
        /// cleared after 10 seconds or once the ammo condition recovers.
        /// </summary>
        bool JustDroppedAmmo = false;
        /// <summary>
        /// Seconds since the last ammo release, advanced by Time.deltaTime while JustDroppedAmmo is
        /// set.
        /// </summary>
        float JustDroppedAmmoTimer = 0f;

        /// <summary>
        /// Resolves missing references first, because OnEnable runs right after Awake on first
        /// activation and reads MovementTransform and ThisAnimator.
        /// </summary>
        void Awake()
        {
            if (MovementTransform == null)
            {
                MovementTransform = transform;
            }

            if (ThisAnimator == null)
            {
                ThisAnimator = gameObject.GetComponent<Animator>();
            }

            if (ArrowAligner != null)
            {
                if (ArrowAlignerSR == null)
                {
                    ArrowAlignerSR = ArrowAligner.GetComponent<SpriteRenderer>();
                }
            }

            // Picks the initial indicator side from the spawn position; OnEnable repeats this each
            // time the pooled boss is reused.
            SetArrowAlignerFacingDiection();
        }

        /// <summary>
        /// Starts a fresh fight on every activation: phase 1, all guns live, patrol reset and
        /// debris from an earlier kill hidden.
        /// </summary>
        void OnEnable()
        {
            JustDroppedAmmo = false;
            JustDroppedAmmoTimer = 0f;
            // Debris from a previous kill is hidden and moved onto the boss, ready for Update to
            // show it at the phase change.
            TheBrain.control.BossSmashedOuterTrans.gameObject.SetActive(false);
            TheBrain.control.BossSmashedOuterTrans.position = MovementTransform.position;
            TheBrain.control.BossSmashedOuterTrans.rotation = MovementTransform.rotation;

            //reset gun list
            foreach (GameObject g in GunList)
            {
                g.SetActive(true);
            }

            // Tells the game manager a boss fight is running; DestroyBoss clears it.
            TheBrain.control.CurrentGameManager.IsInBoss = true;

            GunsAlive = 24;
            CurrentBossPhase = BossPhase.phase1;
            GunsDestroyedEnteredPhase2 = false;
            ThisAnimator.SetInteger("CurrentPhase", 1);
            ThisRotateNowScript.StopRotating = false;
            hasBeenDestroyed = false;
            // Starting at 3 means the first leg MoveNow runs is move 4, toward BossBottomLeftPos.
            CurrentMoveNumber = 3;
            // Forces MoveNow to begin a fresh leg on the first frame instead of continuing one
            // left from the last fight.
            IsMoving = false;

            SetArrowAlignerFacingDiection();

            //Record History
            if (TheBrain.control._dataToSave.EnemiesSeenList[17] == false)
            {
                // Marks entry 17 of the saved seen-enemies list; nothing here clears it again.
                TheBrain.control._dataToSave.EnemiesSeenList[17] = true;
            }
        }

        /// <summary>
        /// Runs when DestroyBoss deactivates the object or its parent is switched off. It stops
        /// coroutines this component started and makes the indicator fully transparent so it does
        /// not linger on screen.
        /// </summary>
        void OnDisable()
        {
            StopAllCoroutines();

            if (ArrowAligner != null)
            {
                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
            }
        }

        /// <summary>
        /// Order matters: movement first, then the indicator, which reads the position just set,
        /// then the phase check and the ammo safety drop.
        /// </summary>
        void Update()
        {
            if (hasBeenDestroyed == false)
            {
                MoveNow();
                HandleArrowAligners();

                // GunsAlive can keep falling below zero; the latch keeps the transition to a
                // single run.
                if ((GunsDestroyedEnteredPhase2 == false) && (GunsAlive <= 0))
                {
                    // Phase 2 begins: rotation stops, the animator gets CurrentPhase 2, and the
                    // smashed debris and one explosion appear at the boss position.
                    ThisRotateNowScript.StopRotating = true;
                    CurrentBossPhase = BossPhase.phase2;
                    ThisAnimator.SetInteger("CurrentPhase", 2);
                    GunsDestroyedEnteredPhase2 = true;

                    TheBrain.control.BossSmashedOuterTrans.position = MovementTransform.position;
                    TheBrain.control.BossSmashedOuterTrans.rotation = MovementTransform.rotation;
                    TheBrain.control.BossSmashedOuterTrans.gameObject.SetActive(true);

                    // Uses the first inactive explosion; if all are in use, no explosion is shown.
                    for (int x = 0; x < TheBrain.control.EExplode2Pool.childCount; x++)
                    {
                        if (TheBrain.control.EExplode2Pool.GetChild(x).gameObject.activeSelf == false)
                        {
                            TheBrain.control.EExplode2Pool.GetChild(x).position = MovementTransform.position;
                            TheBrain.control.EExplode2Pool.GetChild(x).gameObject.SetActive(true);
                            break;
                        }
                    }
                }

                // Ammo safety net: when a player runs out of ammo during the fight, two large ammo
                // packs appear near the boss. Single player checks P1 only; co-op triggers when
                // either player is empty.
                if (ControlTypeDetectScript.controlDetectStatic.isCoop == false)
                {
                    if (JustDroppedAmmo == false)
                    {
                        if (TheBrain.control.CurrentP1Ammo <= 0)
                        {
                            // Counts packs released this frame. The flag is only set once two are
                            // found, so with one or none free the search repeats next frame and
                            // may hand out packs one at a time until two have gone in one frame.
                            int totalFound = 0;

                            for (int a = 0; a < TheBrain.control.AmmoLargeDropsPool.childCount; a++)
                            {
                                if (TheBrain.control.AmmoLargeDropsPool.GetChild(a).gameObject.activeSelf == false)
                                {
                                    // Each pack lands at a random point within 0.6 units of the
                                    // boss on x and y, keeping the boss's z.
                                    TheBrain.control.AmmoLargeDropsPool.GetChild(a).position = new Vector3(Random.Range(transform.position.x - 0.6f, transform.position.x + 0.6f), Random.Range(transform.position.y - 0.6f, transform.position.y + 0.6f), transform.position.z);
                                    TheBrain.control.AmmoLargeDropsPool.GetChild(a).gameObject.SetActive(true);
                                    totalFound = totalFound + 1;

                                    if (totalFound >= 2)
                                    {
                                        JustDroppedAmmo = true;
                                        // The timer starts at one frame's delta; the else branch
                                        // then counts it up to 10 seconds.
                                        JustDroppedAmmoTimer = JustDroppedAmmoTimer + Time.deltaTime;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Example: if P1 stays at zero ammo, the flag clears after about 10
                        // seconds and two more packs drop on the next frame.
                        if (JustDroppedAmmoTimer < 10f)
                        {
                            JustDroppedAmmoTimer = JustDroppedAmmoTimer + Time.deltaTime;
                        }
                        else
                        {
                            JustDroppedAmmoTimer = 0f;
                            JustDroppedAmmo = false;
                        }

                        // Regained ammo clears the flag at once, so the next time P1 runs dry
                        // packs drop without waiting out the 10 seconds.
                        if (TheBrain.control.CurrentP1Ammo > 0)
                        {
                            JustDroppedAmmoTimer = 0f;
                            JustDroppedAmmo = false;
                        }
                    }
                }
                else
                {
                    // Co-op version of the same cycle, watching both players.
                    if (JustDroppedAmmo == false)
                    {
                        if ((TheBrain.control.CurrentP1Ammo <= 0) || (TheBrain.control.CurrentP2Ammo <= 0))
                        {
                            int totalFound = 0;

                            for (int a = 0; a < TheBrain.control.AmmoLargeDropsPool.childCount; a++)
                            {
                                if (TheBrain.control.AmmoLargeDropsPool.GetChild(a).gameObject.activeSelf == false)
                                {
                                    TheBrain.control.AmmoLargeDropsPool.GetChild(a).position = new Vector3(Random.Range(transform.position.x - 0.6f, transform.position.x + 0.6f), Random.Range(transform.position.y - 0.6f, transform.position.y + 0.6f), transform.position.z);
                                    TheBrain.control.AmmoLargeDropsPool.GetChild(a).gameObject.SetActive(true);
                                    totalFound = totalFound + 1;

                                    if (totalFound >= 2)
                                    {
                                        JustDroppedAmmo = true;
                                        JustDroppedAmmoTimer = JustDroppedAmmoTimer + Time.deltaTime;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (JustDroppedAmmoTimer < 10f)
                        {
                            JustDroppedAmmoTimer = JustDroppedAmmoTimer + Time.deltaTime;
                        }
                        else
                        {
                            JustDroppedAmmoTimer = 0f;
                            JustDroppedAmmo = false;
                        }

                        // Both players must have ammo before the flag clears early; while either
                        // stays empty, only the 10 second timer re-arms the drop.
                        if ((TheBrain.control.CurrentP1Ammo > 0) && (TheBrain.control.CurrentP2Ammo > 0))
                        {
                            JustDroppedAmmoTimer = 0f;
                            JustDroppedAmmo = false;
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// Coroutine that waits 20 seconds of scaled game time, then hides the smashed debris and
        /// parks it at BossPool's position and rotation. OnDisable's StopAllCoroutines cancels it
        /// if the boss is deactivated before then.
        /// </summary>
        IEnumerator TurnOffSmashedDebris()
        {
            yield return new WaitForSeconds(20f);
            TheBrain.control.BossSmashedOuterTrans.gameObject.SetActive(false);
            TheBrain.control.BossSmashedOuterTrans.gameObject.SetActive(false);
            TheBrain.control.BossSmashedOuterTrans.position = TheBrain.control.BossPool.position;
            TheBrain.control.BossSmashedOuterTrans.rotation = TheBrain.control.BossPool.rotation;
        }

        /// <summary>
        /// Decides which screen edge the boss enters from and places the indicator there.
        /// Thresholds are tested in order x &lt; -9, x &gt; 9, y &lt; -5, y &gt; 5, so a corner
        /// spawn such as (-10, 6) counts as coming from the left and faces right. A position inside
        /// all four keeps the previous StartFacingDirection.
        /// </summary>
        public void SetArrowAlignerFacingDiection()
        {
            if (ArrowAligner != null)
            {
                // The indicator starts transparent; HandleArrowAligners fades it in as the boss
                // approaches its edge.
                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
            }

            if (MovementTransform.position.x < -9f)
            {
                StartFacingDirection = TheBrain.FacingDirection.FaceRight;
            }
            else if (MovementTransform.position.x > 9f)
            {
                StartFacingDirection = TheBrain.FacingDirection.FaceLeft;
            }
            else if (MovementTransform.position.y < -5f)
            {
                StartFacingDirection = TheBrain.FacingDirection.FaceUp;
            }
            else if (MovementTransform.position.y > 5f)
            {
                StartFacingDirection = TheBrain.FacingDirection.FaceDown;
            }

            // The z rotation points the indicator: 270 degrees for FaceRight, 90 for FaceLeft, 0
            // for FaceUp, 180 for FaceDown. The position set here is refreshed every frame by
            // HandleArrowAligners while the indicator is in use.
            switch (StartFacingDirection)
            {
                default:
                    break;
                case TheBrain.FacingDirection.FaceRight:
                    if (ArrowAligner != null)
                    {
                        ArrowAligner.transform.eulerAngles = new Vector3(0f, 0f, 270f);
                        ArrowAligner.transform.position = new Vector3(TheBrain.control.LeftArrowAlignerTrans.position.x, MovementTransform.position.y, 0);
                    }
                    break;
                case TheBrain.FacingDirection.FaceLeft:
                    if (ArrowAligner != null)
                    {
                        ArrowAligner.transform.eulerAngles = new Vector3(0f, 0f, 90f);
                        ArrowAligner.transform.position = new Vector3(TheBrain.control.RightArrowAlignerTrans.position.x, MovementTransform.position.y, 0);
                    }
                    break;
                case TheBrain.FacingDirection.FaceUp:
                    if (ArrowAligner != null)
                    {
                        ArrowAligner.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                        ArrowAligner.transform.position = new Vector3(TheBrain.control.BottomArrowAlignerTrans.position.x, MovementTransform.position.y, 0);
                    }
                    break;
                case TheBrain.FacingDirection.FaceDown:
                    if (ArrowAligner != null)
                    {
                        ArrowAligner.transform.eulerAngles = new Vector3(0f, 0f, 180f);
                        ArrowAligner.transform.position = new Vector3(TheBrain.control.TopArrowAlignerTrans.position.x, MovementTransform.position.y, 0);
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the indicator only in phase 1 while the main sprite is not rendered by any camera,
        /// and clears it otherwise. The indicator sits on the chosen edge marker's line, follows
        /// the boss along that edge, and grows more opaque as the boss nears the edge.
        /// </summary>
        public void HandleArrowAligners()
        {
            if ((ThisMainSR.isVisible == false) && (CurrentBossPhase == BossPhase.phase1))
            {
                switch (StartFacingDirection)
                {
                    default:
                        break;
                    case TheBrain.FacingDirection.FaceRight:
                        if (ArrowAligner != null)
                        {
                            ArrowAligner.transform.position = new Vector3(TheBrain.control.LeftArrowAlignerTrans.position.x, MovementTransform.position.y, 0);

                            // Alpha is |distance to the marker × 0.5 − 1|. For a boss left of
                            // marker L: at L − 2 it is 0, and further out the branch forces 0; at
                            // L − 1 it is 0.5; at L it is 1.
                            if (MovementTransform.position.x < TheBrain.control.LeftArrowAlignerTrans.position.x - 2f)
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
                            }
                            else
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, Mathf.Abs(Mathf.Abs(TheBrain.control.LeftArrowAlignerTrans.position.x - MovementTransform.position.x) * 0.5f - 1));
                            }
                        }
                        break;
                    case TheBrain.FacingDirection.FaceLeft:
                        if (ArrowAligner != null)
                        {
                            ArrowAligner.transform.position = new Vector3(TheBrain.control.RightArrowAlignerTrans.position.x , MovementTransform.position.y, 0);

                            // Mirror of the left edge: transparent beyond 2 units right of the
                            // right marker, reaching full alpha at the marker.
                            if (MovementTransform.position.x > TheBrain.control.RightArrowAlignerTrans.position.x + 2f)
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
                            }
                            else
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, Mathf.Abs(Mathf.Abs(TheBrain.control.RightArrowAlignerTrans.position.x - MovementTransform.position.x) * 0.5f - 1));
                            }
                        }
                        break;
                    case TheBrain.FacingDirection.FaceUp:
                        if (ArrowAligner != null)
                        {
                            // For this edge the indicator keeps the boss's x and sits on the
                            // bottom marker's y, with the same 2 unit fade range below it.
                            ArrowAligner.transform.position = new Vector3(MovementTransform.position.x, TheBrain.control.BottomArrowAlignerTrans.position.y, 0);

                            if (MovementTransform.position.y < TheBrain.control.BottomArrowAlignerTrans.position.y - 2f)
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
                            }
                            else
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, Mathf.Abs(Mathf.Abs(TheBrain.control.BottomArrowAlignerTrans.position.y - MovementTransform.position.y) * 0.5f - 1));
                            }
                        }
                        break;
                    case TheBrain.FacingDirection.FaceDown:
                        if (ArrowAligner != null)
                        {
                            // The top edge uses a different curve: the zero cut-off is 10 units
                            // above the marker and the distance is not halved. So at 1 unit above
                            // the alpha is 0, at half a unit 0.5, at the marker 1, and at 2 units
                            // above it is back to 1.
                            ArrowAligner.transform.position = new Vector3(MovementTransform.position.x, TheBrain.control.TopArrowAlignerTrans.position.y, 0);

                            if (MovementTransform.position.y > TheBrain.control.TopArrowAlignerTrans.position.y + 10f)
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
                            }
                            else
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, Mathf.Abs(Mathf.Abs(TheBrain.control.TopArrowAlignerTrans.position.y - MovementTransform.position.y) - 1));
                            }
                        }
                        break;
                }
            }
            else
            {
                // A visible boss or phase 2 clears the indicator every frame.
                if (ArrowAligner != null)
                {
                    ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
                }
            }
        }

        /// <summary>
        /// Runs one frame of the patrol. Between legs it stamps the start time and advances the
        /// move number, and the new leg begins moving on the next frame. During a leg it eases from
        /// the current position toward the target with Mathf.SmoothStep and flattens z to 0.
        /// </summary>
        public void MoveNow()
        {
            // While paused no leg starts or advances, and IsMoving and the leg's start time are
            // left as they are.
            if (TheBrain.control.IsPaused == false)
            {
                if (IsMoving == false)
                {
                    CurrentMovementStartTime = Time.time;
                    IterateCurrentMoveStage();
                }
                else
                {
                    // Cases differ only in target: 0 and 4 go to BossBottomLeftPos, 1 and 3 to
                    // BossTopRightPos, 2 to BossBottomRightPos, and 5 to BossTopLeftPos.
                    switch (CurrentMoveNumber)
                    {
                        default:
                            break;
                        case 0:
                            // The start point is the current position each frame, so each step
                            // covers a share of the remaining gap. With MoveDuration 4, after 1
                            // second the fraction is 0.25 and SmoothStep gives 0.25² × (3 − 2 ×
                            // 0.25) = 0.15625. From 4 seconds on the fraction clamps to 1 and the
                            // boss lands on the target.
                            float journeyFraction0 = (Time.time - CurrentMovementStartTime) / MoveDuration;
                            MovementTransform.position = new Vector3(Mathf.SmoothStep(MovementTransform.position.x, TheBrain.control.BossBottomLeftPos.position.x, journeyFraction0), Mathf.SmoothStep(MovementTransform.position.y, TheBrain.control.BossBottomLeftPos.position.y, journeyFraction0), 0);
                            IsMoving = true;

                            // Arriving within 0.1 units ends the leg; MoveNow picks the next
                            // target on the following frame.
                            if (Vector2.Distance(MovementTransform.position, TheBrain.control.BossBottomLeftPos.position) < 0.1f)
                            {
                                IsMoving = false;
                            }
                            break;
                        case 1:
                            float journeyFraction1 = (Time.time - CurrentMovementStartTime) / MoveDuration;
                            MovementTransform.position = new Vector3(Mathf.SmoothStep(MovementTransform.position.x, TheBrain.control.BossTopRightPos.position.x, journeyFraction1), Mathf.SmoothStep(MovementTransform.position.y, TheBrain.control.BossTopRightPos.position.y, journeyFraction1), 0);
                            IsMoving = true;

                            if (Vector2.Distance(MovementTransform.position, TheBrain.control.BossTopRightPos.position) < 0.1f)
                            {
                                IsMoving = false;
                            }
                            break;
                        case 2:
                            float journeyFraction2 = (Time.time - CurrentMovementStartTime) / MoveDuration;
                            MovementTransform.position = new Vector3(Mathf.SmoothStep(MovementTransform.position.x, TheBrain.control.BossBottomRightPos.position.x, journeyFraction2), Mathf.SmoothStep(MovementTransform.position.y, TheBrain.control.BossBottomRightPos.position.y, journeyFraction2), 0);
                            IsMoving = true;

                            if (Vector2.Distance(MovementTransform.position, TheBrain.control.BossBottomRightPos.position) < 0.1f)
                            {
                                IsMoving = false;
                            }
                            break;
                        case 3:
                            float journeyFraction3 = (Time.time - CurrentMovementStartTime) / MoveDuration;
                            MovementTransform.position = new Vector3(Mathf.SmoothStep(MovementTransform.position.x, TheBrain.control.BossTopRightPos.position.x, journeyFraction3), Mathf.SmoothStep(MovementTransform.position.y, TheBrain.control.BossTopRightPos.position.y, journeyFraction3), 0);
                            IsMoving = true;

                            if (Vector2.Distance(MovementTransform.position, TheBrain.control.BossTopRightPos.position) < 0.1f)
                            {
                                IsMoving = false;
                            }
                            break;
                        case 4:
                            float journeyFraction4 = (Time.time - CurrentMovementStartTime) / MoveDuration;
                            MovementTransform.position = new Vector3(Mathf.SmoothStep(MovementTransform.position.x, TheBrain.control.BossBottomLeftPos.position.x, journeyFraction4), Mathf.SmoothStep(MovementTransform.position.y, TheBrain.control.BossBottomLeftPos.position.y, journeyFraction4), 0);
                            IsMoving = true;

                            if (Vector2.Distance(MovementTransform.position, TheBrain.control.BossBottomLeftPos.position) < 0.1f)
                            {
                                IsMoving = false;
                            }
                            break;
                        case 5:
                            float journeyFraction5 = (Time.time - CurrentMovementStartTime) / MoveDuration;
                            MovementTransform.position = new Vector3(Mathf.SmoothStep(MovementTransform.position.x, TheBrain.control.BossTopLeftPos.position.x, journeyFraction5), Mathf.SmoothStep(MovementTransform.position.y, TheBrain.control.BossTopLeftPos.position.y, journeyFraction5), 0);
                            IsMoving = true;

                            if (Vector2.Distance(MovementTransform.position, TheBrain.control.BossTopLeftPos.position) < 0.1f)
                            {
                                IsMoving = false;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Index of the current patrol leg, 0 to 5. A value outside that range matches no case in
        /// MoveNow or IterateCurrentMoveStage, so the patrol would stay still.
        /// </summary>
        private int CurrentMoveNumber = 3;

        public float Speed = 3f;

        /// <summary>
        /// Advances the cycle 0→1→2→3→4→5→0 and marks a leg as running. Starting from 3 after
        /// OnEnable, the targets visited are bottom-left, top-left, bottom-left, top-right,
        /// bottom-right, top-right, then the cycle repeats.
        /// </summary>
        public void IterateCurrentMoveStage()
        {
            switch (CurrentMoveNumber)
            {
                default:
                    break;
                case 0:
                    CurrentMoveNumber = 1;
                    IsMoving = true;
                    break;
                case 1:
                    CurrentMoveNumber = 2;
                    IsMoving = true;
                    break;
                case 2:
                    CurrentMoveNumber = 3;
                    IsMoving = true;
                    break;
                case 3:
                    CurrentMoveNumber = 4;
                    IsMoving = true;
                    break;
                case 4:
                    CurrentMoveNumber = 5;
                    IsMoving = true;
                    break;
                case 5:
                    CurrentMoveNumber = 0;
                    IsMoving = true;
                    break;
            }
        }

        /// <summary>
        /// Releases the reward drops around the boss: up to ten coins, one to five small ammo
        /// pickups, one to three small fuel pickups and, subject to DropChance, one item from
        /// Level1DropsPool. In co-op the ammo, fuel and item pickups are tagged to follow the
        /// killing player; in single player only the item is tagged, for player 1.
        /// </summary>
        public void CheckDrops(int player)
        {
            int totalFound = 0;
            int totalNeeded = 0;

            // Coins scatter within 0.6 units of the boss; fewer than ten appear if the pool runs
            // short.
            for (int x = 0; x < TheBrain.control.CoinDropsPool.childCount; x++)
            {
                if (TheBrain.control.CoinDropsPool.GetChild(x).gameObject.activeSelf == false)
                {
                    TheBrain.control.CoinDropsPool.GetChild(x).position = new Vector3(Random.Range(transform.position.x - 0.6f, transform.position.x + 0.6f), Random.Range(transform.position.y - 0.6f, transform.position.y + 0.6f), transform.position.z);
                    TheBrain.control.CoinDropsPool.GetChild(x).gameObject.SetActive(true);
                    totalFound = totalFound + 1;

                    if (totalFound >= 10)
                    {
                        break;
                    }
                }
            }

            // The int overload of Random.Range excludes its upper bound, so this yields 1 to 5.
            totalNeeded = Random.Range(1, 6);

            for (int t = 0; t < totalNeeded; t++)
            {
                // Each pass takes the first inactive pickup, so the count actually released is
                // capped by free pool entries.
                for (int a = 0; a < TheBrain.control.AmmoPoolSmall.childCount; a++)
                {
                    if (TheBrain.control.AmmoPoolSmall.GetChild(a).gameObject.activeSelf == false)
                    {
                        TheBrain.control.AmmoPoolSmall.GetChild(a).position = new Vector3(Random.Range(transform.position.x - 0.4f, transform.position.x + 0.4f), Random.Range(transform.position.y - 0.4f, transform.position.y + 0.4f), transform.position.z);
                        TheBrain.control.AmmoPoolSmall.GetChild(a).gameObject.SetActive(true);
                        if (ControlTypeDetectScript.controlDetectStatic.isCoop == true)
                        {
                            if (player == 1)
                            {
                                // AmmoSmallList is indexed with the pool child index a, so that
                                // list must follow the pool's child order.
                                TheBrain.control.AmmoSmallList[a].PlayerToFollow = 1;
                                TheBrain.control.AmmoSmallList[a].PlayerToFollowSet = true;
                            }
                            else
                            {
                                TheBrain.control.AmmoSmallList[a].PlayerToFollow = 2;
                                TheBrain.control.AmmoSmallList[a].PlayerToFollowSet = true;
                            }
                        }
                        break;
                    }
                }
            }

            // 1 to 3 fuel pickups, scattered within 0.4 units like the ammo.
            totalNeeded = Random.Range(1, 4);

            for (int t = 0; t < totalNeeded; t++)
            {
                for (int a = 0; a < TheBrain.control.FuelPoolSmall.childCount; a++)
                {
                    if (TheBrain.control.FuelPoolSmall.GetChild(a).gameObject.activeSelf == false)
                    {
                        TheBrain.control.FuelPoolSmall.GetChild(a).position = new Vector3(Random.Range(transform.position.x - 0.4f, transform.position.x + 0.4f), Random.Range(transform.position.y - 0.4f, transform.position.y + 0.4f), transform.position.z);
                        TheBrain.control.FuelPoolSmall.GetChild(a).gameObject.SetActive(true);
                        if (ControlTypeDetectScript.controlDetectStatic.isCoop == true)
                        {
                            if (player == 1)
                            {
                                // FuelSmallList must likewise follow FuelPoolSmall's child order.
                                TheBrain.control.FuelSmallList[a].PlayerToFollow = 1;
                                TheBrain.control.FuelSmallList[a].PlayerToFollowSet = true;
                            }
                            else
                            {
                                TheBrain.control.FuelSmallList[a].PlayerToFollow = 2;
                                TheBrain.control.FuelSmallList[a].PlayerToFollowSet = true;
                            }
                        }
                        break;
                    }
                }
            }

            // A roll from 0 to 99, compared against DropChance.
            totalNeeded = Random.Range(0, 100);

            if (totalNeeded < DropChance)
            {
                // Tries a random item first; if that one is in use, the loop below falls back to
                // the first free item, and nothing drops when all are in use.
                totalNeeded = Random.Range(0, TheBrain.control.Level1DropsPool.childCount);

                if (TheBrain.control.Level1DropsPool.GetChild(totalNeeded).gameObject.activeSelf == false)
                {
                    if (ControlTypeDetectScript.controlDetectStatic.isCoop == true)
                    {
                        if (player == 1)
                        {
                            // The CollectableScript sits on the item's first child, not on the
                            // pooled object itself.
                            TheBrain.control.Level1DropsPool.GetChild(totalNeeded).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 1;
                            TheBrain.control.Level1DropsPool.GetChild(totalNeeded).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                        }
                        else
                        {
                            TheBrain.control.Level1DropsPool.GetChild(totalNeeded).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 2;
                            TheBrain.control.Level1DropsPool.GetChild(totalNeeded).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                        }
                    }
                    else
                    {
                        TheBrain.control.Level1DropsPool.GetChild(totalNeeded).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 1;
                        TheBrain.control.Level1DropsPool.GetChild(totalNeeded).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                    }

                    // Placed exactly on the boss, unlike the scattered coins and pickups.
                    TheBrain.control.Level1DropsPool.GetChild(totalNeeded).position = transform.position;
                    TheBrain.control.Level1DropsPool.GetChild(totalNeeded).gameObject.SetActive(true);
                }
                else
                {
                    for (int a = 0; a < TheBrain.control.Level1DropsPool.childCount; a++)
                    {
                        if (TheBrain.control.Level1DropsPool.GetChild(a).gameObject.activeSelf == false)
                        {
                            if (ControlTypeDetectScript.controlDetectStatic.isCoop == true)
                            {
                                if (player == 1)
                                {
                                    TheBrain.control.Level1DropsPool.GetChild(a).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 1;
                                    TheBrain.control.Level1DropsPool.GetChild(a).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                                }
                                else
                                {
                                    TheBrain.control.Level1DropsPool.GetChild(a).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 2;
                                    TheBrain.control.Level1DropsPool.GetChild(a).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                                }
                            }
                            else
                            {
                                TheBrain.control.Level1DropsPool.GetChild(a).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 1;
                                TheBrain.control.Level1DropsPool.GetChild(a).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                            }

                            TheBrain.control.Level1DropsPool.GetChild(a).position = transform.position;
                            TheBrain.control.Level1DropsPool.GetChild(a).gameObject.SetActive(true);
                            break;
                        }   
                    }
                }

            }

        }

        /// <summary>
        /// Ends the fight once, however many hits arrive: sound, one explosion, an optional voice
        /// line, combo and rumble for the killer, camera shake, drops and score, then deactivation.
        /// A player value of 1 maps to false in the IncrementComboCounter, SetJoypadVibration and
        /// AddScore calls, and any other value maps to true.
        /// </summary>
        public void DestroyBoss(int player)
        {
            if (hasBeenDestroyed == false)
            {
                hasBeenDestroyed = true;

                TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.EnemyExplode1AC, transform, 1f, TheBrain.control.HighVol);

                for (int x = 0; x < TheBrain.control.EExplode2Pool.childCount; x++)
                {
                    if (TheBrain.control.EExplode2Pool.GetChild(x).gameObject.activeSelf == false)
                    {
                        TheBrain.control.EExplode2Pool.GetChild(x).position = MovementTransform.position;
                        TheBrain.control.EExplode2Pool.GetChild(x).gameObject.SetActive(true);
                        break;
                    }
                }

                // The victory voice and its subtitle depend on P1's voice setting, whichever
                // player scored the kill.
                if (TheBrain.control._dataToSave.P1Voice > 0)
                {
                    // The int Random.Range(0, Count) can return any index of WinningList.
                    int v = Random.Range(0, TheBrain.control.P1VoiceFXHolder.WinningList.Count);
                    TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.WinningList[v], MovementTransform, 1f, TheBrain.control._dataToSave.VoiceVolume);

                    if (TheBrain.control.SubsOn == true)
                    {
                        string TextToAdd = "- " + TheBrain.control.CurrentSubtitleStringHolder.WinningSubtitle;
                        ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, TextToAdd);
                    }
                }

                if (player == 1)
                {
                    TheBrain.control.CurrentGameManager.IncrementComboCounter(false);
                    ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(false, TheBrain.JoypadVibrationMotor.both, 0.6f, 0.4f);
                }
                else
                {
                    TheBrain.control.CurrentGameManager.IncrementComboCounter(true);
                    ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(true, TheBrain.JoypadVibrationMotor.both, 0.6f, 0.4f);
                }

                if (CameraShakeOnDestroy != Vector3.zero)
                {
                    TheBrain.control.CurrentGameManager.MainCamShaker.Shake(CameraShakeOnDestroy, 1.0f);
                }

                // Runs before the object is deactivated and moved, because the drops are
                // positioned from transform.position.
                CheckDrops(player);

                TheBrain.control.CurrentGameManager.BossDefeated = true;
                TheBrain.control.AddScore((player == 1) ? false : true, ScoreToGive);
                TheBrain.control.CurrentGameManager.IsInBoss = false;
                // Deactivation triggers OnDisable, which hides the indicator and stops coroutines.
                // The transform is then parked at BossPool, ready for the next OnEnable.
                gameObject.SetActive(false);
                MovementTransform.position = TheBrain.control.BossPool.position;
            }
        }

        /// <summary>
        /// Fires one projectile from each of the four centre guns, with the shot sound only on the
        /// first, so a volley makes one sound rather than four. Skipped during game over.
        /// </summary>
        public void ShootAllCentreGuns()
        {
            if (TheBrain.control.IsInGameOver == false)
            {
                ShootCentreNow(CentreGunList[0].transform);
                ShootCentreNowWithoutSound(CentreGunList[1].transform);
                ShootCentreNowWithoutSound(CentreGunList[2].transform);
                ShootCentreNowWithoutSound(CentreGunList[3].transform);
            }
        }

        /// <summary>
        /// Fires a single centre gun by index 0 to 3, with its own sound; other values do nothing.
        /// </summary>
        public void ShootCentreGuns(int gunNumber)
        {
            switch (gunNumber)
            {
                default:
                    break;
                case 0:
                    ShootCentreNow(CentreGunList[0].transform);
                    break;
                case 1:
                    ShootCentreNow(CentreGunList[1].transform);
                    break;
                case 2:
                    ShootCentreNow(CentreGunList[2].transform);
                    break;
                case 3:
                    ShootCentreNow(CentreGunList[3].transform);
                    break;
            }
        }

        /// <summary>
        /// Takes the first free projectile in EnemyProjPool2 and launches it from the gun's first
        /// child, keeping the gun's z and copying its rotation unchanged. The sound only plays when
        /// a projectile is free; with the pool exhausted nothing happens.
        /// </summary>
        public void ShootCentreNow(Transform shootTrans)
        {
            for (int a = 0; a < TheBrain.control.EnemyProjPool2.childCount; a++)
            {
                if (TheBrain.control.EnemyProjPool2.GetChild(a).gameObject.activeSelf == false)
                {
                    TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerLaserAC, transform, 0.7f, TheBrain.control.VLowVol);
                    TheBrain.control.EnemyProjPool2.GetChild(a).position = new Vector3(shootTrans.GetChild(0).position.x, shootTrans.GetChild(0).position.y, shootTrans.position.z);
                    TheBrain.control.EnemyProjPool2.GetChild(a).eulerAngles = shootTrans.eulerAngles;
                    TheBrain.control.EnemyProjPool2.GetChild(a).gameObject.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Same launch as ShootCentreNow without the sound, used for the rest of a volley.
        /// </summary>
        public void ShootCentreNowWithoutSound(Transform shootTrans)
        {
            for (int a = 0; a < TheBrain.control.EnemyProjPool2.childCount; a++)
            {
                if (TheBrain.control.EnemyProjPool2.GetChild(a).gameObject.activeSelf == false)
                {
                    TheBrain.control.EnemyProjPool2.GetChild(a).position = new Vector3(shootTrans.GetChild(0).position.x, shootTrans.GetChild(0).position.y, shootTrans.position.z);
                    TheBrain.control.EnemyProjPool2.GetChild(a).eulerAngles = shootTrans.eulerAngles;
                    TheBrain.control.EnemyProjPool2.GetChild(a).gameObject.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Fires side gun gunNumber and its partner gunNumber + 12 together, for gunNumber 0 to 11.
        /// A deactivated gun is skipped, so pairs thin out as guns are lost, and each shot plays
        /// its own sound.
        /// </summary>
        public void ShootGuns(int gunNumber)
        {
            if (TheBrain.control.IsInGameOver == false)
            {
                switch (gunNumber)
                {
                    default:
                        break;
                    case 0:
                        if (GunList[0].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[0].transform);
                        }
                        if (GunList[12].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[12].transform);
                        }
                        break;
                    case 1:
                        if (GunList[1].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[1].transform);
                        }
                        if (GunList[13].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[13].transform);
                        }
                        break;
                    case 2:
                        if (GunList[2].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[2].transform);
                        }
                        if (GunList[14].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[14].transform);
                        }
                        break;
                    case 3:
                        if (GunList[3].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[3].transform);
                        }
                        if (GunList[15].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[15].transform);
                        }
                        break;
                    case 4:
                        if (GunList[4].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[4].transform);
                        }
                        if (GunList[16].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[16].transform);
                        }
                        break;
                    case 5:
                        if (GunList[5].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[5].transform);
                        }
                        if (GunList[17].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[17].transform);
                        }
                        break;
                    case 6:
                        if (GunList[6].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[6].transform);
                        }
                        if (GunList[18].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[18].transform);
                        }
                        break;
                    case 7:
                        if (GunList[7].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[7].transform);
                        }
                        if (GunList[19].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[19].transform);
                        }
                        break;
                    case 8:
                        if (GunList[8].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[8].transform);
                        }
                        if (GunList[20].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[20].transform);
                        }
                        break;
                    case 9:
                        if (GunList[9].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[9].transform);
                        }
                        if (GunList[21].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[21].transform);
                        }
                        break;
                    case 10:
                        if (GunList[10].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[10].transform);
                        }
                        if (GunList[22].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[22].transform);
                        }
                        break;
                    case 11:
                        if (GunList[11].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[11].transform);
                        }
                        if (GunList[23].activeSelf == true)
                        {
                            ShootNowWithSound(GunList[23].transform);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Launches one BossProjectilePool shot from the gun's first child, turned 90 degrees
        /// further on z than the gun, with no sound.
        /// </summary>
        public void ShootNow(Transform shootTrans)
        {
            for (int a = 0; a < TheBrain.control.BossProjectilePool.childCount; a++)
            {
                if (TheBrain.control.BossProjectilePool.GetChild(a).gameObject.activeSelf == false)
                {
                    TheBrain.control.BossProjectilePool.GetChild(a).position = new Vector3(shootTrans.GetChild(0).position.x, shootTrans.GetChild(0).position.y, shootTrans.position.z);
                    TheBrain.control.BossProjectilePool.GetChild(a).eulerAngles = new Vector3(shootTrans.eulerAngles.x, shootTrans.eulerAngles.y, shootTrans.eulerAngles.z + 90f);
                    TheBrain.control.BossProjectilePool.GetChild(a).gameObject.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Same as ShootNow but plays PlayerLaserAC with 0.5 and VVLowVol, where the centre guns
        /// pass 0.7 and VLowVol; the sound is skipped when no projectile is free.
        /// </summary>
        public void ShootNowWithSound(Transform shootTrans)
        {
            for (int a = 0; a < TheBrain.control.BossProjectilePool.childCount; a++)
            {
                if (TheBrain.control.BossProjectilePool.GetChild(a).gameObject.activeSelf == false)
                {
                    TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerLaserAC, transform, 0.5f, TheBrain.control.VVLowVol);
                    TheBrain.control.BossProjectilePool.GetChild(a).position = new Vector3(shootTrans.GetChild(0).position.x, shootTrans.GetChild(0).position.y, shootTrans.position.z);
                    TheBrain.control.BossProjectilePool.GetChild(a).eulerAngles = new Vector3(shootTrans.eulerAngles.x, shootTrans.eulerAngles.y, shootTrans.eulerAngles.z + 90f);
                    TheBrain.control.BossProjectilePool.GetChild(a).gameObject.SetActive(true);
                    break;
                }
            }
        }
    }
}
