/*
 * Runs one pooled enemy or asteroid for a single life: spawn setup, movement, off-screen arrow,
 * shooting, a bomb countdown, damage and death. OnEnable calls InitialiseEnemy, which rerolls
 * speed, scale, spin, shot timer and facing, so the same object can be reactivated from a pool.
 * Each Update moves the enemy, places its edge arrow, advances the shot timer, and tracks when the
 * main sprite first becomes visible and later leaves view; leaving view counts as an escape and
 * removes it silently. Damage comes through the TakeDamage overloads, DamageToDestroy and trigger
 * contacts, and ends in KillEnemy (score, combo, effects, drops) or KillEnemySilently (bookkeeping
 * only). Shared game state, pools and players are read through the static control object imported
 * from TheBrain, and combo groups coordinate through ComboGroupHolderScript.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static TelraVan.TheBrain;
using UnityEngine.UI;
using TMPro;

namespace TelraVan
{
    public class EnemyScript : MonoBehaviour
    {
        /// <summary>
        /// Where MovementTransform is parked after a death outside a combo group; if left null, the
        /// dead enemy stays where it died.
        /// </summary>
        public Transform EnemyPoolTrans;
        public Animator ThisAnimator;

        /// <summary>
        /// Also set in Start when the object's name contains "Asteroid". KillEnemy uses it to
        /// decide whether a kill counts under LookingForAstroids or LookingForEnemiesOnly.
        /// </summary>
        public bool IsAstroid;
        /// <summary>
        /// Index into control._dataToSave.EnemiesSeenList that is flagged the first time this enemy
        /// is visible, so it must lie inside that list's range.
        /// </summary>
        public int EnemySeenIndex;

        /// <summary>
        /// Reactivated on every InitialiseEnemy. Whether hits are absorbed is decided only by the
        /// HasShield flag, not by this object.
        /// </summary>
        public GameObject ShieldGO;
        /// <summary>
        /// When this list has entries, bomb flashing and material resets apply to these renderers
        /// instead of ThisMainSR.
        /// </summary>
        public List<SpriteRenderer> BombFlashSRList = new List<SpriteRenderer>();

        [Tooltip("If left null will use SR on this gameObject, used to check if on screen and visible")]
        public SpriteRenderer ThisMainSR;
        /// <summary>
        /// Non-null marks the enemy as a member of a combo group. Arrow and facing logic are then
        /// skipped, death leaves the transform in place, and TakeDamage(int, int) runs the
        /// shoot-in-order checks against the group.
        /// </summary>
        public ComboGroupHolderScript ThisGroupHolder;
        /// <summary>
        /// Zero-based position of this enemy in the group's shooting order; it is compared with the
        /// last id the player hit plus one.
        /// </summary>
        public int EnemyIdInGroup;
        /// <summary>
        /// While the group holder is active, this enemy writes its position to LastInGroupFinalPos
        /// every frame and again when hit in order.
        /// </summary>
        public bool LastInGroup;
        public bool StartWithShield;
        /// <summary>
        /// While true, the next damage call only clears the flag and takes no hits away; it is set
        /// only by GainShield when StartWithShield is on.
        /// </summary>
        [HideInInspector]
        public bool HasShield;
        /// <summary>
        /// Copied into hitsRemaining on every InitialiseEnemy, so damage taken in a previous life
        /// never carries over.
        /// </summary>
        public int MaxHits = 1;
        /// <summary>
        /// Multiplies DamageToCause when this enemy rams a mothership: with the defaults, 1 × 5 = 5
        /// damage.
        /// </summary>
        public int MotherDamageFactor = 5;
        /// <summary>
        /// When false, leaving the screen still removes the enemy silently but adds nothing to the
        /// escaped count.
        /// </summary>
        public bool CanEscape = true;
        public ShootType EnemyShootType;
        public AmmoType EnemyAmmoType;
        /// <summary>
        /// Pool the death explosion is taken from in KillEnemy; ParticlePoolType.none skips the
        /// explosion.
        /// </summary>
        public ParticlePoolType ParticlePoolType = ParticlePoolType.Enemy1Explode;
        public AudioClipType DestroyAudioType = AudioClipType.eExplode1;
        /// <summary>
        /// Strength of the joypad rumble fired by SetKillVibration on a scored kill; none skips it.
        /// </summary>
        public VibrationLevel VibrationOnDeath;
        /// <summary>
        /// shotTimerMax is rolled between MinShotTimer and MaxShotTimer on each initialise: with
        /// 2.6 and 4 the cycle lasts somewhere from 2.6 to 4 seconds of on-screen time.
        /// </summary>
        public float MinShotTimer = 2.6f;
        public float MaxShotTimer = 4f;
        /// <summary>
        /// When true the shot timer starts at a random point in its cycle, so enemies spawned
        /// together do not fire in step.
        /// </summary>
        public bool RandomiseShotTimerStartPoint = true;

        /// <summary>
        /// Length of one shot cycle in seconds. CalculateShotTimer rerolls it on every initialise
        /// for any enemy whose shoot type is not none.
        /// </summary>
        [HideInInspector]
        public float shotTimerMax = .8f;

        /// <summary>
        /// A zero vector turns the shake off; any other value is passed to the camera shaker on a
        /// scored kill.
        /// </summary>
        [Tooltip("intensity, duration, decay")]
        public Vector3 CameraShakeOnDestroy = Vector3.zero;

        /// <summary>
        /// The transform that is moved, rotated, scaled, deactivated and parked; Awake falls back
        /// to this object's own transform.
        /// </summary>
        public Transform MovementTransform;
        /// <summary>
        /// currentSpeed is rolled uniformly between SpeedMin and SpeedMax on each initialise, so
        /// with the defaults an enemy moves 0.4–0.8 units per second times the game speed.
        /// </summary>
        public float SpeedMin = 0.4f;
        public float SpeedMax = 0.8f;
        /// <summary>
        /// Spun each frame by currentInnerRotationSpeed; it must be set whenever a non-zero spin
        /// can be rolled, or Update throws.
        /// </summary>
        public Transform InnerTransform;
        /// <summary>
        /// Lower and upper bounds for the spin speed in degrees per second; InitialiseEnemy rolls
        /// between them and flips the sign half the time.
        /// </summary>
        public float InnertrsformRotationSpeed;
        public float InnertrsformRotationSpeedMax;
        public float currentInnerRotationSpeed;
        /// <summary>
        /// May be replaced by FollowSpeed while chasing a player; realSpeed keeps the rolled value
        /// so it can be restored.
        /// </summary>
        float currentSpeed;

        /// <summary>
        /// Edge-of-screen arrow that warns of an enemy about to enter; its sprite alpha is driven
        /// by HandleArrowAligners.
        /// </summary>
        public GameObject ArrowAligner;
        public SpriteRenderer ArrowAlignerSR;

        /// <summary>
        /// Score handed to control.AddScore on a scored kill only; silent kills and bomb blow-ups
        /// give nothing.
        /// </summary>
        public int ScoreToGive = 10;
        /// <summary>
        /// Any value above 0 enables small ammo drops. If RandomSmallAmmoDropMax is larger, 1 to
        /// RandomSmallAmmoDropMax pickups spawn; otherwise exactly one. The fuel fields below work
        /// the same way.
        /// </summary>
        public int SmallAmmoDrop = 1;
        public int RandomSmallAmmoDropMax = 4;
        public int SmallFuelDrop = 1;
        public int RandomSmallFuelDropMax = 4;
        /// <summary>
        /// Selects the rare-drop pool: 0 means none, 1–3 pick the level pools, and any other value
        /// falls back to the level 1 pool.
        /// </summary>
        public int DropLevelPool = 1;
        /// <summary>
        /// Each transform fires one projectile from the enemy's ammo pool, using its position and
        /// rotation, when the bomb blows up.
        /// </summary>
        public List<Transform> OnDeathShootTransList = new List<Transform>();
        /// <summary>
        /// Any value above 0 spawns between SmallAstroidDrop and RandomSmallAstroidDropMax small
        /// asteroids, both inclusive, on a scored kill.
        /// </summary>
        public int SmallAstroidDrop = 0;
        public int RandomSmallAstroidDropMax;
        /// <summary>
        /// When true, SetFacingDirection may move the spawn to the top edge (25%) or, in Survival
        /// only, to the bottom edge (24%).
        /// </summary>
        public bool ForceTopOrBottomChance;
        /// <summary>
        /// Percent chance from 0 to 100 of a rare drop; the roll is 0–99, so 30 gives a drop on 30
        /// of 100 rolls.
        /// </summary>
        public int DropChance;

        /// <summary>
        /// True while MovementTransform.gameObject sits in
        /// control.CurrentGameManager.VisibleEnemyList, so the kill and escape paths remove it only
        /// once.
        /// </summary>
        public bool IsInVisibleEnemyList;
        /// <summary>
        /// When set, HasBombCounter is cleared on each initialise and turned on only when the enemy
        /// first gets within FollowDistance of a player.
        /// </summary>
        public bool HasBombCounterOnFollow;
        /// <summary>
        /// Enables the countdown: once the enemy is visible, Update starts HandleBombCounterCo,
        /// which ends in BlowUp.
        /// </summary>
        public bool HasBombCounter;
        public TextMeshProUGUI BombCounterTMP;
        /// <summary>
        /// Ticks left before BlowUp; shown in BombCounterTMP when that is set.
        /// </summary>
        public int CurrentBombCounter;
        /// <summary>
        /// The start count is rolled inclusively between RandomStartBombCounter and
        /// StartBombCounter: with 5 and 9, any whole value from 5 to 9.
        /// </summary>
        public int StartBombCounter = 9;
        public int RandomStartBombCounter = 5;
        /// <summary>
        /// Seconds between ticks, so a count of 9 with a gap of 2 blows up 18 seconds after the
        /// countdown starts.
        /// </summary>
        public float BombCounterGapTimeInSeconds = 2;
        /// <summary>
        /// Compared with the tick count, not with seconds: with 3, flashing begins when the counter
        /// drops to 2.
        /// </summary>
        public float BombFlashStartTime = 3;
        /// <summary>
        /// Keeps Update from starting the countdown coroutine more than once per life.
        /// </summary>
        bool BombCounterStarted;
        bool hasStartedFlashing;
        /// <summary>
        /// Half-period of the flash. It is reset to 0.3 on each initialise and cut to 0.2 when the
        /// counter drops below 2.
        /// </summary>
        float flashTime = 0.3f;

        /// <summary>
        /// When true, CalculateScale gives the enemy a uniform random x and y scale between
        /// MinScale and MaxScale.
        /// </summary>
        public bool RandomiseScale = true;
        public float MinScale = 0.2f;
        public float MaxScale = 0.4f;
        /// <summary>
        /// Emission is set to 0 on death and restored to MainPSEmissionRate shortly after each
        /// initialise.
        /// </summary>
        public ParticleSystem MainParticles;
        public float MainPSEmissionRate = 100;

        //CachedVariables
        float currentShotTimer;
        /// <summary>
        /// Muzzle for basic shots; ShootNow fires nothing while this is null.
        /// </summary>
        public Transform EnemyShootTrans1;
        /// <summary>
        /// Rotation captured in Awake and restored on death, so a pooled enemy does not keep its
        /// last heading in the pool.
        /// </summary>
        Quaternion startRot;
        /// <summary>
        /// Damage dealt to a player ship on contact; it is also the base for mothership damage.
        /// </summary>
        public int DamageToCause = 1;
        /// <summary>
        /// 1 means player 1, and any other value is treated as player 2 for score, combo, kill
        /// counts, drop following and vibration. It is reset to 1 on each initialise.
        /// </summary>
        public int PlayerWhoKilled = 1;

        /// <summary>
        /// Hits left before KillEnemy; it can go below zero when one hit deals more damage than
        /// remains.
        /// </summary>
        int hitsRemaining = 1;
        /// <summary>
        /// When true, SetFacingDirection picks the facing from where the enemy spawned, overwriting
        /// StartFacingDirection.
        /// </summary>
        public bool AutoDetectStartFacingDir = true;
        public FacingDirection StartFacingDirection = FacingDirection.FaceRight;
        /// <summary>
        /// Once true, the follow modes keep their current target instead of picking the nearer
        /// player again.
        /// </summary>
        public bool PlayerToFollowSet;

        //Movement
        public bool HasBeenOnScreen;

        /// <summary>
        /// Selects the branch MoveNow runs every frame.
        /// </summary>
        public MoveType MovementType = MoveType.StraightLine;
        /// <summary>
        /// 1 follows player 1, any other value follows player 2; in co-op it switches over when the
        /// followed ship is inactive.
        /// </summary>
        public int PlayerToFollow = 1;
        /// <summary>
        /// Speed used while chasing inside FollowDistance; 0 keeps the rolled speed.
        /// </summary>
        public float FollowSpeed;
        /// <summary>
        /// Compared with the squared distance to the player, so 10 means a radius of about 3.16
        /// units.
        /// </summary>
        public float FollowDistance = 10;
        /// <summary>
        /// When set, touching another Enemy-tagged object destroys this enemy and marks it
        /// WasDestroyedByOtherEnemy.
        /// </summary>
        public bool DestroyedByOtherEnemies;
        /// <summary>
        /// When set, touching another Enemy-tagged object calls DamageToDestroy on that enemy's
        /// EnemyScript.
        /// </summary>
        public bool DestroyOtherEnemies;
        /// <summary>
        /// Set when the death came from another enemy; KillEnemy still gives score but skips the
        /// combo and kill counts.
        /// </summary>
        public bool WasDestroyedByOtherEnemy;
        /// <summary>
        /// The speed rolled for this life, used to restore currentSpeed after a FollowSpeed chase.
        /// </summary>
        float realSpeed;
        /// <summary>
        /// Keeps KillEnemy and KillEnemySilently from running twice in one life, and ends the flash
        /// loop.
        /// </summary>
        bool hasBeenKilled;
        bool movedToPool;

        /// <summary>
        /// Resolves the transforms and renderers every other method relies on; it runs once, before
        /// the first OnEnable.
        /// </summary>
        private void Awake()
        {
            // With no separate mover set, the enemy moves itself.
            if (MovementTransform == null)
            {
                MovementTransform = transform;
            }
            else if (InnerTransform == null && MovementTransform == transform.parent)
            {
                InnerTransform = transform;
            }
            // Captured before SetFacingDirection rotates the mover, so death can restore the
            // prefab's rotation.
            startRot = MovementTransform.rotation;
            SetFacingDirection();

            // Nearly every method reads ThisMainSR.isVisible, so a missing renderer is logged here
            // and later calls would fail.
            if (ThisMainSR == null)
            {
                if (gameObject.GetComponent<SpriteRenderer>())
                {
                    ThisMainSR = gameObject.GetComponent<SpriteRenderer>();
                }
                else
                {
                    Debug.LogError("No SpriteRenderer set or attached to " + gameObject.name);
                }
            }

            // Fills in the arrow's renderer from the arrow object when only the object was
            // assigned.
            if (ArrowAligner != null && ArrowAlignerSR == null)
            {
                ArrowAlignerSR = ArrowAligner.GetComponent<SpriteRenderer>();
            }
        }

        /// <summary>
        /// Name-based detection runs after Awake, so the flag is in place before any kill is
        /// counted.
        /// </summary>
        private void Start()
        {
            if (gameObject.name.Contains("Asteroid"))
            {
                IsAstroid = true;
            }
        }

        /// <summary>
        /// Each activation, including reuse from a pool, starts a fresh life.
        /// </summary>
        private void OnEnable()
        {
            InitialiseEnemy();
        }

        /// <summary>
        /// Stops the bomb, flash and particle coroutines, so a deactivated enemy can never blow up
        /// or flash later.
        /// </summary>
        private void OnDisable()
        {
            StopAllCoroutines();

            if (ArrowAligner != null)
            {
                // Hides the arrow so it is not left showing while the enemy sits in the pool.
                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Movement runs first so the arrow and the visibility checks use this frame's
            // position.
            MoveNow();
            HandleArrowAligners();
            HandleTimers();

            // Spin is frame-rate independent: 90 means 90 degrees per second, and the sign chooses
            // the direction.
            if (currentInnerRotationSpeed != 0)
            {
                InnerTransform.Rotate(0, 0, Time.deltaTime * currentInnerRotationSpeed);
            }

            // Keeps the group's final position current while the group is alive, for later use by
            // the group holder.
            if (ThisGroupHolder != null && ThisGroupHolder.gameObject.activeSelf)
            {
                if (LastInGroup)
                {
                    ThisGroupHolder.LastInGroupFinalPos = MovementTransform.position;
                }
            }

            ///
            /// Visibility and CanEscape checks
            /// 

            if (!HasBeenOnScreen)
            {
                // The first visible frame registers the enemy as on screen; the escape checks
                // below only run after this.
                if (ThisMainSR.isVisible)
                {
                    // The mover's GameObject is added, and the removal loops compare against that
                    // same object.
                    control.CurrentGameManager.VisibleEnemyList.Add(MovementTransform.gameObject);
                    IsInVisibleEnemyList = true;

                    HasBeenOnScreen = true;

                    // Records in the save data that this kind of enemy has been seen.
                    if (control._dataToSave.EnemiesSeenList[EnemySeenIndex] == false)
                    {
                        control._dataToSave.EnemiesSeenList[EnemySeenIndex] = true;
                    }
                }
            }
            else
            {
                // Once it has been on screen, losing visibility is treated as leaving the play
                // area.
                if (!ThisMainSR.isVisible)
                {
                    //Escaped?
                    if (CanEscape)
                    {
                        // ProtectMother always passes false. ToTheDeath passes false when the
                        // enemy left on the left half (x < 0) and true on the right half.
                        if (control.CurrentGameMode == GameMode.ProtectMother)
                        {
                            control.CurrentGameManager.IncrementEscapedCount(false);
                        }
                        else if (control.CurrentGameMode == GameMode.ToTheDeath)
                        {
                            if (MovementTransform.position.x < 0)
                            {
                                control.CurrentGameManager.IncrementEscapedCount(false);
                            }
                            else
                            {
                                control.CurrentGameManager.IncrementEscapedCount(true);
                            }
                        }
                    }

                    //remove from list even if it can't escape
                    if (IsInVisibleEnemyList)
                    {
                        // Removes only the first matching entry, which is enough because
                        // IsInVisibleEnemyList stops the enemy being added twice.
                        for (int i = 0; i < control.CurrentGameManager.VisibleEnemyList.Count; i++)
                        {
                            if (control.CurrentGameManager.VisibleEnemyList[i] == MovementTransform.gameObject)
                            {
                                control.CurrentGameManager.VisibleEnemyList.RemoveAt(i);
                                break;
                            }
                        }
                        IsInVisibleEnemyList = false;
                    }

                    // No score, drops or effects for an enemy that simply left the screen.
                    KillEnemySilently();
                }
                else
                {
                    // The countdown starts only while the enemy is on screen, including one armed
                    // later by FollowPlayerAtDistance.
                    if (HasBombCounter)
                    {
                        if (!BombCounterStarted)
                        {
                            HandleBombCounter();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the guard first so Update does not call this again on later frames.
        /// </summary>
        public void HandleBombCounter()
        {
            BombCounterStarted = true;
            StopCoroutine(HandleBombCounterCo());
            StartCoroutine(HandleBombCounterCo());
        }

        /// <summary>
        /// Waits one gap per tick and then lowers the count. Trace with a start of 5 and a gap of
        /// 2: after 2 s it is 4, then 3, then 2 (below 3, so flashing starts), then 1 (below 2, so
        /// flashes speed up), then 0 and BlowUp. A count already at 0 skips the loop and blows up
        /// at once.
        /// </summary>
        public IEnumerator HandleBombCounterCo()
        {
            while (CurrentBombCounter > 0)
            {
                yield return new WaitForSeconds(BombCounterGapTimeInSeconds);
                CurrentBombCounter--;
                if (BombCounterTMP != null)
                {
                    BombCounterTMP.text = CurrentBombCounter.ToString();
                }

                // Flashing is started only once; after that, each tick only checks whether to
                // speed it up.
                if (!hasStartedFlashing)
                {
                    if (CurrentBombCounter < BombFlashStartTime)
                    {
                        Flash();
                        hasStartedFlashing = true;
                    }
                }
                else
                {
                    if (CurrentBombCounter < 2)
                    {
                        flashTime = 0.2f;
                    }
                }
            }

            BlowUp();
        }

        /// <summary>
        /// Starts the alternating red flash, which runs until the enemy is killed or disabled.
        /// </summary>
        public void Flash()
        {
            StopCoroutine(FlashCo());
            StartCoroutine(FlashCo());
        }

        /// <summary>
        /// Switches to control.FlashRedMat for flashTime seconds and then to
        /// control.SpritesDiffuseMat for flashTime seconds. flashTime is read at each wait, so a
        /// change takes effect on the next half-cycle.
        /// </summary>
        IEnumerator FlashCo()
        {
            while (!hasBeenKilled)
            {
                yield return new WaitForSeconds(flashTime);

                // With no flash renderers listed, the main sprite flashes.
                if (BombFlashSRList.Count == 0)
                {
                    ThisMainSR.material = control.FlashRedMat;
                }
                else
                {
                    foreach (var i in BombFlashSRList)
                    {
                        i.material = control.FlashRedMat;
                    }
                }

                yield return new WaitForSeconds(flashTime);

                if (BombFlashSRList.Count == 0)
                {
                    ThisMainSR.material = control.SpritesDiffuseMat;
                }
                else
                {
                    foreach (var i in BombFlashSRList)
                    {
                        i.material = control.SpritesDiffuseMat;
                    }
                }
            }
        }

        /// <summary>
        /// Death by countdown: fires the death shots, spawns one bomb projectile and one explosion,
        /// plays the explosion sound, then removes the enemy without score, combo or drops.
        /// </summary>
        public void BlowUp()
        {
            HandleShootOnBlowUp();

            // Takes the first inactive child of each pool. If every child is active, that effect
            // is skipped.
            for (int i = 0; i < control.EnemyBombProjPool.childCount; i++)
            {
                if (!control.EnemyBombProjPool.GetChild(i).gameObject.activeSelf)
                {
                    control.EnemyBombProjPool.GetChild(i).position = MovementTransform.position;
                    control.EnemyBombProjPool.GetChild(i).gameObject.SetActive(true);
                    break;
                }
            }

            for (int i = 0; i < control.EExplode2Pool.childCount; i++)
            {
                if (!control.EExplode2Pool.GetChild(i).gameObject.activeSelf)
                {
                    control.EExplode2Pool.GetChild(i).position = MovementTransform.position;
                    control.EExplode2Pool.GetChild(i).gameObject.SetActive(true);
                    break;
                }
            }

            control.ReleaseReusableAudioSource(control.SoundFXHolder.EnemyExplode2AC, MovementTransform, 1, control.HighVol);
            KillEnemySilently();
        }

        #region Public Methods

        /// <summary>
        /// Resets all per-life state. OnEnable calls it, so each reactivation from the pool starts
        /// clean; the Calculate and facing steps reroll this life's random values.
        /// </summary>
        public void InitialiseEnemy()
        {
            // Clears any countdown, flash or particle coroutine still left from an earlier life.
            StopAllCoroutines();

            if (ShieldGO != null)
            {
                ShieldGO.SetActive(true);
            }

            hasStartedFlashing = false;
            IsInVisibleEnemyList = false;
            flashTime = 0.3f;
            WasDestroyedByOtherEnemy = false;

            // A follow-armed bomb starts unarmed and is turned on in MoveNow when the enemy first
            // gets close to a player.
            if (HasBombCounterOnFollow)
            {
                HasBombCounter = false;
            }

            // Removes any red flash material left from the previous life.
            if (BombFlashSRList.Count > 0)
            {
                foreach (var i in BombFlashSRList)
                {
                    i.material = control.SpritesDiffuseMat;
                }
            }

            if (ThisAnimator != null)
            {
                ThisAnimator.SetBool("IsFollowing", false);
            }

            // With a countdown and no flash list, the main sprite is the one that flashed, so it
            // gets the normal material back.
            if (HasBombCounter)
            {
                if (BombFlashSRList.Count == 0)
                {
                    ThisMainSR.material = control.SpritesDiffuseMat;
                }
                else
                {
                    foreach (var i in BombFlashSRList)
                    {
                        i.material = control.SpritesDiffuseMat;
                    }
                }
            }

            BombCounterStarted = false;

            // Random.Range with ints excludes its upper bound, so the + 1 makes StartBombCounter
            // reachable: with 5 and 9 the count is 5 to 9.
            if (HasBombCounter)
            {
                CurrentBombCounter = UnityEngine.Random.Range(RandomStartBombCounter, StartBombCounter + 1);
                if (BombCounterTMP != null)
                {
                    BombCounterTMP.text = CurrentBombCounter.ToString();
                }
            }

            // Re-arms the kill guard; until this runs, KillEnemy and KillEnemySilently do nothing.
            hasBeenKilled = false;

            // A float roll between the two bounds, then a 50% chance (a 0–99 roll under 50) to
            // spin the other way.
            currentInnerRotationSpeed = UnityEngine.Random.Range(InnertrsformRotationSpeed, InnertrsformRotationSpeedMax);
            if (UnityEngine.Random.Range(0, 100) < 50)
            {
                currentInnerRotationSpeed *= -1;
            }

            // Follow targets are chosen again in the first MoveNow frame of this life.
            PlayerToFollow = 1;
            PlayerToFollowSet = false;
            HasBeenOnScreen = false;
            PlayerWhoKilled = 1;
            movedToPool = false;
            // The hit count restarts at MaxHits, and a shield is granted only when StartWithShield
            // is on.
            hitsRemaining = MaxHits;

            if (StartWithShield)
            {
                GainShield();
            }

            // The scale and speed rolls do not depend on position; SetFacingDirection reads the
            // spawn position and may move the enemy to the top or bottom edge.
            CalculateScale();
            CalculateShotTimer();
            CalculateSpeed();
            SetFacingDirection();

            // Restarts the particle emission after a short delay, since death left it at zero.
            StopCoroutine(StartParticlesCo());
            StartCoroutine(StartParticlesCo());
        }

        /// <summary>
        /// Handle the Arrow Aligner. 3 conditions.
        /// 1. Enemy is completely off screen, so just shows arrows
        /// 2. The is an enemy on the edge of screen, shows and lights up proportionally as it gets closer
        /// 3. Enemy is in middle so no need for an arrow
        /// </summary>
        public void HandleArrowAligners()
        {
            // Group members never show an arrow.
            if (ThisGroupHolder != null)
                return;

            // Off screen, the arrow sits on the edge the enemy enters from, at the enemy's height
            // or width. Its alpha is |(distance × 0.5) − 1|: 2 units away gives 0, 1 unit away
            // gives 0.5, and on the edge line it reaches 1.
            if (!ThisMainSR.isVisible)
            {
                if (ArrowAligner != null)
                {
                    switch (StartFacingDirection)
                    {
                        case FacingDirection.FaceRight:
                            // An enemy facing right comes in from the left, so it uses the left
                            // aligner line.
                            ArrowAligner.transform.position = new Vector3(control.LeftArrowAlignerTrans.position.x, MovementTransform.position.y, 0);

                            // More than 2 units beyond the line, the arrow stays hidden.
                            if (MovementTransform.position.x < (control.LeftArrowAlignerTrans.position.x - 2))
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
                                break;
                            }

                            ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b,
                                Mathf.Abs((Mathf.Abs(control.LeftArrowAlignerTrans.position.x - MovementTransform.position.x) * 0.5f) - 1 - 0));
                            break;
                        case FacingDirection.FaceLeft:
                            ArrowAligner.transform.position = new Vector3(control.RightArrowAlignerTrans.position.x, MovementTransform.position.y, 0);
                            if (MovementTransform.position.x > (control.RightArrowAlignerTrans.position.x + 2))
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
                                break;
                            }

                            ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b,
                                Mathf.Abs((Mathf.Abs(control.RightArrowAlignerTrans.position.x - MovementTransform.position.x) * 0.5f) - 1 - 0));

                            break;
                        // An enemy facing up comes in from below, so it uses the bottom aligner
                        // line.
                        case FacingDirection.FaceUp:
                            ArrowAligner.transform.position = new Vector3(MovementTransform.position.x, control.BottomArrowAlignerTrans.position.y, 0);

                            if (MovementTransform.position.y < (control.BottomArrowAlignerTrans.position.y - 2))
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
                                break;
                            }

                            ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b,
                                Mathf.Abs((Mathf.Abs(control.BottomArrowAlignerTrans.position.y - MovementTransform.position.y) * 0.5f) - 1 - 0));

                            break;
                        case FacingDirection.FaceDown:
                            ArrowAligner.transform.position = new Vector3(MovementTransform.position.x, control.TopArrowAlignerTrans.position.y, 0);

                            if (MovementTransform.position.y > (control.TopArrowAlignerTrans.position.y + 2))
                            {
                                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
                                break;
                            }

                            ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b,
                                Mathf.Abs((Mathf.Abs(control.TopArrowAlignerTrans.position.y - MovementTransform.position.y) * 0.5f) - 1 - 0));

                            break;
                        // FaceRandom enemies do not move or change the arrow.
                        default:
                            break;
                    }
                }
            }
            else
            {
                // Once the enemy is visible, the arrow is hidden.
                if (ArrowAligner != null)
                {
                    ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0);
                }
            }
        }

        /// <summary>
        /// Each death-shoot transform takes the first inactive projectile from the enemy's ammo
        /// pool. Activating it makes it active, so the next transform gets the next free one. If
        /// the pool runs out, the remaining shots are skipped.
        /// </summary>
        void HandleShootOnBlowUp()
        {
            if (OnDeathShootTransList.Count > 0)
            {
                for (int q = 0; q < OnDeathShootTransList.Count; q++)
                {
                    for (int i = 0; i < control.GetAmmoPool(EnemyAmmoType).childCount; i++)
                    {
                        if (!control.GetAmmoPool(EnemyAmmoType).GetChild(i).gameObject.activeSelf)
                        {
                            control.GetAmmoPool(EnemyAmmoType).GetChild(i).position = OnDeathShootTransList[q].position;
                            control.GetAmmoPool(EnemyAmmoType).GetChild(i).rotation = OnDeathShootTransList[q].rotation;
                            control.GetAmmoPool(EnemyAmmoType).GetChild(i).gameObject.SetActive(true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Waits 0.1 s of real time, unaffected by time scale, then clears old particles and
        /// restores the emission rate.
        /// </summary>
        IEnumerator StartParticlesCo()
        {
            yield return new WaitForSecondsRealtime(0.1f);
            if (MainParticles != null)
            {
                MainParticles.Clear();
                MainParticles.SetEmissionRate(MainPSEmissionRate);
            }
        }

        /// <summary>
        /// Sends the collectable on the drop's first child to the player who made the kill: player
        /// 2 only in co-op when PlayerWhoKilled is not 1, otherwise player 1.
        /// </summary>
        void SetDropPlayerToFollow(Transform drop)
        {
            CollectableScript dropCollectable = drop.GetChild(0).GetComponent<CollectableScript>();
            if (ControlTypeDetectScript.controlDetectStatic.isCoop && PlayerWhoKilled != 1)
            {
                dropCollectable.PlayerToFollow = 2;
            }
            else
            {
                dropCollectable.PlayerToFollow = 1;
            }
            dropCollectable.PlayerToFollowSet = true;
        }

        /// <summary>
        /// Spawns the pickups for a scored kill at the mover's position: small ammo, small fuel,
        /// small asteroids and possibly one rare drop. Each spawn reuses an inactive pool child, so
        /// a full pool yields fewer items.
        /// </summary>
        public void CheckDrops()
        {
            if (SmallAmmoDrop > 0)
            {
                // Trace with the defaults (1 and 4): 4 > 1, so 1 to 4 ammo pickups spawn; if the
                // max were 1, the else branch spawns exactly one.
                if (RandomSmallAmmoDropMax > SmallAmmoDrop)
                {
                    int rand = UnityEngine.Random.Range(1, RandomSmallAmmoDropMax + 1);
                    for (int r = 0; r < rand; r++)
                    {
                        for (int i = 0; i < control.AmmoPoolSmall.childCount; i++)
                        {
                            if (!control.AmmoPoolSmall.GetChild(i).gameObject.activeSelf)
                            {
                                // Each pickup is scattered within ±0.4 units on x and y so several
                                // do not stack.
                                control.AmmoPoolSmall.GetChild(i).position = new Vector3(
                                   UnityEngine.Random.Range(MovementTransform.position.x - 0.4f, MovementTransform.position.x + 0.4f),
                                   UnityEngine.Random.Range(MovementTransform.position.y - 0.4f, MovementTransform.position.y + 0.4f),
                                    MovementTransform.position.z);

                                control.AmmoPoolSmall.GetChild(i).gameObject.SetActive(true);
                                // Uses the same index i into control.AmmoSmallList, so that list
                                // must follow the order of AmmoPoolSmall's children. Outside co-op
                                // the follow target is left as it is.
                                if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                                {
                                    if (PlayerWhoKilled == 1)
                                    {
                                        control.AmmoSmallList[i].PlayerToFollow = 1;
                                        control.AmmoSmallList[i].PlayerToFollowSet = true;
                                    }
                                    else
                                    {
                                        control.AmmoSmallList[i].PlayerToFollow = 2;
                                        control.AmmoSmallList[i].PlayerToFollowSet = true;
                                    }
                                }
                                // One pickup per roll; the outer loop decides how many rolls there
                                // are.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < control.AmmoPoolSmall.childCount; i++)
                    {
                        if (!control.AmmoPoolSmall.GetChild(i).gameObject.activeSelf)
                        {
                            control.AmmoPoolSmall.GetChild(i).position = new Vector3(
                               UnityEngine.Random.Range(MovementTransform.position.x - 0.4f, MovementTransform.position.x + 0.4f),
                               UnityEngine.Random.Range(MovementTransform.position.y - 0.4f, MovementTransform.position.y + 0.4f),
                                MovementTransform.position.z);

                            control.AmmoPoolSmall.GetChild(i).gameObject.SetActive(true);

                            if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                            {
                                if (PlayerWhoKilled == 1)
                                {
                                    control.AmmoSmallList[i].PlayerToFollow = 1;
                                    control.AmmoSmallList[i].PlayerToFollowSet = true;
                                }
                                else
                                {
                                    control.AmmoSmallList[i].PlayerToFollow = 2;
                                    control.AmmoSmallList[i].PlayerToFollowSet = true;
                                }
                            }
                            break;
                        }
                    }
                }
            }

            // Same rules as the ammo drop, using the fuel pool and control.FuelSmallList.
            if (SmallFuelDrop > 0)
            {
                if (RandomSmallFuelDropMax > SmallFuelDrop)
                {
                    int rand = UnityEngine.Random.Range(1, RandomSmallFuelDropMax + 1);
                    for (int r = 0; r < rand; r++)
                    {
                        for (int i = 0; i < control.FuelPoolSmall.childCount; i++)
                        {
                            if (!control.FuelPoolSmall.GetChild(i).gameObject.activeSelf)
                            {
                                control.FuelPoolSmall.GetChild(i).position = new Vector3(
                                    UnityEngine.Random.Range(MovementTransform.position.x - 0.4f, MovementTransform.position.x + 0.4f),
                                    UnityEngine.Random.Range(MovementTransform.position.y - 0.4f, MovementTransform.position.y + 0.4f),
                                    MovementTransform.position.z);

                                control.FuelPoolSmall.GetChild(i).gameObject.SetActive(true);

                                if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                                {
                                    if (PlayerWhoKilled == 1)
                                    {
                                        control.FuelSmallList[i].PlayerToFollow = 1;
                                        control.FuelSmallList[i].PlayerToFollowSet = true;
                                    }
                                    else
                                    {
                                        control.FuelSmallList[i].PlayerToFollow = 2;
                                        control.FuelSmallList[i].PlayerToFollowSet = true;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < control.FuelPoolSmall.childCount; i++)
                    {
                        if (!control.FuelPoolSmall.GetChild(i).gameObject.activeSelf)
                        {
                            control.FuelPoolSmall.GetChild(i).position = new Vector3(
                                UnityEngine.Random.Range(MovementTransform.position.x - 0.4f, MovementTransform.position.x + 0.4f),
                                UnityEngine.Random.Range(MovementTransform.position.y - 0.4f, MovementTransform.position.y + 0.4f),
                                MovementTransform.position.z);

                            control.FuelPoolSmall.GetChild(i).gameObject.SetActive(true);

                            if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                            {
                                if (PlayerWhoKilled == 1)
                                {
                                    control.FuelSmallList[i].PlayerToFollow = 1;
                                    control.FuelSmallList[i].PlayerToFollowSet = true;
                                }
                                else
                                {
                                    control.FuelSmallList[i].PlayerToFollow = 2;
                                    control.FuelSmallList[i].PlayerToFollowSet = true;
                                }
                            }
                            break;
                        }
                    }
                }
            }

            if (SmallAstroidDrop > 0)
            {
                // Inclusive roll: with 2 and 3, either 2 or 3 small asteroids spawn within ±0.5
                // units.
                int rand = UnityEngine.Random.Range(SmallAstroidDrop, RandomSmallAstroidDropMax + 1);
                for (int r = 0; r < rand; r++)
                {
                    for (int i = 0; i < control.SmallAstroidPool.childCount; i++)
                    {
                        if (!control.SmallAstroidPool.GetChild(i).gameObject.activeSelf)
                        {
                            control.SmallAstroidPool.GetChild(i).position = new Vector3(UnityEngine.Random.Range(MovementTransform.position.x - 0.5f, MovementTransform.position.x + 0.5f),
                                                                UnityEngine.Random.Range(MovementTransform.position.y - 0.5f, MovementTransform.position.y + 0.5f),
                                                                MovementTransform.position.z);
                            control.SmallAstroidPool.GetChild(i).gameObject.SetActive(true);
                            break;
                        }
                    }
                }
            }

            // One rare drop at most. It rolls 0–99 against DropChance, then picks a random child
            // of the level pool; if that child is busy, the first free one is used instead.
            if (DropChance > 0)
            {
                int r = 0;
                switch (DropLevelPool)
                {
                    // Level 0 gives no rare drop, whatever DropChance is.
                    case 0:
                        break;
                    case 1:
                        r = UnityEngine.Random.Range(0, 100);
                        if (r < DropChance)
                        {
                            r = UnityEngine.Random.Range(0, control.Level1DropsPool.childCount);
                            if (!control.Level1DropsPool.GetChild(r).gameObject.activeSelf)
                            {
                                // Only this level 1 path points the drop at the killing player;
                                // the other pools leave their follow setting unchanged.
                                SetDropPlayerToFollow(control.Level1DropsPool.GetChild(r));
                                control.Level1DropsPool.GetChild(r).position = MovementTransform.position;
                                control.Level1DropsPool.GetChild(r).gameObject.SetActive(true);
                            }
                            else
                            {
                                for (int i = 0; i < control.Level1DropsPool.childCount; i++)
                                {
                                    if (!control.Level1DropsPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        SetDropPlayerToFollow(control.Level1DropsPool.GetChild(i));
                                        control.Level1DropsPool.GetChild(i).position = MovementTransform.position;
                                        control.Level1DropsPool.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    case 2:
                        r = UnityEngine.Random.Range(0, 100);
                        if (r < DropChance)
                        {
                            r = UnityEngine.Random.Range(0, control.Level2DropsPool.childCount);
                            if (!control.Level2DropsPool.GetChild(r).gameObject.activeSelf)
                            {
                                control.Level2DropsPool.GetChild(r).position = MovementTransform.position;
                                control.Level2DropsPool.GetChild(r).gameObject.SetActive(true);
                            }
                            else
                            {
                                for (int i = 0; i < control.Level2DropsPool.childCount; i++)
                                {
                                    if (!control.Level2DropsPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        control.Level2DropsPool.GetChild(i).position = MovementTransform.position;
                                        control.Level2DropsPool.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    case 3:
                        r = UnityEngine.Random.Range(0, 100);
                        if (r < DropChance)
                        {
                            r = UnityEngine.Random.Range(0, control.Level3DropsPool.childCount);
                            if (!control.Level3DropsPool.GetChild(r).gameObject.activeSelf)
                            {
                                control.Level3DropsPool.GetChild(r).position = MovementTransform.position;
                                control.Level3DropsPool.GetChild(r).gameObject.SetActive(true);
                            }
                            else
                            {
                                for (int i = 0; i < control.Level3DropsPool.childCount; i++)
                                {
                                    if (!control.Level3DropsPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        control.Level3DropsPool.GetChild(i).position = MovementTransform.position;
                                        control.Level3DropsPool.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    // Unknown pool numbers use the level 1 pool, without setting a follow target.
                    default:
                        r = UnityEngine.Random.Range(0, 100);
                        if (r < DropChance)
                        {
                            r = UnityEngine.Random.Range(0, control.Level1DropsPool.childCount);
                            if (!control.Level1DropsPool.GetChild(r).gameObject.activeSelf)
                            {
                                control.Level1DropsPool.GetChild(r).position = MovementTransform.position;
                                control.Level1DropsPool.GetChild(r).gameObject.SetActive(true);
                            }
                            else
                            {
                                for (int i = 0; i < control.Level1DropsPool.childCount; i++)
                                {
                                    if (!control.Level1DropsPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        control.Level1DropsPool.GetChild(i).position = MovementTransform.position;
                                        control.Level1DropsPool.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Group reward: a drop from the group's DropPoolNumber pool, placed at this enemy, only
        /// while the group is still green. Level 1 takes the first free child; levels 2 and 3 try a
        /// random child and then fall back to the first free one.
        /// </summary>
        public void CheckForDropsCombo()
        {
            Debug.Log("IN1");
            if (ThisGroupHolder.DropPoolNumber > 0 && ThisGroupHolder.StillGreen)
            {
                Debug.Log("IN2");
                int r = 0;
                switch (ThisGroupHolder.DropPoolNumber)
                {
                    case 0:
                        break;
                    case 1:
                        Debug.Log("IN3");
                        for (int i = 0; i < control.Level1DropsPool.childCount; i++)
                        {
                            if (!control.Level1DropsPool.GetChild(i).gameObject.activeSelf)
                            {
                                Debug.Log("IN4");
                                control.Level1DropsPool.GetChild(i).position = MovementTransform.position;
                                control.Level1DropsPool.GetChild(i).gameObject.SetActive(true);
                                break;
                            }
                        }
                        break;
                    case 2:
                        r = UnityEngine.Random.Range(0, control.Level2DropsPool.childCount);
                        if (!control.Level2DropsPool.GetChild(r).gameObject.activeSelf)
                        {
                            control.Level2DropsPool.GetChild(r).position = MovementTransform.position;
                            control.Level2DropsPool.GetChild(r).gameObject.SetActive(true);
                        }
                        else
                        {
                            for (int i = 0; i < control.Level2DropsPool.childCount; i++)
                            {
                                if (!control.Level2DropsPool.GetChild(i).gameObject.activeSelf)
                                {
                                    control.Level2DropsPool.GetChild(i).position = MovementTransform.position;
                                    control.Level2DropsPool.GetChild(i).gameObject.SetActive(true);
                                    break;
                                }
                            }
                        }
                        break;
                    case 3:

                        r = UnityEngine.Random.Range(0, control.Level3DropsPool.childCount);
                        if (!control.Level3DropsPool.GetChild(r).gameObject.activeSelf)
                        {
                            control.Level3DropsPool.GetChild(r).position = MovementTransform.position;
                            control.Level3DropsPool.GetChild(r).gameObject.SetActive(true);
                        }
                        else
                        {
                            for (int i = 0; i < control.Level3DropsPool.childCount; i++)
                            {
                                if (!control.Level3DropsPool.GetChild(i).gameObject.activeSelf)
                                {
                                    control.Level3DropsPool.GetChild(i).position = MovementTransform.position;
                                    control.Level3DropsPool.GetChild(i).gameObject.SetActive(true);
                                    break;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Waits one frame, then places the first free level 1 drop at lastPos; the position is
        /// passed in because this enemy may have moved or been pooled by then.
        /// </summary>
        public IEnumerator DropStuffComboCo(Vector3 lastPos)
        {
            yield return null;

            for (int i = 0; i < control.Level1DropsPool.childCount; i++)
            {
                if (!control.Level1DropsPool.GetChild(i).gameObject.activeSelf)
                {
                    control.Level1DropsPool.GetChild(i).position = lastPos;
                    control.Level1DropsPool.GetChild(i).gameObject.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the initial heading, and with it the movement direction, since every mode moves
        /// along local up.
        /// </summary>
        public void SetFacingDirection()
        {
            // Group members keep the orientation given by their group.
            if (ThisGroupHolder != null)
                return;

            if (ArrowAligner != null)
            {
                ArrowAlignerSR.color = new Color(ArrowAlignerSR.color.r, ArrowAlignerSR.color.g, ArrowAlignerSR.color.b, 0f);
            }

            // Spawn position picks the edge: x < −9 faces right, x > 9 faces left, y < −5 faces
            // up, y > 5 faces down, otherwise random. The checks run in that order, so a corner
            // spawn at (−10, 6) faces right.
            if (AutoDetectStartFacingDir)
            {
                if (MovementTransform.position.x < -9)
                {
                    StartFacingDirection = FacingDirection.FaceRight;
                }
                else if (MovementTransform.position.x > 9)
                {
                    StartFacingDirection = FacingDirection.FaceLeft;
                }
                else if (MovementTransform.position.y < -5)
                {
                    StartFacingDirection = FacingDirection.FaceUp;
                }
                else if (MovementTransform.position.y > 5)
                {
                    StartFacingDirection = FacingDirection.FaceDown;
                }
                else
                {
                    StartFacingDirection = FacingDirection.FaceRandom;
                }
            }

            // The z angle turns local up toward the travel direction: 270 sends it right, 90 left,
            // 0 up and 180 down. The arrow gets the same angle so it points the same way.
            switch (StartFacingDirection)
            {
                case FacingDirection.FaceRight:
                    MovementTransform.eulerAngles = new Vector3(0, 0, 270);
                    if (ArrowAligner != null)
                    {
                        ArrowAligner.transform.eulerAngles = new Vector3(0, 0, 270);
                        ArrowAligner.transform.position = new Vector3(control.LeftArrowAlignerTrans.position.x, MovementTransform.position.y, 0);
                    }
                    break;
                case FacingDirection.FaceLeft:
                    MovementTransform.eulerAngles = new Vector3(0, 0, 90);
                    if (ArrowAligner != null)
                    {
                        ArrowAligner.transform.eulerAngles = new Vector3(0, 0, 90); ;
                        ArrowAligner.transform.position = new Vector3(control.RightArrowAlignerTrans.position.x, MovementTransform.position.y, 0);
                    }
                    break;
                case FacingDirection.FaceUp:
                    MovementTransform.eulerAngles = new Vector3(0, 0, 0);
                    if (ArrowAligner != null)
                    {
                        ArrowAligner.transform.eulerAngles = new Vector3(0, 0, 0); ;
                        ArrowAligner.transform.position = new Vector3(control.BottomArrowAlignerTrans.position.x, MovementTransform.position.y, 0);
                    }
                    break;
                case FacingDirection.FaceDown:
                    MovementTransform.eulerAngles = new Vector3(0, 0, 180);
                    if (ArrowAligner != null)
                    {
                        ArrowAligner.transform.eulerAngles = new Vector3(0, 0, 180); ;
                        ArrowAligner.transform.position = new Vector3(control.TopArrowAlignerTrans.position.x, MovementTransform.position.y, 0);
                    }
                    break;
                // A random full-circle heading with no arrow, for enemies spawned inside the
                // screen bounds.
                case FacingDirection.FaceRandom:
                    MovementTransform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f));
                    break;
                default:
                    break;
            }

            // Rolls 0–99. Below 25 the enemy moves to a random top spawn point and heads downward
            // at 120°–240°. Above 75, in Survival only, it moves to a bottom point and heads
            // upward at −60° to 60°. Any other roll keeps the earlier choice.
            if (ForceTopOrBottomChance)
            {
                int f = UnityEngine.Random.Range(0, 100);
                if (f < 25)
                {
                    MovementTransform.position = control.TopHolder.GetChild(UnityEngine.Random.Range(0, control.TopHolder.childCount)).position;
                    StartFacingDirection = FacingDirection.FaceDown;
                    MovementTransform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(120f, 240f));
                    if (ArrowAligner != null)
                    {
                        ArrowAligner.transform.eulerAngles = new Vector3(0, 0, 180); ;
                        ArrowAligner.transform.position = new Vector3(control.TopArrowAlignerTrans.position.x, MovementTransform.position.y, 0);
                    }
                }
                else if (f > 75 && control.CurrentGameMode == GameMode.Survival)
                {
                    MovementTransform.position = control.BottomHolder.GetChild(UnityEngine.Random.Range(0, control.BottomHolder.childCount)).position;
                    StartFacingDirection = FacingDirection.FaceUp;
                    MovementTransform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-60f, 60f));
                    if (ArrowAligner != null)
                    {
                        ArrowAligner.transform.eulerAngles = new Vector3(0, 0, 0); ;
                        ArrowAligner.transform.position = new Vector3(control.BottomArrowAlignerTrans.position.x, MovementTransform.position.y, 0);
                    }
                }
            }
        }

        /// <summary>
        /// One roll for both x and y keeps the sprite's proportions; z stays 1.
        /// </summary>
        public void CalculateScale()
        {
            if (RandomiseScale)
            {
                float f = UnityEngine.Random.Range(MinScale, MaxScale);
                MovementTransform.localScale = new Vector3(f, f, 1);
            }
        }

        /// <summary>
        /// realSpeed keeps this roll so a FollowSpeed chase can hand the normal speed back.
        /// </summary>
        public void CalculateSpeed()
        {
            currentSpeed = UnityEngine.Random.Range(SpeedMin, SpeedMax);
            realSpeed = currentSpeed;
        }

        /// <summary>
        /// A random start puts the first shot earlier than a full cycle: with shotTimerMax 3 and a
        /// start of 1.2, the timer reaches 3 after 1.8 s on screen, resets to 0, and fires on the
        /// next frame. A start of 0 fires on the first visible frame.
        /// </summary>
        public void CalculateShotTimer()
        {
            if (EnemyShootType != ShootType.none)
            {
                shotTimerMax = UnityEngine.Random.Range(MinShotTimer, MaxShotTimer);

                if (RandomiseShotTimerStartPoint)
                {
                    currentShotTimer = UnityEngine.Random.Range(0, shotTimerMax);
                }
                else
                {
                    currentShotTimer = 0;
                }
            }
        }

        /// <summary>
        /// Every mode moves along local up, scaled by deltaTime and control.CurrentGameSpeed, so
        /// heading comes only from rotation. The follow modes read both ships' positions each
        /// frame, so both ship lists must hold valid entries even in single player.
        /// </summary>
        public void MoveNow()
        {
            switch (MovementType)
            {
                // Keeps the heading set by SetFacingDirection.
                case MoveType.StraightLine:
                    MovementTransform.Translate(Vector3.up * Time.deltaTime * currentSpeed * control.CurrentGameSpeed);
                    break;
                // Magnet mode: inside the followed ship's CollectableDistance (compared with the
                // squared distance), the enemy turns to the ship and speeds up as it closes in.
                // Outside it, the enemy keeps moving straight ahead.
                case MoveType.PlayerMagnet:
                    //Head towards the player with CollectableDistance
                    float distanceP1 = (control.P1ShipSelector.PlayerShipList[control.P1Ship].transform.position - MovementTransform.position).sqrMagnitude;
                    // Squared distances avoid a square root, so the thresholds they are compared
                    // with work in squared units too.
                    float distanceP2 = (control.P2ShipSelector.PlayerShipList[control.P2Ship].transform.position - MovementTransform.position).sqrMagnitude;

                    //Set player to follow
                    if (PlayerToFollowSet)
                    {
                        // On the first frame nobody is set, so the else branch chooses a target
                        // and movement starts on the next frame.
                        if (PlayerToFollow == 1)
                        {
                            if (control.P1ShipSelector.PlayerShipList[control.P1Ship].gameObject.activeSelf)
                            {
                                // Inside magnet range the speed is multiplied by MagnetLevel ×
                                // CollectableDistance / distance²: with CollectableDistance 4 and
                                // a squared distance of 1, that is four times faster.
                                if (distanceP1 < control.P1ShipSelector.PlayerShipList[control.P1Ship].CollectableDistance)
                                {
                                    //Move towards player to get into distance
                                    Vector3 calc = control.P1ShipSelector.PlayerShipList[control.P1Ship].transform.position;
                                    // Z is ignored so only the direction on the 2D plane is used.
                                    calc.z = 0;
                                    Vector3 fromCalc = MovementTransform.position;

                                    calc.x = calc.x - fromCalc.x;
                                    calc.y = calc.y - fromCalc.y;

                                    // Atan2(−dx, dy) is the z angle whose local up points at the
                                    // target: a ship directly to the right (dx 1, dy 0) gives
                                    // −90°, which turns up into right.
                                    float angle = (Mathf.Atan2(-(calc.x), calc.y) * Mathf.Rad2Deg);

                                    Quaternion q = new Quaternion(0, 0, 0, 0);
                                    q = Quaternion.AngleAxis(angle, Vector3.forward);
                                    // Going through AngleAxis and eulerAngles normalises the angle
                                    // to 0–360 before it is applied.
                                    MovementTransform.rotation = Quaternion.Euler(new Vector3(0, 0, q.eulerAngles.z));

                                    MovementTransform.Translate(Vector3.up * Time.deltaTime * (currentSpeed * control.P1ShipSelector.PlayerShipList[control.P1Ship].MagnetLevel) * (control.P1ShipSelector.PlayerShipList[control.P1Ship].CollectableDistance / distanceP1) * control.CurrentGameSpeed);
                                }
                                else
                                {
                                    // A zero-speed enemy stays still outside range instead of
                                    // drifting.
                                    if (currentSpeed == 0)
                                        break;
                                    //Move normally
                                    MovementTransform.Translate(Vector3.up * Time.deltaTime * (currentSpeed) * control.CurrentGameSpeed);
                                }
                            }
                            else
                            {
                                // If the followed ship is inactive, a single-player enemy stops
                                // for the frame; in co-op it switches to the other player.
                                if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                                    break;

                                PlayerToFollow = 2;
                            }
                        }
                        else
                        {
                            if (control.P2ShipSelector.PlayerShipList[control.P2Ship].gameObject.activeSelf)
                            {
                                if (distanceP2 < control.P2ShipSelector.PlayerShipList[control.P2Ship].CollectableDistance)
                                {
                                    //Move towards player to get into distance
                                    Vector3 calc = control.P2ShipSelector.PlayerShipList[control.P2Ship].transform.position;
                                    calc.z = 0;
                                    Vector3 fromCalc = MovementTransform.position;

                                    calc.x = calc.x - fromCalc.x;
                                    calc.y = calc.y - fromCalc.y;

                                    float angle = (Mathf.Atan2(-(calc.x), calc.y) * Mathf.Rad2Deg);

                                    Quaternion q = new Quaternion(0, 0, 0, 0);
                                    q = Quaternion.AngleAxis(angle, Vector3.forward);
                                    MovementTransform.rotation = Quaternion.Euler(new Vector3(0, 0, q.eulerAngles.z));

                                    MovementTransform.Translate(Vector3.up * Time.deltaTime * (currentSpeed * control.P2ShipSelector.PlayerShipList[control.P2Ship].MagnetLevel) * (control.P2ShipSelector.PlayerShipList[control.P2Ship].CollectableDistance / distanceP2) * control.CurrentGameSpeed);
                                }
                                else
                                {
                                    if (currentSpeed == 0)
                                        break;
                                    //Move normally
                                    MovementTransform.Translate(Vector3.up * Time.deltaTime * (currentSpeed) * control.CurrentGameSpeed);
                                }
                            }
                            else
                            {
                                if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                                    break;

                                PlayerToFollow = 1;
                            }
                        }
                    }
                    else //Set follow
                    {
                        // Single player always follows player 1. In co-op the nearer ship is
                        // chosen, and a tie goes to player 2.
                        if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                        {
                            PlayerToFollow = 1;
                            PlayerToFollowSet = true;
                        }
                        else
                        {
                            if (distanceP1 < distanceP2)
                            {
                                PlayerToFollow = 1;
                                PlayerToFollowSet = true;
                            }
                            else
                            {
                                PlayerToFollow = 2;
                                PlayerToFollowSet = true;
                            }
                        }
                    }
                    break;
                // Chase mode: inside FollowDistance the enemy turns toward the followed ship and
                // flies at FollowSpeed. Outside it, the enemy keeps its last heading at its rolled
                // speed, so after a near pass it leaves on the line it was chasing.
                case MoveType.FollowPlayerAtDistance:

                    float distanceP1SS = (control.P1ShipSelector.PlayerShipList[control.P1Ship].transform.position - MovementTransform.position).sqrMagnitude;
                    float distanceP2SS = (control.P2ShipSelector.PlayerShipList[control.P2Ship].transform.position - MovementTransform.position).sqrMagnitude;

                    //Set player to follow
                    if (PlayerToFollowSet)
                    {
                        if (PlayerToFollow == 1)
                        {
                            if (control.P1ShipSelector.PlayerShipList[control.P1Ship].gameObject.activeSelf)
                            {
                                // Squared distance against FollowDistance: the default 10 means
                                // within about 3.16 units.
                                if (distanceP1SS < FollowDistance)
                                {
                                    // The first close approach arms the bomb with a fresh
                                    // inclusive count; Update then starts the countdown while the
                                    // enemy is visible.
                                    if (HasBombCounterOnFollow && !HasBombCounter)
                                    {
                                        CurrentBombCounter = UnityEngine.Random.Range(RandomStartBombCounter, StartBombCounter + 1);
                                        if (BombCounterTMP != null)
                                        {
                                            BombCounterTMP.text = CurrentBombCounter.ToString();
                                        }
                                        HasBombCounter = true;
                                    }

                                    //Move towards player to get into distance
                                    Vector3 calc = control.P1ShipSelector.PlayerShipList[control.P1Ship].transform.position;
                                    calc.z = 0;
                                    Vector3 fromCalc = MovementTransform.position;

                                    calc.x = calc.x - fromCalc.x;
                                    calc.y = calc.y - fromCalc.y;

                                    float angle = (Mathf.Atan2(-(calc.x), calc.y) * Mathf.Rad2Deg);

                                    Quaternion q = new Quaternion(0, 0, 0, 0);

                                    // Drives the animator's follow state for as long as the enemy
                                    // is within range.
                                    if (ThisAnimator != null)
                                    {
                                        ThisAnimator.SetBool("IsFollowing", true);
                                    }

                                    q = Quaternion.AngleAxis(angle, Vector3.forward);

                                    // A FollowSpeed of 0 keeps the rolled speed while chasing.
                                    if (FollowSpeed > 0)
                                    {
                                        currentSpeed = FollowSpeed;
                                    }

                                    MovementTransform.rotation = Quaternion.Euler(new Vector3(0, 0, q.eulerAngles.z));
                                    MovementTransform.Translate(Vector3.up * Time.deltaTime * currentSpeed * control.CurrentGameSpeed);
                                }
                                else
                                {
                                    // A zero-speed enemy stays still once the player moves away.
                                    if (currentSpeed == 0)
                                        break;
                                    //Move normally
                                    if (ThisAnimator != null)
                                    {
                                        ThisAnimator.SetBool("IsFollowing", false);
                                    }

                                    // Hands back the speed rolled for this life after a
                                    // FollowSpeed chase.
                                    if (FollowSpeed > 0)
                                    {
                                        currentSpeed = realSpeed;
                                    }

                                    MovementTransform.Translate(Vector3.up * Time.deltaTime * (currentSpeed) * control.CurrentGameSpeed);
                                }
                            }
                            else
                            {
                                if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                                    break;

                                PlayerToFollow = 2;
                            }
                        }
                        else
                        {
                            // Same chase logic against player 2's ship.
                            if (control.P2ShipSelector.PlayerShipList[control.P2Ship].gameObject.activeSelf)
                            {
                                if (distanceP2SS < FollowDistance)
                                {
                                    if (HasBombCounterOnFollow && !HasBombCounter)
                                    {
                                        CurrentBombCounter = UnityEngine.Random.Range(RandomStartBombCounter, StartBombCounter + 1);
                                        if (BombCounterTMP != null)
                                        {
                                            BombCounterTMP.text = CurrentBombCounter.ToString();
                                        }
                                        HasBombCounter = true;
                                    }

                                    //Move towards player to get into distance
                                    Vector3 calc = control.P2ShipSelector.PlayerShipList[control.P2Ship].transform.position;
                                    calc.z = 0;
                                    Vector3 fromCalc = MovementTransform.position;

                                    calc.x = calc.x - fromCalc.x;
                                    calc.y = calc.y - fromCalc.y;

                                    float angle = (Mathf.Atan2(-(calc.x), calc.y) * Mathf.Rad2Deg);

                                    Quaternion q = new Quaternion(0, 0, 0, 0);
                                    q = Quaternion.AngleAxis(angle, Vector3.forward);

                                    if (ThisAnimator != null)
                                    {
                                        ThisAnimator.SetBool("IsFollowing", true);
                                    }

                                    if (FollowSpeed > 0)
                                    {
                                        currentSpeed = FollowSpeed;
                                    }

                                    MovementTransform.rotation = Quaternion.Euler(new Vector3(0, 0, q.eulerAngles.z));
                                    MovementTransform.Translate(Vector3.up * Time.deltaTime * currentSpeed * control.CurrentGameSpeed);
                                }
                                else
                                {
                                    if (currentSpeed == 0)
                                        break;
                                    //Move normally

                                    if (ThisAnimator != null)
                                    {
                                        ThisAnimator.SetBool("IsFollowing", false);
                                    }

                                    if (FollowSpeed > 0)
                                    {
                                        currentSpeed = realSpeed;
                                    }

                                    MovementTransform.Translate(Vector3.up * Time.deltaTime * (currentSpeed) * control.CurrentGameSpeed);
                                }
                            }
                            else
                            {
                                if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                                    break;

                                PlayerToFollow = 1;
                            }
                        }
                    }
                    else //Set follow
                    {
                        if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                        {
                            PlayerToFollow = 1;
                            PlayerToFollowSet = true;
                        }
                        else
                        {
                            if (distanceP1SS < distanceP2SS)
                            {
                                PlayerToFollow = 1;
                                PlayerToFollowSet = true;
                            }
                            else
                            {
                                PlayerToFollow = 2;
                                PlayerToFollowSet = true;
                            }
                        }
                    }
                    break;
                // Always homes in on the followed ship at currentSpeed, with no distance limit. If
                // that ship is inactive in single player, the enemy stops in place.
                case MoveType.FollowPalyer:
                    float distanceP1FF = (control.P1ShipSelector.PlayerShipList[control.P1Ship].transform.position - MovementTransform.position).sqrMagnitude;
                    float distanceP2FF = (control.P2ShipSelector.PlayerShipList[control.P2Ship].transform.position - MovementTransform.position).sqrMagnitude;

                    if (PlayerToFollowSet)
                    {
                        if (PlayerToFollow == 1)
                        {
                            if (control.P1ShipSelector.PlayerShipList[control.P1Ship].gameObject.activeSelf)
                            {
                                //Move towards player to get into distance
                                Vector3 calc = control.P1ShipSelector.PlayerShipList[control.P1Ship].transform.position;
                                calc.z = 0;
                                Vector3 fromCalc = MovementTransform.position;

                                calc.x = calc.x - fromCalc.x;
                                calc.y = calc.y - fromCalc.y;

                                float angle = (Mathf.Atan2(-(calc.x), calc.y) * Mathf.Rad2Deg);

                                Quaternion q = new Quaternion(0, 0, 0, 0);
                                q = Quaternion.AngleAxis(angle, Vector3.forward);

                                MovementTransform.rotation = Quaternion.Euler(new Vector3(0, 0, q.eulerAngles.z));
                                MovementTransform.Translate(Vector3.up * Time.deltaTime * currentSpeed * control.CurrentGameSpeed);
                            }
                            else
                            {
                                // In co-op, a missing target moves the chase to the other player
                                // from the next frame.
                                if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                                {
                                    PlayerToFollow = 2;
                                }
                            }
                        }
                        else
                        {
                            if (control.P2ShipSelector.PlayerShipList[control.P2Ship].gameObject.activeSelf)
                            {   //Move towards player to get into distance
                                Vector3 calc = control.P2ShipSelector.PlayerShipList[control.P2Ship].transform.position;
                                calc.z = 0;
                                Vector3 fromCalc = MovementTransform.position;

                                calc.x = calc.x - fromCalc.x;
                                calc.y = calc.y - fromCalc.y;

                                float angle = (Mathf.Atan2(-(calc.x), calc.y) * Mathf.Rad2Deg);

                                Quaternion q = new Quaternion(0, 0, 0, 0);
                                q = Quaternion.AngleAxis(angle, Vector3.forward);

                                MovementTransform.rotation = Quaternion.Euler(new Vector3(0, 0, q.eulerAngles.z));
                                MovementTransform.Translate(Vector3.up * Time.deltaTime * currentSpeed * control.CurrentGameSpeed);
                            }
                            else
                            {
                                if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                                {
                                    PlayerToFollow = 1;
                                }
                            }
                        }
                    }
                    else //Set follow
                    {
                        if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                        {
                            PlayerToFollow = 1;
                            PlayerToFollowSet = true;
                        }
                        else
                        {
                            if (distanceP1FF < distanceP2FF)
                            {
                                PlayerToFollow = 1;
                                PlayerToFollowSet = true;
                            }
                            else
                            {
                                PlayerToFollow = 2;
                                PlayerToFollowSet = true;
                            }
                        }
                    }
                    break;
                case MoveType.none:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Nothing fires during game over. A basic shot takes the first inactive projectile from
        /// the ammo pool and gives it the muzzle's position and rotation.
        /// </summary>
        public void ShootNow()
        {
            if (!control.IsInGameOver)
            {
                switch (EnemyShootType)
                {
                    case ShootType.basic:
                        for (int i = 0; i < control.GetAmmoPool(EnemyAmmoType).childCount; i++)
                        {
                            if (!control.GetAmmoPool(EnemyAmmoType).GetChild(i).gameObject.activeSelf)
                            {
                                // With no muzzle set, the loop finds free projectiles but fires
                                // none.
                                if (EnemyShootTrans1 != null)
                                {
                                    control.GetAmmoPool(EnemyAmmoType).GetChild(i).position = EnemyShootTrans1.position;
                                    control.GetAmmoPool(EnemyAmmoType).GetChild(i).rotation = EnemyShootTrans1.rotation;
                                    control.GetAmmoPool(EnemyAmmoType).GetChild(i).gameObject.SetActive(true);
                                    break;
                                }
                            }
                        }
                        break;
                    case ShootType.none:
                        break;
                }
            }
        }

        /// <summary>
        /// The timer only runs while the main sprite is visible, so off-screen time does not count
        /// toward a shot.
        /// </summary>
        void HandleTimers()
        {
            if (EnemyShootType != ShootType.none)
            {
                if (ThisMainSR.isVisible)
                {
                    // A shot fires only when the timer sits at exactly 0, which happens at spawn
                    // (without the random start) or one frame after the cycle resets.
                    if (currentShotTimer == 0)
                    {
                        ShootNow();
                        // Moves the timer off zero so the shot is not repeated. The step below
                        // adds a second deltaTime in the same frame.
                        currentShotTimer += Time.deltaTime;
                    }

                    // Resets to exactly 0 so the next frame fires.
                    if (currentShotTimer >= shotTimerMax)
                    {
                        currentShotTimer = 0f;
                    }
                    else
                    {
                        currentShotTimer += Time.deltaTime;
                    }
                }
            }
        }

        /// <summary>
        /// From bullet
        /// </summary>
        public void TakeDamage()
        {
            // Hits only count while the enemy is visible. A shield takes a whole hit, whatever its
            // size, and subtracts nothing.
            if (ThisMainSR.isVisible)
            {
                if (HasShield)
                {
                    RemoveShield();
                }
                else
                {
                    hitsRemaining--;
                }

                // Overkill is fine: any count at or below zero kills.
                if (hitsRemaining <= 0)
                {
                    KillEnemy();
                }
            }
        }

        /// <summary>
        /// Same as the plain overload but removes damage hits. PlayerWhoKilled is not changed, so
        /// the kill goes to its current value (1 after initialise).
        /// </summary>
        public void TakeDamage(int damage)
        {
            if (ThisMainSR.isVisible)
            {
                if (HasShield)
                {
                    RemoveShield();
                }
                else
                {
                    hitsRemaining -= damage;
                }

                if (hitsRemaining <= 0)
                {
                    KillEnemy();
                }
            }
        }

        /// <summary>
        /// Bullet damage tied to a player. On top of the hit count, it runs the combo-group order
        /// check on every hit, lethal or not, then records the shooter if the hit kills.
        /// </summary>
        public void TakeDamage(int damage, int player)
        {
            if (ThisMainSR.isVisible)
            {
                if (HasShield)
                {
                    RemoveShield();
                }
                else
                {
                    hitsRemaining -= damage;
                }

                // The group check is skipped once the group holder has been deactivated.
                if (ThisGroupHolder != null && ThisGroupHolder.gameObject.activeSelf)
                {
                    // Records which player last hit the group, even when the hit is out of order.
                    ThisGroupHolder.ShotByPlayer = player;

                    if (ThisGroupHolder.StillGreen) //Only need to do this if it is still green, because if it is all ready red, then player went out of order
                    {
                        // No group member has died yet, so this is the first hit that counts for
                        // the group.
                        if (ThisGroupHolder.CurrentNumberOfEnemies == ThisGroupHolder.StartNumberOfEnemies) //First kill of group
                        {
                            // Correct start: the second enemy turns green, the player's progress
                            // is stored as this id and group, and a beep plays at a pitch that
                            // rises by 0.3 with each correct hit. The group needs at least two
                            // enemies.
                            if (EnemyIdInGroup == 0) //This is the first enemy in the list
                            {
                                ThisGroupHolder.EnemyScriptsList[1].ThisMainSR.color = Color.green;

                                if (player == 1)
                                {
                                    control.CurrentGameManager.LastGHEnemyShotP1 = EnemyIdInGroup;
                                    control.CurrentGameManager.GroupHolderShotP1 = ThisGroupHolder.GroupHolderID;
                                }
                                else
                                {
                                    control.CurrentGameManager.LastGHEnemyShotP2 = EnemyIdInGroup;
                                    control.CurrentGameManager.GroupHolderShotP2 = ThisGroupHolder.GroupHolderID;
                                }

                                control.ReleaseReusableAudioSource(control.BeepTimerAC, MovementTransform, ThisGroupHolder.StartPitch, control.VHighVol);
                                ThisGroupHolder.StartPitch += 0.3f;
                            }
                            else
                            {
                                //Out of order
                                ThisGroupHolder.StillGreen = false;

                                // Starting on any enemy but the first turns the group red for good
                                // and clears this player's progress to −1.
                                ThisGroupHolder.EnemyScriptsList[0].ThisMainSR.color = Color.red;

                                if (player == 1)
                                {
                                    control.CurrentGameManager.LastGHEnemyShotP1 = -1;
                                    control.CurrentGameManager.GroupHolderShotP1 = -1;
                                }
                                else
                                {
                                    control.CurrentGameManager.LastGHEnemyShotP2 = -1;
                                    control.CurrentGameManager.GroupHolderShotP2 = -1;
                                }
                            }
                        }
                        else
                        {
                            // Later hits count only if this group is the one the player last
                            // progressed in; hits on other groups change nothing for that player.
                            if (player == 1)
                            {
                                if (ThisGroupHolder.GroupHolderID == control.CurrentGameManager.GroupHolderShotP1)
                                {
                                    // Make sure it is correct enemy.
                                    if (control.CurrentGameManager.LastGHEnemyShotP1 + 1 == EnemyIdInGroup)
                                    {
                                        // Colours the next enemy only when the deaths so far equal
                                        // this id: with 5 at the start and 3 left, 2 have died, so
                                        // hitting id 2 turns id 3 green. The bounds check stops at
                                        // the last enemy.
                                        if ((ThisGroupHolder.StartNumberOfEnemies - ThisGroupHolder.CurrentNumberOfEnemies) == EnemyIdInGroup)
                                        {
                                            if (EnemyIdInGroup + 1 < ThisGroupHolder.EnemyScriptsList.Count)
                                            {
                                                ThisGroupHolder.EnemyScriptsList[EnemyIdInGroup + 1].ThisMainSR.color = Color.green;
                                            }
                                        }

                                        if (LastInGroup)//Last enemy so Set FinalPos
                                        {
                                            ThisGroupHolder.LastInGroupFinalPos = MovementTransform.position;
                                        }

                                        // Stores this hit as the player's latest progress, so the
                                        // next correct target is this id plus one.
                                        control.CurrentGameManager.LastGHEnemyShotP1 = EnemyIdInGroup;
                                        control.CurrentGameManager.GroupHolderShotP1 = ThisGroupHolder.GroupHolderID;

                                        control.ReleaseReusableAudioSource(control.BeepTimerAC, MovementTransform, ThisGroupHolder.StartPitch, control.VHighVol);
                                        ThisGroupHolder.StartPitch += 0.3f;
                                    }
                                    else
                                    {
                                        //Out of order
                                        ThisGroupHolder.StillGreen = false;

                                        // Out of order: every member turns red and this player's
                                        // progress goes back to −1.
                                        for (int i = 0; i < ThisGroupHolder.EnemyScriptsList.Count; i++)
                                        {
                                            ThisGroupHolder.EnemyScriptsList[i].ThisMainSR.color = Color.red;
                                        }

                                        control.CurrentGameManager.LastGHEnemyShotP1 = -1;
                                        control.CurrentGameManager.GroupHolderShotP1 = -1;
                                    }
                                }
                            }
                            else
                            {
                                // Same ordering check, using player 2's stored progress.
                                if (ThisGroupHolder.GroupHolderID == control.CurrentGameManager.GroupHolderShotP2)
                                {
                                    // Make sure it is correct enemy.
                                    if (control.CurrentGameManager.LastGHEnemyShotP2 + 1 == EnemyIdInGroup)
                                    {
                                        if ((ThisGroupHolder.StartNumberOfEnemies - ThisGroupHolder.CurrentNumberOfEnemies) == EnemyIdInGroup)
                                        {
                                            if (EnemyIdInGroup + 1 < ThisGroupHolder.EnemyScriptsList.Count)
                                            {
                                                ThisGroupHolder.EnemyScriptsList[EnemyIdInGroup + 1].ThisMainSR.color = Color.green;
                                            }
                                        }

                                        if (LastInGroup)//Last enemy so Set FinalPos
                                        {
                                            ThisGroupHolder.LastInGroupFinalPos = MovementTransform.position;
                                        }

                                        control.CurrentGameManager.LastGHEnemyShotP2 = EnemyIdInGroup;
                                        control.CurrentGameManager.GroupHolderShotP2 = ThisGroupHolder.GroupHolderID;

                                        control.ReleaseReusableAudioSource(control.BeepTimerAC, MovementTransform, ThisGroupHolder.StartPitch, control.VHighVol);
                                        ThisGroupHolder.StartPitch += 0.3f;
                                    }
                                    else
                                    {
                                        //Out of order
                                        ThisGroupHolder.StillGreen = false;

                                        for (int i = 0; i < ThisGroupHolder.EnemyScriptsList.Count; i++)
                                        {
                                            ThisGroupHolder.EnemyScriptsList[i].ThisMainSR.color = Color.red;
                                        }

                                        control.CurrentGameManager.LastGHEnemyShotP2 = -1;
                                        control.CurrentGameManager.GroupHolderShotP2 = -1;
                                    }
                                }

                            }
                        }
                    }

                }

                // Only the lethal hit records who made the kill, before KillEnemy reads it.
                if (hitsRemaining <= 0)
                {
                    PlayerWhoKilled = player;
                    KillEnemy();
                }

            }
        }

        /// <summary>
        /// Instant kill for a visible enemy, ignoring hits left and any shield (the shield is
        /// cleared anyway). PlayerWhoKilled keeps its current value.
        /// </summary>
        public void DamageToDestroy()
        {
            if (ThisMainSR.isVisible)
            {
                if (HasShield)
                {
                    RemoveShield();
                }

                hitsRemaining = 0;
                KillEnemy();
            }
        }

        /// <summary>
        /// As above, but credits the given player for score, combo and drops.
        /// </summary>
        public void DamageToDestroy(int player)
        {
            if (ThisMainSR.isVisible)
            {
                if (HasShield)
                {
                    RemoveShield();
                }
                PlayerWhoKilled = player;
                hitsRemaining = 0;
                KillEnemy();
            }
        }

        /// <summary>
        /// In co-op the first argument is always false. In single player it is false when
        /// PlayerWhoKilled is 1 and true otherwise. Low, mid and high pass 0.4/0.2, 0.6/0.4 and
        /// 0.8/0.8 as the last two arguments.
        /// </summary>
        public void SetKillVibration()
        {
            if (ControlTypeDetectScript.controlDetectStatic.isCoop)
            {
                switch (VibrationOnDeath)
                {
                    case VibrationLevel.none:
                        break;
                    case VibrationLevel.low:
                        ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(false, JoypadVibrationMotor.both, 0.4f, 0.2f);
                        break;
                    case VibrationLevel.mid:
                        ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(false, JoypadVibrationMotor.both, 0.6f, 0.4f);
                        break;
                    case VibrationLevel.high:
                        ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(false, JoypadVibrationMotor.both, 0.8f, 0.8f);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (PlayerWhoKilled == 1)
                {
                    switch (VibrationOnDeath)
                    {
                        case VibrationLevel.none:
                            break;
                        case VibrationLevel.low:
                            ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(false, JoypadVibrationMotor.both, 0.4f, 0.2f);
                            break;
                        case VibrationLevel.mid:
                            ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(false, JoypadVibrationMotor.both, 0.6f, 0.4f);
                            break;
                        case VibrationLevel.high:
                            ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(false, JoypadVibrationMotor.both, 0.8f, 0.8f);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    switch (VibrationOnDeath)
                    {
                        case VibrationLevel.none:
                            break;
                        case VibrationLevel.low:
                            ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(true, JoypadVibrationMotor.both, 0.4f, 0.2f);
                            break;
                        case VibrationLevel.mid:
                            ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(true, JoypadVibrationMotor.both, 0.6f, 0.4f);
                            break;
                        case VibrationLevel.high:
                            ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(true, JoypadVibrationMotor.both, 0.8f, 0.8f);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Scored death. It runs once per life, guarded by hasBeenKilled: the enemy leaves the
        /// visible list and the group count, then score, combo, kill counts, effects, rumble, shake
        /// and drops follow, and finally the mover is deactivated.
        /// </summary>
        public void KillEnemy()
        {
            if (!hasBeenKilled)
            {
                hasBeenKilled = true;
                //Remove from visible list
                if (IsInVisibleEnemyList)
                {
                    for (int i = 0; i < control.CurrentGameManager.VisibleEnemyList.Count; i++)
                    {
                        if (control.CurrentGameManager.VisibleEnemyList[i] == MovementTransform.gameObject)
                        {
                            control.CurrentGameManager.VisibleEnemyList.RemoveAt(i);
                            break;
                        }
                    }
                    IsInVisibleEnemyList = false;
                }

                if (ThisGroupHolder != null)
                {
                    // TakeDamage's order check relies on this count to know how many group members
                    // have died.
                    ThisGroupHolder.CurrentNumberOfEnemies--;
                }

                // AddScore's flag is true for any killer other than player 1.
                control.AddScore(PlayerWhoKilled == 1 ? false : true, ScoreToGive);

                // Kills caused by another enemy still score but skip the combo and kill counters.
                if (!WasDestroyedByOtherEnemy)
                {
                    control.CurrentGameManager.IncrementComboCounter(PlayerWhoKilled == 1 ? false : true);

                    // An asteroid counts under LookingForAstroids, any other enemy under
                    // LookingForEnemiesOnly, and LookingForEnemies then adds a count for every
                    // kill on top.
                    if (IsAstroid)
                    {
                        if (control.CurrentGameManager.LookingForAstroids)
                        {
                            if (PlayerWhoKilled == 1)
                            {
                                control.CurrentGameManager.P1EnemyKillCount++;
                            }
                            else
                            {
                                control.CurrentGameManager.P2EnemyKillCount++;
                            }
                        }
                    }
                    else
                    {
                        if (control.CurrentGameManager.LookingForEnemiesOnly)
                        {
                            if (PlayerWhoKilled == 1)
                            {
                                control.CurrentGameManager.P1EnemyKillCount++;
                            }
                            else
                            {
                                control.CurrentGameManager.P2EnemyKillCount++;
                            }
                        }
                    }

                    if (control.CurrentGameManager.LookingForEnemies)
                    {
                        if (PlayerWhoKilled == 1)
                        {
                            control.CurrentGameManager.P1EnemyKillCount++;
                        }
                        else
                        {
                            control.CurrentGameManager.P2EnemyKillCount++;
                        }
                    }
                }

                if (MainParticles != null)
                {
                    MainParticles.SetEmissionRate(0);
                    MainParticles.Clear();
                }

                // One explosion from the first free child of the chosen particle pool.
                if (ParticlePoolType != ParticlePoolType.none)
                {
                    for (int i = 0; i < control.SetParticlePool(ParticlePoolType).childCount; i++)
                    {
                        if (!control.SetParticlePool(ParticlePoolType).GetChild(i).gameObject.activeSelf)
                        {
                            control.SetParticlePool(ParticlePoolType).GetChild(i).position = MovementTransform.position;
                            control.SetParticlePool(ParticlePoolType).GetChild(i).gameObject.SetActive(true);
                            break;
                        }
                    }
                }

                // Plays the death sound at the enemy's position through the shared reusable audio
                // sources.
                if (DestroyAudioType != AudioClipType.none)
                {
                    control.ReleaseReusableAudioSource(control.GetAudioClip(DestroyAudioType), MovementTransform, 0.9f, 1.1f, 0.2f, 0.26f);
                }

                if (VibrationOnDeath != VibrationLevel.none)
                {
                    SetKillVibration();
                }

                if (CameraShakeOnDestroy != Vector3.zero)
                {
                    control.CurrentGameManager.MainCamShaker.Shake(CameraShakeOnDestroy, 1);
                }

                //Normal Drops
                CheckDrops();

                // Deactivating runs OnDisable, which stops the countdown and flash coroutines.
                // Reactivating from the pool runs OnEnable and InitialiseEnemy.
                MovementTransform.gameObject.SetActive(false);

                // Only non-group enemies are reset to the start rotation and parked at the pool
                // position; group members stay where they died.
                if (ThisGroupHolder == null)
                {
                    MovementTransform.rotation = startRot;
                    if (EnemyPoolTrans != null)
                    {
                        MovementTransform.position = EnemyPoolTrans.position;
                    }
                }
            }
        }

        /// <summary>
        /// Removal with no rewards, used for escapes, EnemyDestroyer contacts and bomb blow-ups. It
        /// does the same list, group and particle bookkeeping as KillEnemy, then deactivates and
        /// parks the enemy.
        /// </summary>
        public void KillEnemySilently()
        {
            if (!hasBeenKilled)
            {
                hasBeenKilled = true;
                //Remove from visible list
                if (IsInVisibleEnemyList)
                {
                    for (int i = 0; i < control.CurrentGameManager.VisibleEnemyList.Count; i++)
                    {
                        if (control.CurrentGameManager.VisibleEnemyList[i] == MovementTransform.gameObject)
                        {
                            control.CurrentGameManager.VisibleEnemyList.RemoveAt(i);
                            break;
                        }
                    }
                    IsInVisibleEnemyList = false;
                }

                if (ThisGroupHolder != null)
                {
                    ThisGroupHolder.CurrentNumberOfEnemies--;
                }

                if (MainParticles != null)
                {
                    MainParticles.SetEmissionRate(0);
                    MainParticles.Clear();
                }

                MovementTransform.gameObject.SetActive(false);

                if (ThisGroupHolder == null)
                {
                    MovementTransform.rotation = startRot;
                    if (EnemyPoolTrans != null)
                    {
                        MovementTransform.position = EnemyPoolTrans.position;
                    }
                }
            }
        }

        /// <summary>
        /// After 0.1 s of real time, restores the start rotation and parks a non-group enemy at the
        /// pool position.
        /// </summary>
        IEnumerator MoveToPoolCo()
        {
            yield return new WaitForSecondsRealtime(0.1f);
            if (ThisGroupHolder == null)
            {
                MovementTransform.rotation = startRot;
                if (EnemyPoolTrans != null)
                {
                    MovementTransform.position = EnemyPoolTrans.position;
                }
            }
        }

        #region PickUp
        /// <summary>
        /// Only clears the flag; the shield object keeps its current state.
        /// </summary>
        public void RemoveShield()
        {
            HasShield = false;
        }

        public void GainShield()
        {
            HasShield = true;
        }
        #endregion
        #endregion

        #region Private Methods

        //Damages players, motherships and other enemies on contact and destroys this enemy.
        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Contacts count only for an enemy that has entered the screen and is still visible,
            // so overlaps at spawn or off screen are ignored.
            if (HasBeenOnScreen && ThisMainSR.isVisible)
            {
                // A player ship takes DamageToCause and the enemy dies. PlayerWhoKilled is not set
                // here, so the kill is credited to its current value.
                if (collision.gameObject.tag == "Player1")
                {
                    control.P1ShipSelector.TakeDamage(DamageToCause);
                    DamageToDestroy();
                }
                else if (collision.gameObject.tag == "Player2")
                {
                    control.P2ShipSelector.TakeDamage(DamageToCause);
                    DamageToDestroy();
                }
                else if (collision.gameObject.tag == "EnemyDestroyer")
                {
                    // An EnemyDestroyer contact removes the enemy with no score or drops.
                    KillEnemySilently();
                }
                else if (collision.gameObject.tag == "P1Mother")
                {
                    // In ProtectMother the P1Mother tag maps to the central mothership. In
                    // ToTheDeath it maps to P1's own mothership. Other modes deal no damage but
                    // still destroy the enemy.
                    if (control.CurrentGameMode == GameMode.ProtectMother)
                    {
                        // Mothership damage is DamageToCause × MotherDamageFactor, 5 with the
                        // defaults.
                        control.CentralMothership.TakeDamage(DamageToCause * MotherDamageFactor);
                        control.CentralMothership.FlashWhenHit(0.3f);
                        control.ReleaseReusableAudioSource(control.SoundFXHolder.MetalHit, MovementTransform, 0.7f, 1.2f, 0.2f, 0.3f);
                        control.ReleaseReusableAudioSource(control.SoundFXHolder.EnemyExplode3AC, MovementTransform, 1, control.LowVol);
                    }
                    else if (control.CurrentGameMode == GameMode.ToTheDeath)
                    {
                        control.P1Mothership.TakeDamage(DamageToCause * MotherDamageFactor);
                        control.P1Mothership.FlashWhenHit(0.3f);
                        control.ReleaseReusableAudioSource(control.SoundFXHolder.MetalHit, MovementTransform, 0.7f, 1.2f, 0.2f, 0.3f);
                        control.ReleaseReusableAudioSource(control.SoundFXHolder.EnemyExplode3AC, MovementTransform, 1, control.LowVol);
                    }
                    DamageToDestroy();
                }
                else if (collision.gameObject.tag == "P2Mother")
                {
                    // P2Mother always damages P2's mothership, whatever the game mode.
                    control.P2Mothership.TakeDamage(DamageToCause * MotherDamageFactor);
                    control.P2Mothership.FlashWhenHit(0.3f);
                    control.ReleaseReusableAudioSource(control.SoundFXHolder.MetalHit, MovementTransform, 0.7f, 1.2f, 0.2f, 0.3f);
                    control.ReleaseReusableAudioSource(control.SoundFXHolder.EnemyExplode3AC, MovementTransform, 1, control.LowVol);
                    DamageToDestroy();
                }

                // Runs after the tag checks above. An Enemy-tagged contact may destroy the other
                // enemy (only if it is visible) and, when DestroyedByOtherEnemies is set, this one
                // too. The colliding object must carry an EnemyScript.
                if (DestroyedByOtherEnemies)
                {
                    if (collision.gameObject.tag == "Enemy")
                    {
                        if (DestroyOtherEnemies)
                        {
                            collision.gameObject.GetComponent<EnemyScript>().DamageToDestroy();
                        }
                        // Set before DamageToDestroy so KillEnemy skips the combo and kill counts
                        // for this death.
                        WasDestroyedByOtherEnemy = true;
                        DamageToDestroy();
                    }
                }
                else
                {
                    if (DestroyOtherEnemies)
                    {
                        if (collision.gameObject.tag == "Enemy")
                        {
                            collision.gameObject.GetComponent<EnemyScript>().DamageToDestroy();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
