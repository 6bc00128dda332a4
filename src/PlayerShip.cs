/*
 * Runs one player's ship each frame: reads its Rewired input through ControlTypeDetectScript,
 * moves and steers the ship, aims a turret, and fires the weapon ShootType selects by reactivating
 * inactive children of pools held on TheBrain.control. IsCoop picks whose shared ammo, fuel, HUD
 * widgets, ship selector and pools it uses, so a player-one instance and a co-op instance can run
 * side by side. OnEnable resets state through InitialiseShip. Update runs HandleTimers and
 * CheckShield every frame, and runs movement, firing and depletion checks only while movement is
 * unlocked. Most timers share one pattern: zero means ready, and a positive value counts up and
 * drops back to zero once it passes its maximum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Rewired;

namespace TelraVan
{
    using static TheBrain;

    /// <summary>
    /// Expects a Rigidbody2D on the same GameObject, because InitialiseShip writes its gravityScale
    /// during OnEnable. It also expects TheBrain.control and
    /// ControlTypeDetectScript.controlDetectStatic to exist before it is enabled, since OnEnable
    /// and Update read them without null checks. Nearly every method branches on IsCoop and repeats
    /// the same logic against the P1 or P2 members of TheBrain.control. A change made to one branch
    /// usually has to be mirrored in the other.
    /// </summary>
    public class PlayerShip : MonoBehaviour
    {
        /// <summary>
        /// False makes this the player-one ship: it uses CurrentActivePlayer, the P1 HUD and
        /// selector, and PlayerProjPool. True makes it the co-op ship: it uses
        /// CurrentActiveCoopPlayer, the P2 members and Player2ProjPool. The flag also decides which
        /// tag OnCollisionEnter2D treats as the other ship. Only the player-one instance touches
        /// the central HUD widgets in OnEnable.
        /// </summary>
        public bool IsCoop;

        /// <summary>
        /// Copied by InitialiseShip into both MaxHits and HitsRemaining on this player's ship
        /// selector, so every enable starts the ship at full hits.
        /// </summary>
        public int Hits = 1;
        /// <summary>
        /// Multiplier applied in MoveForward, where the distance per frame is speed * ThrustPower *
        /// deltaTime. For example, 0.4 * 1 * 0.02 gives 0.008 units along the ship's local up.
        /// </summary>
        public float ThrustPower = 1;
        /// <summary>
        /// Cruise speed. InitialiseShip starts currentMoveForwardSpeed here, and HandleMovement
        /// steers back toward it whenever neither Accelerate nor Brake is active.
        /// </summary>
        public float MoveForwardSpeed = 0.4f;
        /// <summary>
        /// Floor that braking decelerates toward. Speed only drops while it is above this value, so
        /// braking never pushes the speed up.
        /// </summary>
        public float SlowMoveForwardSpeed = 0.2f;
        /// <summary>
        /// Ceiling for thrusting. Speed grows only while it is below this value, so the last step
        /// can overshoot it by up to Acceleration * deltaTime.
        /// </summary>
        public float FastMoveForwardSpeed = 0.6f;
        /// <summary>
        /// Speed gained per second. For example, with a value of 2 and a frame of 0.02 s, speed
        /// rises by 0.04 per frame, so moving from 0.4 to 0.6 takes about 0.1 s.
        /// </summary>
        public float Acceleration = 2;
        /// <summary>
        /// Speed lost per second, used both when falling back to cruise after a thrust and when
        /// braking toward SlowMoveForwardSpeed.
        /// </summary>
        public float Deceleration = 2;
        /// <summary>
        /// Degrees turned per frame at full stick, because RotateShip multiplies by this value
        /// without deltaTime. When fuel is empty, HandleMovement replaces it with 0.5.
        /// </summary>
        public float RotationSpeed = 2f;
        public float MagnetLevel = 1;
        /// <summary>
        /// Only picks how many of the three HUD bomb icons OnEnable shows. A value of 0, 1 or 2
        /// shows that many icons, and any other value shows all three.
        /// </summary>
        public int MaxBigBombs = 3;
        /// <summary>
        /// Written to the ship selector's BigBombNumber on every enable. A value above zero also
        /// sets the bomb button image alpha to 0.8; otherwise the alpha is 0.2.
        /// </summary>
        public int StartBigBombs = 1;
        /// <summary>
        /// Pickup radius. Awake stores its starting value, and HandleTimers restores that value
        /// when the magnet timer runs out, so any enlargement made while the magnet is active is
        /// temporary.
        /// </summary>
        public float CollectableDistance = 2;
        /// <summary>
        /// Pushed into the selector's HasShield by InitialiseShip. CheckShield then shows ShieldGO
        /// from that flag straight away.
        /// </summary>
        public bool HasShieldAtStart = false;
        public float LaserTimerMax = 0.6f;
        public List<bool> WeaponsUsedList = new List<bool>();
        /// <summary>
        /// Sprites whose material the start-of-life flash swaps. If this list is empty, the
        /// coroutine does nothing at all, so the ship gets neither the flash nor the invincibility
        /// window.
        /// </summary>
        public List<SpriteRenderer> SRStartFlashList = new List<SpriteRenderer>();
        /// <summary>
        /// Seconds the magnet lasts once CurrentMagnetTimer has been started, as counted by
        /// HandleTimers.
        /// </summary>
        public float MaxMagnetTimer = 20;
        public int GunLevel = 1;
        /// <summary>
        /// Maximum degrees per second the turret turns toward its aim. Mathf.MoveTowardsAngle
        /// limits each frame to this value * deltaTime, for example 360 * 0.02 = 7.2 degrees.
        /// </summary>
        public float TurretRotationSpeed = 360;
        /// <summary>
        /// Sets this player's starting ammo in TheBrain.control and fills the "/max" HUD label.
        /// </summary>
        public int MaxAmmo = 200;
        /// <summary>
        /// Sets this player's starting fuel. In Survival, fuel drains per second by
        /// currentFuelLossFactor; for example, 200 fuel lasts about 200 s cruising or about 67 s
        /// under constant thrust or braking.
        /// </summary>
        public float MaxFuel = 200;
        /// <summary>
        /// Fuel drained per second in Survival. HandleMovement sets it to 1 while cruising and to 3
        /// while thrusting or braking.
        /// </summary>
        float currentFuelLossFactor = 1;
        /// <summary>
        /// Emission rate set on GoFasterParticles while thrust is held. Every other state sets the
        /// rate to 0.
        /// </summary>
        public float GoFasterParticlesRate = 200;
        /// <summary>
        /// Muzzle points used by every weapon except multiShot and laser. A count of exactly one
        /// takes the single-shot branch. Any other count, including zero, takes the volley branch,
        /// which charges one ammo and then fires one projectile per muzzle.
        /// </summary>
        public List<Transform> ShootTransformList = new List<Transform>();
        /// <summary>
        /// Muzzles used only by ShootTurretMulti, which fires one projectile from each of these per
        /// volley.
        /// </summary>
        public List<Transform> MultiWayShootTransList = new List<Transform>();
        /// <summary>
        /// How long HandleTimers lets currentTurretRotationReturnTimer count after the right stick
        /// is released, before resetting it to zero.
        /// </summary>
        public float TurretRotationReturnTimerMax = 1;
        /// <summary>
        /// Effective fire interval that HandleTimers compares the shot timer against. It starts at
        /// NextShotTimerMax and is halved while rapid fire runs. It also paces how often the laser
        /// takes ammo.
        /// </summary>
        public float currentNextShotTimerMax = 0.2f;
        /// <summary>
        /// Base fire interval. For example, 0.4 s allows about 2.5 volleys per second, and rapid
        /// fire halves that to 0.2 s, about 5 per second.
        /// </summary>
        public float NextShotTimerMax = 0.4f;
		/// <summary>
		/// Minimum seconds between homing missiles. The homer counter has to climb past this value
		/// and reset to zero before ShootTurretHomers launches another missile.
		/// </summary>
		public float HomerCounterMax = 2f;
        /// <summary>
        /// Live forward speed. HandleMovement moves it toward the slow, cruise or fast target each
        /// frame, and MoveForward and MoveOnGround consume it.
        /// </summary>
        public float currentMoveForwardSpeed;
        /// <summary>
        /// Live turn rate used by RotateShip. It is RotationSpeed while fuel remains and 0.5 once
        /// fuel reaches zero.
        /// </summary>
        float currentRotationSpeed;
        /// <summary>
        /// Baseline pickup radius captured in Awake, before anything can enlarge
        /// CollectableDistance. Magnet expiry restores it from here.
        /// </summary>
        [HideInInspector]
        public float startMagnetCollectableDistance;
        public List<GameObject> AroundBallsList = new List<GameObject>();
        /// <summary>
        /// Laser ammo pacing. Zero lets ShootTurretLaser take one ammo and start the count.
        /// HandleTimers counts it up and clears it once it passes currentNextShotTimerMax.
        /// </summary>
        public float currentLaserTimer = 0;
        /// <summary>
        /// Magnet run time. This file only counts it down to expiry: once positive, HandleTimers
        /// adds deltaTime, and past MaxMagnetTimer it restores CollectableDistance and hides
        /// MagnetGO.
        /// </summary>
        public float CurrentMagnetTimer;
        /// <summary>
        /// Seconds of continuous thrust or braking before HandleMovement starts the input lockout.
        /// </summary>
        public float MaxAccelDecelTimer = 3;
        /// <summary>
        /// Length of the lockout. While CurrentAccelDeclWaitTimer is counting up toward this value,
        /// HandleMovement does not read Brake or Accelerate.
        /// </summary>
        public float MaxAccelDecelwaitTimer = 5;
        /// <summary>
        /// Gates every write to the Animator's IsBoosting bool, so ships without that parameter
        /// never receive it.
        /// </summary>
        public bool HasIsBoostingAnimation = false;
        /// <summary>
        /// Idle and boost collision shapes. The two Enable methods switch between them only when
        /// both are assigned.
        /// </summary>
        public PolygonCollider2D PC2DIdle;
        public PolygonCollider2D PC2DBoost;
        /// <summary>
        /// Engine loop whose volume HandleMovement fades toward about 0.08 while thrusting and
        /// toward zero otherwise. InitialiseShip mutes it.
        /// </summary>
        public AudioSource JetEngineAS;
        public AudioSource EngineWhistleAS;
        public int TurretLevel = 0;
        /// <summary>
        /// Latched once fuel reaches zero, so the depletion voice plays once. The latch clears only
        /// when fuel rises above 20.
        /// </summary>
        public bool FuelHasDepleted;
        public bool AmmoHasDepleted;
        /// <summary>
        /// Boost particles. Their emission rate is the only thing this class changes on them.
        /// </summary>
        public ParticleSystem GoFasterParticles;
        /// <summary>
        /// True selects ground handling: gravityScale 1, horizontal-only translation and no hull
        /// rotation. False selects flight with gravity off.
        /// </summary>
        public bool IsGroundVehicle;
        /// <summary>
        /// Seconds of thrust or braking built up toward MaxAccelDecelTimer. Releasing both drains
        /// it by deltaTime while it is positive.
        /// </summary>
        public float CurrentAccelDecelTimer;
        /// <summary>
        /// Zero means Brake and Accelerate are read. Any positive value is a lockout that counts up
        /// until it passes MaxAccelDecelwaitTimer and drops back to zero.
        /// </summary>
        public float CurrentAccelDeclWaitTimer;

        /// <summary>
        /// Shield visual that CheckShield keeps matched to the selector's HasShield flag. If it is
        /// null, shield syncing is skipped.
        /// </summary>
        public GameObject ShieldGO;
        /// <summary>
        /// Optional turret. When it is null, aiming is skipped, but RotateAndShootTurret still
        /// fires, and the muzzles keep whatever orientation they have.
        /// </summary>
        public Transform TurretTransform;
        /// <summary>
        /// Selects the firing routine in ShootCurrentWeapon. InitialiseShip and power-up expiry set
        /// it back to none, which is the plain gun.
        /// </summary>
        public ShootType ShootType;
        /// <summary>
        /// Laser beam object. Update hides it on any frame where ShootType is not laser and
        /// movement is unlocked.
        /// </summary>
        public GameObject LaserGO;
        /// <summary>
        /// While this is inactive, HandleAmmoAndFuelDepletion dims this player's protector HUD
        /// image to alpha 0.2 every unlocked frame.
        /// </summary>
        public GameObject AroundBallsGO;
        /// <summary>
        /// Hidden by InitialiseShip and by magnet expiry in HandleTimers.
        /// </summary>
        public GameObject MagnetGO;
        /// <summary>
        /// Taken from the same GameObject in Awake if it is not assigned. It receives the
        /// IsShooting and IsBoosting bools.
        /// </summary>
        public Animator ThisAnimator;
		/// <summary>
		/// Power-up weapon run time. Once positive, it counts up each frame and drives the HUD fill
		/// as 1 - elapsed/max. For example, 5 s into a 20 s power-up shows a fill of 0.75. Past the
		/// maximum, ShootType returns to none.
		/// </summary>
		public float currentPowerUpGunTimer;
        /// <summary>
        /// Duration of both the weapon power-up and rapid fire, since HandleTimers compares both
        /// timers against this value.
        /// </summary>
        public float UsingPowerUpGunTimerMax = 20;

		/// <summary>
		/// Rapid fire run time. While positive, it counts up, and past UsingPowerUpGunTimerMax it
		/// clears isRapidFiring and hides the rapid-fire HUD object.
		/// </summary>
		public float currentRapidFireTimer;
		/// <summary>
		/// While true, HandleTimers halves the fire interval for every weapon except the laser.
		/// </summary>
		public bool isRapidFiring;

        /// <summary>
        /// Zero means a homing missile may launch. After a launch it holds deltaTime and counts up
        /// until it passes HomerCounterMax.
        /// </summary>
        private float currentHomerCounter = 0;
        /// <summary>
        /// Set only if the GameObject has a Rigidbody2D. InitialiseShip writes gravityScale on it
        /// without checking.
        /// </summary>
        private Rigidbody2D RB2D;

        float currentYPos;
        /// <summary>
        /// While the right stick is held, this is set to exactly 0.01. On the first released frame,
        /// it is bumped above 0.01 so HandleTimers counts it up. The mouse branch sets it to zero.
        /// </summary>
        float currentTurretRotationReturnTimer;
        /// <summary>
        /// Fire-rate gate shared by all projectile weapons. Zero or below allows a shot. A shot
        /// attempt sets it positive, HandleTimers counts it up, and it resets to zero at
        /// currentNextShotTimerMax.
        /// </summary>
        float currentNextShotTimer;

        /// <summary>
        /// Source for shot sounds. Branches set its pitch before some clips (1.1 in co-op, 0.4 or
        /// 0.5 for mines), and the pitch stays at that value for later clips.
        /// </summary>
        public AudioSource ShootAS;

        private int MineCounter;

        /// <summary>
        /// Runs before OnEnable on the same object, so the Rigidbody2D, the Animator and the
        /// baseline pickup radius are already cached when InitialiseShip runs.
        /// </summary>
        void Awake()
        {
            // The component is looked up twice. If it is absent, RB2D stays null.
            if (gameObject.GetComponent<Rigidbody2D>() != null)
            {
                RB2D = gameObject.GetComponent<Rigidbody2D>();
            }

            // Keeps an Animator assigned in the inspector and falls back to the one on this
            // GameObject only when the field is empty.
            if (ThisAnimator == null)
            {
                ThisAnimator = gameObject.GetComponent<Animator>();
            }

            // Taken once per object lifetime rather than per enable, so a magnet that is still
            // active when the ship is disabled does not become the new baseline.
            startMagnetCollectableDistance = CollectableDistance;
        }

		/// <summary>
		/// Runs each time the ship object is enabled. It resets the ship through InitialiseShip,
		/// clears the depletion latches and the laser timer, then lays out this player's HUD for
		/// MaxBigBombs and the current game mode.
		/// </summary>
		void OnEnable()
		{
			MineCounter = 0;
			// Runs before the depletion flags are cleared, so refilled ammo and fuel are already
			// in place when the next depletion check looks at them.
			InitialiseShip();
			FuelHasDepleted = false;
			AmmoHasDepleted = false;
			currentLaserTimer = 0;
			for (int i = 0; i < 9; i++)
			{
				WeaponsUsedList.Add(false);
			}
			// Stops boost particles left over from an earlier life. HandleMovement turns them back
			// on only while thrust is held.
			GoFasterParticles.SetEmissionRate(0);
			// Raises refresh flags on the current game manager so the bomb and shield displays
			// update on its side.
			TheBrain.control.CurrentGameManager.CheckBigBombs = true;
			TheBrain.control.CurrentGameManager.CheckShield = true;
			if (!IsCoop)
			{
				// Maps the bomb capacity to the three icons. For example, 2 shows icons one and
				// two. Any value the cases do not list falls to default and shows all three.
				switch (MaxBigBombs)
				{
					case 0:
						TheBrain.control.P1BombImage1.gameObject.SetActive(false);
						TheBrain.control.P1BombImage2.gameObject.SetActive(false);
						TheBrain.control.P1BombImage3.gameObject.SetActive(false);
						break;
					case 1:
						TheBrain.control.P1BombImage1.gameObject.SetActive(true);
						TheBrain.control.P1BombImage2.gameObject.SetActive(false);
						TheBrain.control.P1BombImage3.gameObject.SetActive(false);
						break;
					case 2:
						TheBrain.control.P1BombImage1.gameObject.SetActive(true);
						TheBrain.control.P1BombImage2.gameObject.SetActive(true);
						TheBrain.control.P1BombImage3.gameObject.SetActive(false);
						break;
					case 3:
						TheBrain.control.P1BombImage1.gameObject.SetActive(true);
						TheBrain.control.P1BombImage2.gameObject.SetActive(true);
						TheBrain.control.P1BombImage3.gameObject.SetActive(true);
						break;
					default:
						TheBrain.control.P1BombImage1.gameObject.SetActive(true);
						TheBrain.control.P1BombImage2.gameObject.SetActive(true);
						TheBrain.control.P1BombImage3.gameObject.SetActive(true);
						break;

				}
				// Positions the player-one HUD per mode. ProtectMother and ToTheDeath hide the
				// fuel gauge and move the rest of the HUD to the no-fuel anchor. Survival shows
				// the gauge at the fuel anchor. ToTheDeath alone uses per-player mother and score
				// widgets instead of the central ones. Any other mode leaves the HUD unchanged.
				switch (TheBrain.control.CurrentGameMode)
				{
					case GameMode.ProtectMother:
						TheBrain.control.P1FuelHolderGO.SetActive(false);
						TheBrain.control.P1AllButFuel.position = TheBrain.control.P1NoFuelPosTrans.position;
						TheBrain.control.CentralMotherGO.SetActive(true);
						TheBrain.control.P1MotherGO.SetActive(false);
						TheBrain.control.CentralScoreTMP.gameObject.SetActive(true);
						TheBrain.control.P1ScoreTMP.gameObject.SetActive(false);
						break;
					case GameMode.Survival:
						TheBrain.control.P1FuelHolderGO.SetActive(true);
						TheBrain.control.P1AllButFuel.position = TheBrain.control.P1FuelPosTrans.position;
						TheBrain.control.CentralMotherGO.SetActive(false);
						TheBrain.control.P1MotherGO.SetActive(false);
						TheBrain.control.CentralScoreTMP.gameObject.SetActive(true);
						TheBrain.control.P1ScoreTMP.gameObject.SetActive(false);
						break;
					case GameMode.ToTheDeath:
						TheBrain.control.P1FuelHolderGO.SetActive(false);
						TheBrain.control.P1AllButFuel.position = TheBrain.control.P1NoFuelPosTrans.position;
						TheBrain.control.CentralMotherGO.SetActive(false);
						TheBrain.control.P1MotherGO.SetActive(true);
						TheBrain.control.CentralScoreTMP.gameObject.SetActive(false);
						TheBrain.control.P1ScoreTMP.gameObject.SetActive(true);
						break;
					default:
						break;
				}
				
			}
			else
			{
				// Same icon mapping as the player-one branch, applied to the P2 images.
				switch (MaxBigBombs)
				{
					case 0:
						TheBrain.control.P2BombImage1.gameObject.SetActive(false);
						TheBrain.control.P2BombImage2.gameObject.SetActive(false);
						TheBrain.control.P2BombImage3.gameObject.SetActive(false);
						break;
					case 1:
						TheBrain.control.P2BombImage1.gameObject.SetActive(true);
						TheBrain.control.P2BombImage2.gameObject.SetActive(false);
						TheBrain.control.P2BombImage3.gameObject.SetActive(false);
						break;
					case 2:
						TheBrain.control.P2BombImage1.gameObject.SetActive(true);
						TheBrain.control.P2BombImage2.gameObject.SetActive(true);
						TheBrain.control.P2BombImage3.gameObject.SetActive(false);
						break;
					case 3:
						TheBrain.control.P2BombImage1.gameObject.SetActive(true);
						TheBrain.control.P2BombImage2.gameObject.SetActive(true);
						TheBrain.control.P2BombImage3.gameObject.SetActive(true);
						break;
					default:
						TheBrain.control.P2BombImage1.gameObject.SetActive(true);
						TheBrain.control.P2BombImage2.gameObject.SetActive(true);
						TheBrain.control.P2BombImage3.gameObject.SetActive(true);
						break;

				}
				// The co-op layout only toggles P2 widgets. The central mother and central score
				// are shown or hidden only by the player-one instance, so they follow its mode
				// switch.
				switch (TheBrain.control.CurrentGameMode)
				{
					case GameMode.ProtectMother:
						TheBrain.control.P2FuelHolderGO.SetActive(false);
						TheBrain.control.P2AllButFuel.position = TheBrain.control.P2NoFuelPosTrans.position;
						TheBrain.control.P2MotherGO.SetActive(false);
						TheBrain.control.P2ScoreTMP.gameObject.SetActive(false);
						break;
					case GameMode.Survival:
						TheBrain.control.P2FuelHolderGO.SetActive(true);
						TheBrain.control.P2AllButFuel.position = TheBrain.control.P2FuelPosTrans.position;
						TheBrain.control.P2MotherGO.SetActive(false);
						TheBrain.control.P2ScoreTMP.gameObject.SetActive(false);
						break;
					case GameMode.ToTheDeath:
						TheBrain.control.P2FuelHolderGO.SetActive(false);
						TheBrain.control.P2AllButFuel.position = TheBrain.control.P2NoFuelPosTrans.position;
						TheBrain.control.P2MotherGO.SetActive(true);
						TheBrain.control.P2ScoreTMP.gameObject.SetActive(true);
						break;
					default:
						break;
				}
			}
		}

        // Update is called once per frame
        void Update()
        {
            // Runs before the lock check, so power-up, magnet, rapid-fire and fire-rate timers
            // keep running and expiring while movement is locked.
            HandleTimers();
            // Keeps the shield visual in step with the selector even while locked, for example if
            // a shield is granted during a cutscene lock.
            CheckShield();
            // Movement lock skips laser hiding, movement, turret aim, firing and the depletion
            // voices for this frame.
            if (TheBrain.control.LockMovement)
            {
                return;
            }

            // Hides a laser left on after ShootType changes, for example when the power-up timer
            // in HandleTimers resets ShootType to none.
            if (ShootType != ShootType.laser)
            {
                if (LaserGO.activeSelf)
                {
                    LaserGO.SetActive(false);
                }
            }

            // Also aims the turret and fires, because HandleMovement ends by calling
            // RotateAndShootTurret.
            HandleMovement();
            // Runs after HandleMovement has drained this frame's fuel and the weapons have spent
            // ammo, so a value that reached zero this frame is caught on the same frame.
            HandleAmmoAndFuelDepletion();

        }

        /// <summary>
        /// Turns on the idle collision shape and turns off the boost shape. If either collider is
        /// unassigned, it does nothing, so the ship never ends up with both shapes off.
        /// </summary>
        public void EnablePolygonCollider2DIdle()
        {
            if (PC2DIdle != null)
            {
                if (PC2DBoost != null)
                {
                    PC2DIdle.enabled = true;
                    PC2DBoost.enabled = false;
                }
            }
        }

        /// <summary>
        /// Mirror of the idle switch: it turns on the boost shape and turns off the idle shape,
        /// only when both colliders are assigned.
        /// </summary>
        public void EnablePolygonCollider2DBoost()
        {
            if (PC2DIdle != null)
            {
                if (PC2DBoost != null)
                {
                    PC2DIdle.enabled = false;
                    PC2DBoost.enabled = true;
                }
            }
        }


        /// <summary>
        /// Edge-triggered warnings for this player's fuel and ammo. Each resource has a latch that
        /// is set at zero or below and cleared above 20, so the voice and subtitle play once per
        /// depletion. For example, fuel reaches 0 (voice plays), is refilled to 15 (still latched),
        /// then rises to 21 (cleared), and the next drop to 0 plays the voice again.
        /// </summary>
        public void HandleAmmoAndFuelDepletion()
        {
            if (!IsCoop)
            {
                if (!FuelHasDepleted)
                {
                    // Reads the shared value in TheBrain.control, so a refill made elsewhere
                    // clears the latch through the else branch below.
                    if (TheBrain.control.CurrentP1Fuel <= 0)
                    {
                        // The voice and subtitle depend on this player's voice setting being above
                        // zero, but the latch below is set regardless, so muting does not cause a
                        // replay later.
                        if (TheBrain.control._dataToSave.P1Voice > 0)
                        {
                            TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.FuelDepletedVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                            if (TheBrain.control.SubsOn)
                            {
                                // The first argument is false for player one; the co-op branch
                                // passes true. The subtitle text is prefixed with "- ".
                                ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + TheBrain.control.CurrentSubtitleStringHolder.FuelDepletedSubtitle);
                            }
                        }
                        FuelHasDepleted = true;
                    }
                }
                else
                {
                    // The gap between zero and 20 is the hysteresis band that stops the warning
                    // from repeating while the value hovers near empty.
                    if (TheBrain.control.CurrentP1Fuel > 20)
                    {
                        FuelHasDepleted = false;
                    }
                }

                if (!AmmoHasDepleted)
                {
                    if (TheBrain.control.CurrentP1Ammo <= 0)
                    {
                        if (TheBrain.control._dataToSave.P1Voice > 0)
                        {
                            TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.AmmoDepletedVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);

                            if (TheBrain.control.SubsOn)
                            {
                                ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + TheBrain.control.CurrentSubtitleStringHolder.AmmoDepletedSubtitle);
                            }
                        }
                        AmmoHasDepleted = true;
                    }
                }
                else
                {
                    if (TheBrain.control.CurrentP1Ammo > 20)
                    {
                        AmmoHasDepleted = false;
                    }
                }
                // Re-dims the protector icon to alpha 0.2 every unlocked frame while the orbiting
                // balls are inactive. This method never raises the alpha.
                if (!AroundBallsGO.activeSelf)
                {
                    TheBrain.control.P1ProtectorImage.color = new Color(TheBrain.control.P1ProtectorImage.color.r, TheBrain.control.P1ProtectorImage.color.g, TheBrain.control.P1ProtectorImage.color.b, 0.2f);
                }
            }
            else
            {
                // Co-op mirror of the checks above, using P2 fuel, ammo, voice setting and
                // protector image, with true passed to AddSubToList.
                if (!FuelHasDepleted)
                {
                    if (TheBrain.control.CurrentP2Fuel <= 0)
                    {
                        if (TheBrain.control._dataToSave.P2Voice > 0)
                        {
                            TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.FuelDepletedVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                            if (TheBrain.control.SubsOn)
                            {
                                ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + TheBrain.control.CurrentSubtitleStringHolder.FuelDepletedSubtitle);
                            }
                        }
                        FuelHasDepleted = true;
                    }
                }
                else
                {
                    if (TheBrain.control.CurrentP2Fuel > 20)
                    {
                        FuelHasDepleted = false;
                    }
                }

                if (!AmmoHasDepleted)
                {
                    if (TheBrain.control.CurrentP2Ammo <= 0)
                    {
                        if (TheBrain.control._dataToSave.P2Voice > 0)
                        {
                            TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.AmmoDepletedVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                            if (TheBrain.control.SubsOn)
                            {
                                ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + TheBrain.control.CurrentSubtitleStringHolder.AmmoDepletedSubtitle);
                            }
                        }
                        AmmoHasDepleted = true;
                    }
                }
                else
                {
                    if (TheBrain.control.CurrentP2Ammo > 20)
                    {
                        AmmoHasDepleted = false;
                    }
                }
                if (!AroundBallsGO.activeSelf)
                {
                    TheBrain.control.P2ProtectorImage.color = new Color(TheBrain.control.P2ProtectorImage.color.r, TheBrain.control.P2ProtectorImage.color.g, TheBrain.control.P2ProtectorImage.color.b, 0.2f);
                }
            }
        }

        /// <summary>
        /// Copies the selector's HasShield onto ShieldGO. It calls SetActive only when the visual
        /// disagrees with the flag, so running it every frame costs no repeated activations. A null
        /// ShieldGO disables the whole check.
        /// </summary>
        public void CheckShield()
        {
            if (ShieldGO != null)
            {
                if (!IsCoop)
                {
                    // The selector, not this class, owns whether the shield exists. Other code
                    // sets or clears HasShield, and this method only reflects it.
                    if (TheBrain.control.P1ShipSelector.HasShield)
                    {
                        if (!ShieldGO.activeSelf)
                        {
                            ShieldGO.SetActive(true);
                        }
                    }
                    else
                    {
                        if (ShieldGO.activeSelf)
                        {
                            ShieldGO.SetActive(false);
                        }
                    }
                }
                else
                {
                    if (TheBrain.control.P2ShipSelector.HasShield)
                    {
                        if (!ShieldGO.activeSelf)
                        {
                            ShieldGO.SetActive(true);
                        }
                    }
                    else
                    {
                        if (ShieldGO.activeSelf)
                        {
                            ShieldGO.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ship to its inspector baselines: effects off, heading zero, cruise speed,
        /// base turn rate and fire interval, no power-ups, muted engine, idle collider and plain
        /// gun. It then refills this player's shared ammo, fuel, bombs and hits, applies gravity
        /// for the vehicle type, and starts the invincibility flash.
        /// </summary>
        private void InitialiseShip()
        {
            LaserGO.SetActive(false);
            AroundBallsGO.SetActive(false);
            MagnetGO.SetActive(false);
            currentHomerCounter = 0;
            // Zeroes the world rotation, so each life starts with the local up pointing along
            // world up.
            gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
            // Restores the cruise speed and base turn rate, discarding any boost, brake or
            // empty-fuel values from the previous life.
            currentMoveForwardSpeed = MoveForwardSpeed;
            currentRotationSpeed = RotationSpeed;
            currentFuelLossFactor = 1;
            currentNextShotTimerMax = NextShotTimerMax;
			currentPowerUpGunTimer = 0;
			currentRapidFireTimer = 0;
			isRapidFiring = false;
            // Makes sure the idle collision shape is the active one at spawn, whatever shape was
            // active before.
            EnablePolygonCollider2DIdle();
            // Engine sounds start silent and are faded in by HandleMovement.
            JetEngineAS.volume = 0;
            EngineWhistleAS.volume = 0;
            // Drops any power-up weapon. The HUD lines below also empty and hide the power-up and
            // rapid-fire indicators to match.
            ShootType = ShootType.none;
            if (!IsCoop)
            {
                TheBrain.control.P1PUFillImage.fillAmount = 0;
                TheBrain.control.P1PUBarGO.SetActive(false);
                TheBrain.control.P1RapidFireGO.SetActive(false);
                TheBrain.control.P1ProtectorImage.color = new Color(TheBrain.control.P1ProtectorImage.color.r, TheBrain.control.P1ProtectorImage.color.g, TheBrain.control.P1ProtectorImage.color.b, 0.2f);
                // Ammo and fuel live in TheBrain.control rather than on the ship, so the HUD and
                // other systems read the same values this class spends.
                TheBrain.control.CurrentP1Ammo = MaxAmmo;
                TheBrain.control.CurrentP1Fuel = MaxFuel;
                // Bombs in stock start at StartBigBombs, not MaxBigBombs, which only drives the
                // icon count in OnEnable.
                TheBrain.control.P1ShipSelector.BigBombNumber = StartBigBombs;
                // The bomb button is drawn at alpha 0.8 when at least one bomb is ready and at 0.2
                // when none is. FireBigBomb reapplies the same rule after each throw.
                if (StartBigBombs > 0)
                {
                    TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, 0.8f);
                }
                else
                {
                    TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, 0.2f);
                }
                // Produces a label such as "/200" next to the live ammo count.
                TheBrain.control.P1MaxAmmoTMP.text = "/" + MaxAmmo;
            }
            else
            {
                TheBrain.control.P2PUFillImage.fillAmount = 0;
                TheBrain.control.P2PUBarGO.SetActive(false);
                TheBrain.control.P2RapidFireGO.SetActive(false);
                TheBrain.control.P2ProtectorImage.color = new Color(TheBrain.control.P2ProtectorImage.color.r, TheBrain.control.P2ProtectorImage .color.g, TheBrain.control.P2ProtectorImage.color.b, 0.2f);
                TheBrain.control.CurrentP2Ammo = MaxAmmo;
                TheBrain.control.CurrentP2Fuel = MaxFuel;
                TheBrain.control.P2ShipSelector.BigBombNumber = StartBigBombs;
                if (StartBigBombs > 0)
                {
                    TheBrain.control.BBButtonImageP2.color = new Color(TheBrain.control.BBButtonImageP2.color.r, TheBrain.control.BBButtonImageP2.color.g, TheBrain.control.BBButtonImageP2.color.b, 0.8f);
                }
                else
                {
                    TheBrain.control.BBButtonImageP2.color = new Color(TheBrain.control.BBButtonImageP2.color.r, TheBrain.control.BBButtonImageP2.color.g, TheBrain.control.BBButtonImageP2.color.b, 0.2f);
                }
                TheBrain.control.P2MaxAmmoTMP.text = "/" + MaxAmmo.ToString();
            }
            // In both player branches, the turret starts at the rotation of
            // P1ShipSelector.PoolTransform.
            if (TurretTransform != null)
            {
                TurretTransform.rotation = TheBrain.control.P1ShipSelector.PoolTransform.rotation;
            }

            // Ground vehicles fall under physics gravity. Flying ships float with a gravity scale
            // of 0.
            if (IsGroundVehicle)
            {
                RB2D.gravityScale = 1;
            }
            else
            {
                RB2D.gravityScale = 0;
            }

            if (!IsCoop)
            {
                // When the active controller type is ps4, its light is set to PlayerOneColour. The
                // co-op branch also checks that the co-op pad reference is not null before using
                // PlayerTwoColour.
                if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.ps4)
                {
                    ControlTypeDetectScript.controlDetectStatic._currentDS4.SetLightColor(TheBrain.control.PlayerOneColour);
                }
                // Resets the shield flag and hit counts on the selector, which owns damage
                // handling.
                TheBrain.control.P1ShipSelector.HasShield = HasShieldAtStart;
                TheBrain.control.P1ShipSelector.MaxHits = Hits;
                TheBrain.control.P1ShipSelector.HitsRemaining = Hits;
            }
            else
            {
                if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.ps4)
                {
                    if (ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4 != null)
                    {
                        ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4.SetLightColor(TheBrain.control.PlayerTwoColour);
                    }
                }
                TheBrain.control.P2ShipSelector.HasShield = HasShieldAtStart;
                TheBrain.control.P2ShipSelector.MaxHits = Hits;
                TheBrain.control.P2ShipSelector.HitsRemaining = Hits;
            }
            // Applies HasShieldAtStart straight away instead of waiting for the next Update.
            CheckShield();

            // Starts the spawn-protection flash, which also sets the selector's IsInvinsible for
            // its duration.
            InvinsibleStartFlash();
        }

        /// <summary>
        /// Restarts the spawn flash coroutine on this MonoBehaviour. InitialiseShip calls it on
        /// every enable.
        /// </summary>
        public void InvinsibleStartFlash()
        {
            StopCoroutine(InvincibleStartFlashCo());
            StartCoroutine(InvincibleStartFlashCo());
        }

        /// <summary>
        /// Marks the ship invincible, then toggles its sprites between the flash material and the
        /// normal material ten times with shrinking gaps. The waits add up to about 3.16 s of
        /// scaled time, after which invincibility is cleared.
        /// </summary>
        IEnumerator InvincibleStartFlashCo()
        {
            // With no sprites listed, the whole sequence is skipped, including setting
            // IsInvinsible, so such a ship has no spawn protection.
            if (SRStartFlashList.Count > 0)
            {
                if (!IsCoop)
                {
                    TheBrain.control.P1ShipSelector.IsInvinsible = true;
                }
                else
                {
                    TheBrain.control.P2ShipSelector.IsInvinsible = true;
                }
                TurnShipFlashOn();
                // The first three phases hold for 0.3 s each. After that, each on or off phase
                // shortens by 0.02 s, down to 0.06 s, so the blinking speeds up as protection
                // nears its end.
                yield return new WaitForSeconds(0.3f);
                TurnShipFlashOff();
                yield return new WaitForSeconds(0.3f);
                TurnShipFlashOn();
                yield return new WaitForSeconds(0.3f);
                TurnShipFlashOff();

                yield return new WaitForSeconds(0.28f);
                TurnShipFlashOn();
                yield return new WaitForSeconds(0.26f);
                TurnShipFlashOff();

                yield return new WaitForSeconds(0.24f);
                TurnShipFlashOn();
                yield return new WaitForSeconds(0.22f);
                TurnShipFlashOff();

                yield return new WaitForSeconds(0.20f);
                TurnShipFlashOn();
                yield return new WaitForSeconds(0.18f);
                TurnShipFlashOff();

                yield return new WaitForSeconds(0.16f);
                TurnShipFlashOn();
                yield return new WaitForSeconds(0.14f);
                TurnShipFlashOff();

                yield return new WaitForSeconds(0.12f);
                TurnShipFlashOn();
                yield return new WaitForSeconds(0.10f);
                TurnShipFlashOff();

                yield return new WaitForSeconds(0.08f);
                TurnShipFlashOn();
                yield return new WaitForSeconds(0.06f);
                TurnShipFlashOff();

                yield return new WaitForSeconds(0.06f);
                TurnShipFlashOn();
                yield return new WaitForSeconds(0.06f);
                TurnShipFlashOff();

                yield return new WaitForSeconds(0.06f);
                TurnShipFlashOn();
                yield return new WaitForSeconds(0.04f);
                TurnShipFlashOff();

                // Runs only if the coroutine reaches the end. If the GameObject is disabled first,
                // the coroutine stops and this flag is left as it was.
                if (!IsCoop)
                {
                    TheBrain.control.P1ShipSelector.IsInvinsible = false;
                }
                else
                {
                    TheBrain.control.P2ShipSelector.IsInvinsible = false;
                }

            }
        }

        /// <summary>
        /// Puts the shared FlashWhiteMat on every listed sprite. The off step assigns
        /// SpritesDiffuseMat, not each sprite's earlier material.
        /// </summary>
        void TurnShipFlashOn()
        {
            if (SRStartFlashList.Count > 0)
            {
                foreach (var SR in SRStartFlashList)
                {
                    SR.material = TheBrain.control.FlashWhiteMat;
                }
            }
        }


        /// <summary>
        /// Restores the listed sprites to TheBrain.control.SpritesDiffuseMat, whatever material
        /// they used before the flash.
        /// </summary>
        void TurnShipFlashOff()
        {
            if (SRStartFlashList.Count > 0)
            {
                foreach (var SR in SRStartFlashList)
                {

                    SR.material = TheBrain.control.SpritesDiffuseMat;
                }
            }
        }



        /// <summary>
        /// Throws one big bomb from this player's pool. It activates the first inactive child at
        /// the ship's position and takes one from the selector's count, then plays sound, rumbles
        /// the pad and shakes the camera. If every pooled bomb is still active, nothing fires and
        /// the count is unchanged. The caller checks that the count is above zero.
        /// </summary>
        public void FireBigBomb()
        {
            if (!IsCoop)
            {
                // Scans the pool in child order and stops at the first inactive bomb, so only one
                // bomb goes out per call.
                for (var i = 0; i < TheBrain.control.P1BigBombPool.childCount; i++)
                {
                    //objPool is the parent gameobject
                    if (!TheBrain.control.P1BigBombPool.GetChild(i).gameObject.activeSelf)
                    {
                        TheBrain.control.P1BigBombPool.GetChild(i).position = transform.position;
                        TheBrain.control.P1BigBombPool.GetChild(i).gameObject.SetActive(true);
                        // The stock decrease happens only when a pooled bomb was found. The HUD
                        // flag set below tells the game manager to redraw the icons.
                        TheBrain.control.P1ShipSelector.BigBombNumber--;

                        TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.BigBombAC, transform, 1, TheBrain.control.VHighVol);
                        ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(false, JoypadVibrationMotor.both, 0.6f, 0.6f);
                        TheBrain.control.CurrentGameManager.MainCamShaker.Shake(new Vector3(0.2f, 0.2f, 0.2f), 1f);
                        TheBrain.control.CurrentGameManager.CheckBigBombs = true;
                        break;
                    }
                }
                // Refreshes the button alpha whether or not a bomb fired. For example, after the
                // last bomb the count is 0, so the alpha drops to 0.2.
                if (TheBrain.control.P1ShipSelector.BigBombNumber < 1)
                {
                    TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, 0.2f);
                }
                else
                {
                    TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, 0.8f);
                }
            }
            else
            {
                // Co-op mirror that uses P2BigBombPool and P2ShipSelector, and passes true to
                // SetJoypadVibration for the second pad.
                for (var i = 0; i < TheBrain.control.P2BigBombPool.childCount; i++)
                {
                    //objPool is the parent gameobject
                    if (!TheBrain.control.P2BigBombPool.GetChild(i).gameObject.activeSelf)
                    {
                        TheBrain.control.P2BigBombPool.GetChild(i).position = transform.position;
                        TheBrain.control.P2BigBombPool.GetChild(i).gameObject.SetActive(true);
                        TheBrain.control.P2ShipSelector.BigBombNumber--;
                        TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.BigBombAC, transform, 1.1f, TheBrain.control.VHighVol);
                        ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(true, JoypadVibrationMotor.both, 0.6f, 0.6f);
                        TheBrain.control.CurrentGameManager.MainCamShaker.Shake(new Vector3(0.2f, 0.2f, 0.2f), 1f);
                        TheBrain.control.CurrentGameManager.CheckBigBombs = true;
                        break;
                    }
                }
                if (TheBrain.control.P2ShipSelector.BigBombNumber < 1)
                {
                    TheBrain.control.BBButtonImageP2.color = new Color(TheBrain.control.BBButtonImageP2.color.r, TheBrain.control.BBButtonImageP2.color.g, TheBrain.control.BBButtonImageP2.color.b, 0.2f);
                }
                else
                {
                    TheBrain.control.BBButtonImageP2.color = new Color(TheBrain.control.BBButtonImageP2.color.r, TheBrain.control.BBButtonImageP2.color.g, TheBrain.control.BBButtonImageP2.color.b, 0.8f);
                }

            }
        }

        /// <summary>
        /// Per-frame movement. It reads the steering axis and the Brake, Accelerate and Bomb
        /// buttons, chooses brake, thrust or cruise, eases speed, engine sound, particles and
        /// animation toward that state, and drains fuel in Survival. Then it translates and rotates
        /// the ship, or slides it on the ground, and finally aims and fires through
        /// RotateAndShootTurret.
        /// </summary>
        private void HandleMovement()
        {
            //thrust == true if buttons are pressed, false otherwise.
            float horAxis = 0;
            bool thrust = false;
            bool deccell = false;
            if (!IsCoop)
            {
                // Player-one steering uses a factor of 1 for mouse or no controller, and the
                // configured AxisSensitivity for other devices. The co-op branch always applies
                // AxisSensitivity.
                float speedFactor = 1;
                if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse || ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.none)
                {
                    speedFactor = 1;
                } else
                {
                    speedFactor = ControlTypeDetectScript.controlDetectStatic.AxisSensitivity;
                }

                horAxis = ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("Horizontal") * speedFactor;
                // Brake and Accelerate are sampled only outside a lockout. During the lockout both
                // stay false, so the ship falls into the cruise branch. Brake is read first and
                // suppresses Accelerate when both are held.
                if (CurrentAccelDeclWaitTimer == 0)
                {
                    deccell = ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButton("Brake");
                    if (!deccell)
                    {
                        thrust = ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButton("Accelerate");
                    }
                }

                // The bomb fires on the press frame only, and is read even during the thrust
                // lockout.
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Bomb"))
                {
                    if (TheBrain.control.P1ShipSelector.BigBombNumber > 0)
                    {
                        FireBigBomb();
                    }
                }
            }
            else
            {
                horAxis = ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxis("Horizontal") * ControlTypeDetectScript.controlDetectStatic.AxisSensitivity;
                if (CurrentAccelDeclWaitTimer == 0)
                {
                    deccell = ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButton("Brake");
                    if (!deccell)
                    {
                        thrust = ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButton("Accelerate");
                    }
                }

                if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Bomb"))
                {
                    if (TheBrain.control.P2ShipSelector.BigBombNumber > 0)
                    {
                        FireBigBomb();
                    }
                }
            }
            // Advances an active lockout. It becomes positive when thrust or braking exceeds
            // MaxAccelDecelTimer, then counts up. For example, with a maximum of 5, input returns
            // about 5 s later.
            if (CurrentAccelDeclWaitTimer > 0)
            {
                CurrentAccelDeclWaitTimer += Time.deltaTime;
                if (CurrentAccelDeclWaitTimer > MaxAccelDecelwaitTimer)
                {
                    CurrentAccelDeclWaitTimer = 0;
                }
            }

            // Picks this player's fuel. Only its sign decides whether the ship is under power this
            // frame.
            float fuelToCheck = 0;
            if (!IsCoop)
            {
                fuelToCheck = TheBrain.control.CurrentP1Fuel;
            }
            else
            {
                fuelToCheck = TheBrain.control.CurrentP2Fuel;
            }

            if (fuelToCheck > 0)
            {
                // Powered flight restores the full turn rate, undoing the 0.5 used when the tank
                // is empty.
                currentRotationSpeed = RotationSpeed;
                if (!deccell)
                {
                    // Thrust branch: it raises the engine volume toward about 0.08, fades the
                    // whistle, sets boosting visuals and particles, speeds toward
                    // FastMoveForwardSpeed, and counts toward the lockout.
                    if (thrust)
                    {
                        //sound up
                        if (JetEngineAS.volume < 0.08f)
                        {
                            JetEngineAS.volume += Time.deltaTime * 0.5f;
                        }

                        if (EngineWhistleAS.volume > 0)
                        {
                            EngineWhistleAS.volume -= Time.deltaTime* 0.25f;
                        }


                        if (HasIsBoostingAnimation)
                        {
                            ThisAnimator.SetBool("IsBoosting", true);
                        }

                        GoFasterParticles.SetEmissionRate(GoFasterParticlesRate);

                        //accelerate up
                        if (currentMoveForwardSpeed < FastMoveForwardSpeed)
                        {
                            // Scaled by Acceleration per second. For example, with a value of 2 at
                            // 0.02 s per frame, speed rises by 0.04 per frame until it reaches
                            // FastMoveForwardSpeed.
                            currentMoveForwardSpeed += Time.deltaTime * Acceleration;
                        }

                        // Holding thrust longer than MaxAccelDecelTimer ends the boost: particles
                        // and the animation stop, and the lockout starts by making the wait timer
                        // positive. For example, with the defaults, 3 s of thrust is followed by
                        // about 5 s with no boost or brake.
                        CurrentAccelDecelTimer += Time.deltaTime;
                        if (CurrentAccelDecelTimer > MaxAccelDecelTimer)
                        {
                            GoFasterParticles.SetEmissionRate(0);
                            CurrentAccelDeclWaitTimer += Time.deltaTime;
                            CurrentAccelDecelTimer = 0;
                            if (HasIsBoostingAnimation)
                            {
                                ThisAnimator.SetBool("IsBoosting", false);
                            }
                        }
                        currentFuelLossFactor = 3;
                    }
                    else
                    {
                        //sound down
                        if (JetEngineAS.volume > 0)
                        {
                            // Cruise branch: the jet and whistle fade at 0.25 volume per second,
                            // and boost visuals turn off.
                            JetEngineAS.volume -= Time.deltaTime * 0.25f;;
                        }
                        if (EngineWhistleAS.volume > 0)
                        {
                            EngineWhistleAS.volume -= Time.deltaTime * 0.25f;
                        }

                        if (HasIsBoostingAnimation)
                        {
                            ThisAnimator.SetBool("IsBoosting", false);
                        }

                        GoFasterParticles.SetEmissionRate(0);


                        // Releasing thrust and brake drains built-up thrust time, so short bursts
                        // separated by pauses may not trigger the lockout.
                        if (CurrentAccelDecelTimer > 0)
                        {
                            CurrentAccelDecelTimer -= Time.deltaTime;
                        }


                        //deccelerate to slow
                        if (currentMoveForwardSpeed > MoveForwardSpeed)
                        {
                            // Eases toward cruise from either side. Each step is rate * deltaTime,
                            // so the speed settles within one step of MoveForwardSpeed.
                            currentMoveForwardSpeed -= Time.deltaTime * Deceleration;
                        }
                        else if (currentMoveForwardSpeed < MoveForwardSpeed)
                        {
                            currentMoveForwardSpeed += Time.deltaTime * Acceleration;
                        }
                        currentFuelLossFactor = 1;
                    }
                }
                else
                {
                    //sound down
                    if (JetEngineAS.volume > 0)
                    {
                        // Brake branch: the jet fades out while the whistle rises toward about
                        // 0.004 volume.
                        JetEngineAS.volume -= Time.deltaTime * 0.25f;
                    }
                    if (EngineWhistleAS.volume < 0.004f)
                    {
                        EngineWhistleAS.volume += Time.deltaTime * 0.25f;
                    }

                    if (HasIsBoostingAnimation)
                    {
                        ThisAnimator.SetBool("IsBoosting", false);
                    }

                    GoFasterParticles.SetEmissionRate(0);
                    //deccelerate to slow
                    if (currentMoveForwardSpeed > SlowMoveForwardSpeed)
                    {
                        // Braking only slows the ship and stops at SlowMoveForwardSpeed. If the
                        // ship is already below that speed, braking leaves it unchanged.
                        currentMoveForwardSpeed -= Time.deltaTime * Deceleration;
                    }

                    // Braking counts toward the same lockout as thrust. Unlike thrust, reaching
                    // the limit here does not stop particles or change the animation.
                    CurrentAccelDecelTimer += Time.deltaTime;
                    if (CurrentAccelDecelTimer > MaxAccelDecelTimer)
                    {
                        CurrentAccelDeclWaitTimer += Time.deltaTime;
                        CurrentAccelDecelTimer = 0;
                    }
                    currentFuelLossFactor = 3;
                }

                // Only Survival consumes fuel, and the value is clamped at zero. For example,
                // cruising at factor 1 for 0.02 s removes 0.02.
                if (TheBrain.control.CurrentGameMode == GameMode.Survival)
                {
                    if (!IsCoop)
                    {
                        TheBrain.control.CurrentP1Fuel = Mathf.Max(0, TheBrain.control.CurrentP1Fuel - (Time.deltaTime * currentFuelLossFactor));
                    }
                    else
                    {
                        TheBrain.control.CurrentP2Fuel = Mathf.Max(0, TheBrain.control.CurrentP2Fuel - (Time.deltaTime * currentFuelLossFactor));
                    }
                }
                else
                {
                    // Outside Survival, both players' fuel is pinned to 100 on every powered
                    // frame, by whichever instance runs. Nothing in this method lowers it there.
                    TheBrain.control.CurrentP1Fuel = 100;
                    TheBrain.control.CurrentP2Fuel = 100;
                }
            }
            else
            {
                // Empty tank: the turn rate drops to 0.5 and boost particles stop. The speed
                // drifts toward 1 regardless of input, and no fuel is drained.
                currentRotationSpeed = 0.5f;
                GoFasterParticles.SetEmissionRate(0);
                if (currentMoveForwardSpeed > 1)
                {
                    currentMoveForwardSpeed -= Time.deltaTime * Deceleration;
                }
                //accelerate
                else if (currentMoveForwardSpeed < 1)
                {
                    currentMoveForwardSpeed += Time.deltaTime * Acceleration;
                }

            }
            
            // Flying ships move along their local up, turn with the stick and aim the turret.
            // Ground vehicles instead slide sideways by the stick in MoveOnGround with no hull
            // rotation. Both then call RotateAndShootTurret. Mathf.Max over a one-element array
            // simply returns currentMoveForwardSpeed.
            if (!IsGroundVehicle)
            {
                MoveForward(Mathf.Max(new float[] { currentMoveForwardSpeed }));
                RotateShip(this.transform, horAxis);
                RotateAndShootTurret();
            }
            else
            {
                //ground
                MoveOnGround(horAxis);
                RotateAndShootTurret();
            }
        }

        /// <summary>
        /// Slides along the ship's local right in proportion to the stick and current speed. For
        /// example, an axis of 1, speed 0.4 and 0.02 s per frame give 0.008 units.
        /// </summary>
        void MoveOnGround(float horizontalAxis)
        {
            transform.Translate(Vector3.right * horizontalAxis * currentMoveForwardSpeed * Time.deltaTime);
        }


        /// <summary>
        /// Advances every count-up timer. A timer at zero is idle. A positive timer gains deltaTime
        /// each frame, and once it passes its maximum it returns to zero, which is what re-enables
        /// shots, homers and laser ammo draw, or ends the power-up, rapid fire and magnet.
        /// </summary>
        void HandleTimers()
        {
            // The fire interval can only change while a cooldown runs. The new value takes effect
            // on the cooldown that is currently counting.
            if (currentNextShotTimer > 0)
            {
					// Rapid fire halves the interval, for example 0.4 to 0.2, for every weapon
					// except the laser. With the laser selected, the interval keeps whatever value
					// it had when the laser was picked.
					if(isRapidFiring && ShootType != ShootType.laser)
					{
						currentNextShotTimerMax = NextShotTimerMax * 0.5f;
					}
					else if(ShootType != ShootType.laser)
					{
						currentNextShotTimerMax = NextShotTimerMax;
					}
                currentNextShotTimer += Time.deltaTime;
                // Uses greater-or-equal, so a cooldown of 0.4 s clears on the first frame its
                // total reaches 0.4.
                if (currentNextShotTimer >= currentNextShotTimerMax)
                {
                    currentNextShotTimer = 0;
                }
            }
            // The homer cooldown runs independently of the shot cooldown, so homing missiles
            // launch only on some of the regular shots.
            if (currentHomerCounter > 0)
            {
                currentHomerCounter += Time.deltaTime;
                if (currentHomerCounter > HomerCounterMax)
                {
                    currentHomerCounter = 0;
                }
            }

            // Sets the laser's ammo draw rate. For example, with an interval of 0.4 s the laser
            // takes about 2.5 ammo per second while it is on.
            if (currentLaserTimer > 0)
            {
                currentLaserTimer += Time.deltaTime;
                //usemax instead as less bugs with taking ammo
                if (currentLaserTimer > currentNextShotTimerMax)
                {
                    currentLaserTimer = 0;
                }
            }


            // Started only when the stick is released after aiming. This timer does no more here
            // than count to TurretRotationReturnTimerMax and reset.
            if (currentTurretRotationReturnTimer > 0)
            {
                currentTurretRotationReturnTimer += Time.deltaTime;
                if (currentTurretRotationReturnTimer >= TurretRotationReturnTimerMax)
                {
                    currentTurretRotationReturnTimer = 0;
                }
            }

            // Counts the power-up, updates the remaining-time bar, and expires the weapon.
            // Mathf.Abs(elapsed/max - 1) equals 1 - elapsed/max while elapsed is within the
            // maximum, so the bar empties as time passes.
            if (currentPowerUpGunTimer > 0)
            {
                currentPowerUpGunTimer += Time.deltaTime;
                if (!IsCoop)
                {
                    TheBrain.control.P1PUFillImage.fillAmount = Mathf.Abs((currentPowerUpGunTimer / UsingPowerUpGunTimerMax) - 1);
                }
                else
                {
                    TheBrain.control.P2PUFillImage.fillAmount = Mathf.Abs((currentPowerUpGunTimer / UsingPowerUpGunTimerMax) - 1);
                }

                // On expiry, the fire interval returns to NextShotTimerMax and the plain gun is
                // restored. Update then hides any laser that was left on.
                if (currentPowerUpGunTimer > UsingPowerUpGunTimerMax)
                {
                    currentPowerUpGunTimer = 0;
					currentNextShotTimerMax = NextShotTimerMax;
                    ShootType = ShootType.none;
                    if (!IsCoop)
                    {
                        TheBrain.control.P1PUBarGO.SetActive(false);
                    }
                    else
                    {
                        TheBrain.control.P2PUBarGO.SetActive(false);
                    }
                }
            }
			// Rapid fire shares UsingPowerUpGunTimerMax with the weapon power-up, so both last the
			// same length of time once started.
			if (currentRapidFireTimer > 0)
			{
				currentRapidFireTimer += Time.deltaTime;
				if (currentRapidFireTimer > UsingPowerUpGunTimerMax)
				{
					currentRapidFireTimer = 0;
					isRapidFiring = false;
                    if (!IsCoop)
                    {
                        TheBrain.control.P1RapidFireGO.SetActive(false);
                    }
                    else
                    {
                        TheBrain.control.P2RapidFireGO.SetActive(false);
                    }
                }
			}
            // Magnet expiry restores the pickup radius saved in Awake and hides the magnet effect.
            if (CurrentMagnetTimer > 0)
            {
                CurrentMagnetTimer += Time.deltaTime;
                if (CurrentMagnetTimer > MaxMagnetTimer)
                {
                    CollectableDistance = startMagnetCollectableDistance;
                    MagnetGO.SetActive(false);
                    CurrentMagnetTimer = 0;
                }        
            }

        }

        /// <summary>
        /// Hands mouse control back to the Rewired UI input module when the ship is disabled,
        /// because stick aiming may have switched it off.
        /// </summary>
        void OnDisable()
        {
            TheBrain.control._rewiredStandAloneInputModule.allowMouseInput = true;
        }
        
		/// <summary>
		/// Aims the turret from the mouse or the right stick, then fires the selected weapon.
		/// Movement lock, pause and game over stop both. Pause and game over also re-enable mouse
		/// UI input so menus stay clickable.
		/// </summary>
		void RotateAndShootTurret()
        {
            if (TheBrain.control.LockMovement)
            {
                return;
            }
            if (TheBrain.control.IsPaused)
            {
                TheBrain.control._rewiredStandAloneInputModule.allowMouseInput = true;
                return;
            }

            if (TheBrain.control.IsInGameOver)
            {
                TheBrain.control._rewiredStandAloneInputModule.allowMouseInput = true;
                return;
            }

            // Aiming runs only when a turret is assigned. The firing code after this block runs
            // either way.
            if (TurretTransform != null)
            {
                if (!IsCoop)
                {
                    currentYPos = transform.position.y;
                    // With a mouse or no detected controller, the player-one turret tracks the
                    // cursor. Every other controller type takes the right-stick branch.
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse || ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.none)
                    {
                        currentTurretRotationReturnTimer = 0;
                        TheBrain.control._rewiredStandAloneInputModule.allowMouseInput = true;
                        // The cursor is shown only when TheBrain.control.P1Ship is above 1.
                        if (TheBrain.control.P1Ship > 1)
                        {

                            Cursor.visible = true;
                        }
                        else
                        {

                            Cursor.visible = false;
                        }
                        // Turns the cursor into an offset from the turret in screen pixels. Only
                        // the x and y of this vector feed the angle below.
                        Vector3 diffP1 = Input.mousePosition;
                        diffP1.z = 5.23f;
                        Vector3 camPos = Camera.main.WorldToScreenPoint(TurretTransform.position);
                        diffP1.x -= camPos.x;
                        diffP1.y -= camPos.y;

                        // Atan2(-dx, dy) measures the angle from screen up, counter-clockwise, in
                        // degrees. For example, a cursor straight to the right gives -90, which
                        // turns an up-facing turret to face right.
                        float angleP1 = Mathf.Atan2(-diffP1.x, (diffP1).y) * Mathf.Rad2Deg;
                        Quaternion angleAxisRotP1 = Quaternion.AngleAxis(angleP1 + 90, Vector3.forward);
                        angleAxisRotP1 = Quaternion.AngleAxis(angleP1, Vector3.forward);
                        // MoveTowardsAngle takes the shorter way around, so turning from 350 to 10
                        // degrees goes through 0. Writing only the z angle keeps x and y at zero.
                        TurretTransform.eulerAngles = Vector3.forward * Mathf.MoveTowardsAngle(TurretTransform.eulerAngles.z, angleAxisRotP1.eulerAngles.z, TurretRotationSpeed * Time.deltaTime);
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
						// Stick aiming reads the raw right-stick axes and turns off mouse UI input
						// and the cursor, so a stray mouse does not steal focus.
						float turretX = 0;
						float turretY = 0;
                        turretX = ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxisRaw("RSHorizontal");
                        turretY = ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxisRaw("RSVertical");
                        TheBrain.control._rewiredStandAloneInputModule.allowMouseInput = false;
                        Cursor.visible = false;
                        Vector2 v2Controller = new Vector2(turretX, turretY);
                        float anglePlayer1 = Mathf.Atan2(-v2Controller.x, v2Controller.y) * Mathf.Rad2Deg;
                        Quaternion angleAxisRotPlayer1 = new Quaternion(0, 0, 0, 0);
                        // Dead zone: the turret turns only when either axis is beyond ±0.2, so a
                        // resting stick keeps the last aim instead of snapping to a default.
                        if (turretX > 0.2 || turretX < -0.2 || turretY > 0.2 || turretY < -0.2)
                        {
                            angleAxisRotPlayer1 = Quaternion.AngleAxis(anglePlayer1, Vector3.forward);
                            TurretTransform.eulerAngles = Vector3.forward * Mathf.MoveTowardsAngle(TurretTransform.eulerAngles.z, angleAxisRotPlayer1.eulerAngles.z, TurretRotationSpeed * Time.deltaTime);
                            // The exact marker 0.01 records that the stick was held this frame.
                            // The release frame below detects it and bumps it, which starts the
                            // HandleTimers count-up.
                            currentTurretRotationReturnTimer = 0.01f;
                        }
                        else
                        {
                            // The equality holds only on the first released frame, because
                            // afterwards the timer has gained deltaTime or been reset to zero.
                            // This makes the bump a one-time step.
                            if (currentTurretRotationReturnTimer == 0.01f)
                            {
                                currentTurretRotationReturnTimer += Time.deltaTime;
                            }
                        }
                    }
                }
                else
                {
					// The co-op turret always uses the right stick of the co-op player. It has no
					// mouse path.
					float coopTurretX = 0;
					float coopTurretY = 0;
                    coopTurretX = ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxisRaw("RSHorizontal");
                    coopTurretY = ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxisRaw("RSVertical");
                    TheBrain.control._rewiredStandAloneInputModule.allowMouseInput = false;
                    Cursor.visible = false;
                    Vector2 vCoop = new Vector2(coopTurretX, coopTurretY);
                    float angleCoop = Mathf.Atan2(-vCoop.x, vCoop.y) * Mathf.Rad2Deg;
                    Quaternion angleAxisRotCoop = new Quaternion(0, 0, 0, 0);

                    if (coopTurretX > 0.2 || coopTurretX < -0.2 || coopTurretY > 0.2 || coopTurretY < -0.2)
                    {
                        angleAxisRotCoop = Quaternion.AngleAxis(angleCoop, Vector3.forward);
                        TurretTransform.eulerAngles = Vector3.forward * Mathf.MoveTowardsAngle(TurretTransform.eulerAngles.z, angleAxisRotCoop.eulerAngles.z, TurretRotationSpeed * Time.deltaTime);
                        currentTurretRotationReturnTimer = 0.01f;
                    }
                    else
                    {
                        if (currentTurretRotationReturnTimer == 0.01f)
                        {
                            currentTurretRotationReturnTimer += Time.deltaTime;
                        }
                    }
                }

            }
            // In Survival the ship fires automatically on every unlocked frame, with no button
            // needed. The weapons' own cooldowns still limit the rate.
            if (TheBrain.control.CurrentGameMode == GameMode.Survival)
            {
                ShootCurrentWeapon();
                //for animations
                ThisAnimator.SetBool("IsShooting", true);
                return;
            }
            // The laser is also kept on without a button. It stays lit until ShootType changes or
            // the ammo runs out at a draw tick.
            if (ShootType == ShootType.laser)
            {
                ShootCurrentWeapon();
                //for animations
                ThisAnimator.SetBool("IsShooting", true);
                return;
            }
            // For other modes and weapons, firing follows the Shoot button. The press frame, the
            // held frames and the release frame are handled separately below.
            if (!IsCoop)
            {
                
                // A fresh press zeroes the cooldown, so the first shot leaves on the press frame
                // even if a previous cooldown was still running. The else below avoids a second
                // fire on that same frame, since the held check is also true then.
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Shoot"))
                {
                    currentNextShotTimer = 0;

                    ShootCurrentWeapon();
                    //for animations
                    ThisAnimator.SetBool("IsShooting", true);
                }
                else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButton("Shoot"))
                {
                    // Held fire calls the weapon every frame. Its cooldown lets a shot through
                    // only when currentNextShotTimer is back at zero.
                    ShootCurrentWeapon();
                    //for animations
                    ThisAnimator.SetBool("IsShooting", true);
                }

                // Release zeroes the cooldown, so a quick re-press is never blocked, and clears
                // the IsShooting animation flag.
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonUp("Shoot"))
                {
                    currentNextShotTimer = 0;
                    ThisAnimator.SetBool("IsShooting", false);
                }

            }
            else
            {
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Shoot"))
                {
                    currentNextShotTimer = 0;
                    ShootCurrentWeapon();
                    //for animations
                    ThisAnimator.SetBool("IsShooting", true);
                }
                else if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButton("Shoot"))
                {
                    ShootCurrentWeapon();
                    //for animations
                    ThisAnimator.SetBool("IsShooting", true);
                }

                if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonUp("Shoot"))
                {
                    currentNextShotTimer = 0;
                    ThisAnimator.SetBool("IsShooting", false);
                }
            }


        }

        /// <summary>
        /// Dispatches one fire attempt to the routine for the current ShootType. None, and any
        /// value not listed, use the plain gun.
        /// </summary>
        private void ShootCurrentWeapon()
        {
            switch (ShootType)
            {
                case ShootType.none:
                    ShootTurret();
                    break;
                case ShootType.reboundShot:
                    ShootTurretRebound();
                    break;
                case ShootType.mineTrail:
                    ShootTurretMines();
                    break;
                case ShootType.twoWayShot:
                    ShootTurretTwoWay();
                    break;
                case ShootType.multiShot:
                    ShootTurretMulti();
                    break;
                case ShootType.BombShot:
                    ShootTurretBombShot();
                    break;
                case ShootType.laser:
                    ShootTurretLaser();
                    break;
                case ShootType.ThroughShot:
                    ShootTurretThroughShot();
                    break;
                case ShootType.homers:
                    ShootTurretHomers();
                    break;
                default:
                    ShootTurret();
                    break;
            }
        }

        /// <summary>
        /// Plain gun. With one muzzle, it needs ammo above zero, activates the first inactive
        /// projectile at the muzzle, plays the shot and spends one ammo only if a projectile was
        /// found. With several muzzles, it spends one ammo up front for the whole volley, then
        /// gives each muzzle the next inactive projectile. The sound plays once, and only if every
        /// muzzle got a projectile.
        /// </summary>
        private void ShootTurret()
        {
            bool canShoot = false;
            // Only fires when the cooldown is at zero or below. The cooldown step at the end of
            // this block restarts the cooldown.
            if (currentNextShotTimer <= 0)
            {
                // Count checks route here. An empty list takes the volley branch, which charges
                // ammo but fires nothing.
                if (ShootTransformList.Count == 1)
                {
                    if (!IsCoop)
                    {
                        // When the game manager does not use ammo, firing is always allowed and no
                        // ammo is spent.
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        // The pool scan stops at the first inactive child, so one projectile fires
                        // per call. If all projectiles are in flight, the shot is silently skipped
                        // and no ammo is spent.
                        if (canShoot)
                        {
                            for (var i = 0; i < TheBrain.control.PlayerProjPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.PlayerProjPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.PlayerProjPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.PlayerProjPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.PlayerProjPool.GetChild(i).gameObject.SetActive(true);

                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);

                                    // Ammo is spent after activation, clamped at zero. For
                                    // example, 1 becomes 0, and the next call is then refused by
                                    // the check above.
                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                    else //iscoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {

                            for (var i = 0; i < TheBrain.control.Player2ProjPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.Player2ProjPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.Player2ProjPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.Player2ProjPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.Player2ProjPool.GetChild(i).gameObject.SetActive(true);
                                    // Co-op shots set the shared shot source's pitch to 1.1 before
                                    // the same clip.
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);

                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            if (TheBrain.control.CurrentP2Ammo > 0)
                                            {
                                                canShoot = true;
                                                TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                            }
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    int amountToShootWith = 0;
                    if (!IsCoop)
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                    // One ammo pays for the whole volley. For example, three
                                    // muzzles with 10 ammo fire three projectiles and leave 9.
                                    TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            // Each muzzle rescans the pool from the start. The projectile just
                            // activated is now active and is skipped, so each muzzle gets a
                            // different one.
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.PlayerProjPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.PlayerProjPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.PlayerProjPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.PlayerProjPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.PlayerProjPool.GetChild(i).gameObject.SetActive(true);

                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                // The sound plays once all muzzles are filled. If the pool runs
                                // dry partway through, the remaining muzzles get nothing and no
                                // sound plays, but the ammo is already spent.
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                    else //isCoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.Player2ProjPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.Player2ProjPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.Player2ProjPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.Player2ProjPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.Player2ProjPool.GetChild(i).gameObject.SetActive(true);



                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                }

                // Starts the cooldown even when nothing fired, for example with no ammo, so dry
                // attempts are paced at the same interval. HandleTimers then carries it to
                // currentNextShotTimerMax and back to zero.
                currentNextShotTimer += Time.deltaTime;
            }
        }

        /// <summary>
        /// Fires the same projectile pattern and ammo rules as the plain gun. When a shot was
        /// allowed and the homer cooldown is idle, it also launches one homing missile from this
        /// player's homers pool, aimed at a target chosen below. Homers use no ammo of their own.
        /// </summary>
        private void ShootTurretHomers()
        {
            bool canShoot = false;
            //firerateTimer, separate current to next shot timer
            if (currentNextShotTimer <= 0)
            {
                if (ShootTransformList.Count == 1)
                {
                    if (!IsCoop)
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {
                            for (var i = 0; i < TheBrain.control.PlayerProjPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.PlayerProjPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.PlayerProjPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.PlayerProjPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.PlayerProjPool.GetChild(i).gameObject.SetActive(true);

                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);

                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                    else //iscoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {

                            for (var i = 0; i < TheBrain.control.Player2ProjPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.Player2ProjPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.Player2ProjPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.Player2ProjPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.Player2ProjPool.GetChild(i).gameObject.SetActive(true);
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);

                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            if (TheBrain.control.CurrentP2Ammo > 0)
                                            {
                                                canShoot = true;
                                                TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                            }
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    int amountToShootWith = 0;
                    if (!IsCoop)
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.PlayerProjPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.PlayerProjPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.PlayerProjPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.PlayerProjPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.PlayerProjPool.GetChild(i).gameObject.SetActive(true);

                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                    else //isCoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.Player2ProjPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.Player2ProjPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.Player2ProjPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.Player2ProjPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.Player2ProjPool.GetChild(i).gameObject.SetActive(true);



                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                }

                currentNextShotTimer += Time.deltaTime;
            }

            // canShoot is true only if this call passed the cooldown and ammo checks. Frames where
            // the regular cooldown is running therefore never launch a homer.
            if (canShoot)
            {
                // One homer per HomerCounterMax seconds. For example, with 2 s and a 0.4 s fire
                // interval, roughly every fifth shot also launches a missile.
                if (currentHomerCounter == 0)
                {
                    if (!IsCoop)
                    {
                        for (var i = 0; i < TheBrain.control.P1HomersPool.childCount; i++)
                        {
                            //objPool is the parent gameobject
                            if (!TheBrain.control.P1HomersPool.GetChild(i).gameObject.activeSelf)
                            {
                                TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerPlasmaAC, transform, 1, 1.1f, 0.2f, 0.26f);
                                TheBrain.control.P1HomersPool.GetChild(i).transform.position = transform.position;
                                // Targets are picked in this order: during a boss fight, the boss;
                                // otherwise a random visible enemy; if there are none, the missile
                                // simply leaves along the ship's own rotation.
                                if (TheBrain.control.CurrentGameManager.VisibleEnemyList.Count > 0 || TheBrain.control.CurrentGameManager.IsInBoss)
                                {

                                    // Random.Range with ints excludes the upper bound, so the pick
                                    // is a valid index into the visible-enemy list.
                                    if (!TheBrain.control.CurrentGameManager.IsInBoss)
                                    {
                                        int randomChoice = Random.Range(0, TheBrain.control.CurrentGameManager.VisibleEnemyList.Count);
                                        TheBrain.control.P1HomersPool.GetChild(i).gameObject.GetComponent<TFATProjectileScriptAbstract>().HomersTargetTrans = TheBrain.control.CurrentGameManager.VisibleEnemyList[randomChoice].transform;
                                    }
                                    else
                                    {
                                        // In boss phase 0, a random gun from the boss's GunList is
                                        // targeted. Later phases target its MovementTransform.
                                        if (TheBrain.control.FirstBoss1Script.CurrentBossPhase == 0)
                                        {
                                            int randomChoice = Random.Range(0, TheBrain.control.FirstBoss1Script.GunList.Count);
                                            TheBrain.control.P1HomersPool.GetChild(i).gameObject.GetComponent<TFATProjectileScriptAbstract>().HomersTargetTrans = TheBrain.control.FirstBoss1Script.GunList[randomChoice].transform;
                                        }
                                        else
                                        {
                                            TheBrain.control.P1HomersPool.GetChild(i).gameObject.GetComponent<TFATProjectileScriptAbstract>().HomersTargetTrans = TheBrain.control.FirstBoss1Script.MovementTransform;

                                        }
                                    }


                                    // The starting heading comes from the world-space offset from
                                    // the ship to the target, using the same Atan2(-dx, dy)
                                    // convention as the turret. For example, a target directly
                                    // above gives 0 degrees.
                                    var diff = TheBrain.control.P1HomersPool.GetChild(i).gameObject.GetComponent<TFATProjectileScriptAbstract>().HomersTargetTrans.position;
                                    diff.z = 0;
                                    var pos = transform.position;
                                    diff.x -= pos.x;
                                    diff.y -= pos.y;

                                    float currentAngle = Mathf.Atan2(-diff.x, (diff).y) * Mathf.Rad2Deg;
                                    Quaternion angleAxisRot = new Quaternion(0, 0, 0, 0);
                                    angleAxisRot = Quaternion.AngleAxis(currentAngle, Vector3.forward);
                                    TheBrain.control.P1HomersPool.GetChild(i).transform.rotation = Quaternion.Euler(new Vector3(0, 0, angleAxisRot.eulerAngles.z));
                                    TheBrain.control.P1HomersPool.GetChild(i).gameObject.SetActive(true);
                                    break;
                                }
                                else
                                {
                                    // With no enemies and no boss, the missile keeps the ship's
                                    // current rotation. The break stops the scan, so only one
                                    // homer launches.
                                    TheBrain.control.P1HomersPool.GetChild(i).transform.rotation = transform.rotation;
                                    TheBrain.control.P1HomersPool.GetChild(i).gameObject.SetActive(true);
                                    break;
                                }

                            }
                        }
                    }
                    else 
                    {
                        // Co-op mirror that uses P2HomersPool and a different set of numbers for
                        // the plasma sound.
                        for (var i = 0; i < TheBrain.control.P2HomersPool.childCount; i++)
                        {
                            //objPool is the parent gameobject
                            if (!TheBrain.control.P2HomersPool.GetChild(i).gameObject.activeSelf)
                            {
                                TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerPlasmaAC, transform, 1.1f, 1.2f, 0.2f, 0.26f);
                                TheBrain.control.P2HomersPool.GetChild(i).transform.position = transform.position;
                                if (TheBrain.control.CurrentGameManager.VisibleEnemyList.Count > 0 || TheBrain.control.CurrentGameManager.IsInBoss)
                                {

                                    if (!TheBrain.control.CurrentGameManager.IsInBoss)
                                    {
                                        int randomChoice = Random.Range(0, TheBrain.control.CurrentGameManager.VisibleEnemyList.Count);
                                        TheBrain.control.P2HomersPool.GetChild(i).gameObject.GetComponent<TFATProjectileScriptAbstract>().HomersTargetTrans = TheBrain.control.CurrentGameManager.VisibleEnemyList[randomChoice].transform;
                                    }
                                    else
                                    {
                                        if (TheBrain.control.FirstBoss1Script.CurrentBossPhase == 0)
                                        {
                                            int randomChoice = Random.Range(0, TheBrain.control.FirstBoss1Script.GunList.Count);
                                            TheBrain.control.P2HomersPool.GetChild(i).gameObject.GetComponent<TFATProjectileScriptAbstract>().HomersTargetTrans = TheBrain.control.FirstBoss1Script.GunList[randomChoice].transform;
                                        }
                                        else
                                        {
                                            TheBrain.control.P2HomersPool.GetChild(i).gameObject.GetComponent<TFATProjectileScriptAbstract>().HomersTargetTrans = TheBrain.control.FirstBoss1Script.MovementTransform;

                                        }
                                    }


                                    var diff = TheBrain.control.P2HomersPool.GetChild(i).gameObject.GetComponent<TFATProjectileScriptAbstract>().HomersTargetTrans.position;
                                    diff.z = 0;
                                    var pos = transform.position;
                                    diff.x -= pos.x;
                                    diff.y -= pos.y;

                                    float currentAngle = Mathf.Atan2(-diff.x, (diff).y) * Mathf.Rad2Deg;
                                    Quaternion angleAxisRot = new Quaternion(0, 0, 0, 0);
                                    angleAxisRot = Quaternion.AngleAxis(currentAngle, Vector3.forward);
                                    TheBrain.control.P2HomersPool.GetChild(i).transform.rotation = Quaternion.Euler(new Vector3(0, 0, angleAxisRot.eulerAngles.z));
                                    TheBrain.control.P2HomersPool.GetChild(i).gameObject.SetActive(true);
                                    break;
                                }
                                else
                                {
                                    TheBrain.control.P2HomersPool.GetChild(i).transform.rotation = transform.rotation;
                                    TheBrain.control.P2HomersPool.GetChild(i).gameObject.SetActive(true);
                                    break;
                                }

                            }
                        }
                    }


                    // Starts the homer cooldown only after a launch attempt, and only on a call
                    // whose regular shot was allowed.
                    currentHomerCounter += Time.deltaTime;
                }
            }
        }


        /// <summary>
        /// Same firing, cooldown and ammo rules as the plain gun, but it draws from the
        /// through-shot pools, P1ThroughShotPool or P2ThroughShotPool.
        /// </summary>
        private void ShootTurretThroughShot()
        {
            bool canShoot = false;
            if (currentNextShotTimer <= 0)
            {
                if (ShootTransformList.Count == 1)
                {
                    if (!IsCoop)
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {
                            for (var i = 0; i < TheBrain.control.P1ThroughShotPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.P1ThroughShotPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.P1ThroughShotPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.P1ThroughShotPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.P1ThroughShotPool.GetChild(i).gameObject.SetActive(true);

                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);

                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                    else //iscoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {

                            for (var i = 0; i < TheBrain.control.P2ThroughShotPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.P2ThroughShotPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.P2ThroughShotPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.P2ThroughShotPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.P2ThroughShotPool.GetChild(i).gameObject.SetActive(true);
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);

                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            if (TheBrain.control.CurrentP2Ammo > 0)
                                            {
                                                canShoot = true;
                                                TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                            }
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    int amountToShootWith = 0;
                    if (!IsCoop)
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);

                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.P1ThroughShotPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.P1ThroughShotPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.P1ThroughShotPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.P1ThroughShotPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.P1ThroughShotPool.GetChild(i).gameObject.SetActive(true);

                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                    else //isCoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);

                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.P2ThroughShotPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.P2ThroughShotPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.P2ThroughShotPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.P2ThroughShotPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.P2ThroughShotPool.GetChild(i).gameObject.SetActive(true);



                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                }

                currentNextShotTimer += Time.deltaTime;
            }
        }

        /// <summary>
        /// Beam weapon with no shot cooldown. When ammo is used, each tick where currentLaserTimer
        /// is zero either turns the beam on and takes one ammo, or turns it off if ammo is empty.
        /// Between ticks, the beam stays as it was. Without ammo use, the beam is simply kept on.
        /// </summary>
        private void ShootTurretLaser()
        {
            if (!IsCoop)
            {
                if (TheBrain.control.CurrentGameManager.UseAmmo)
                {
                    // Ammo is taken only when the laser timer is idle. The increment below starts
                    // it, and HandleTimers clears it after currentNextShotTimerMax.
                    if (currentLaserTimer == 0)
                    {
                        if (TheBrain.control.CurrentP1Ammo > 0)
                        {
                            if (!LaserGO.activeSelf)
                            {
                                LaserGO.SetActive(true);
                            }


                            TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);

                            currentLaserTimer += Time.deltaTime;
                        }
                        else
                        {
                            // The beam turns off only at a tick with no ammo. Refilled ammo turns
                            // it back on at the next tick.
                            if (LaserGO.activeSelf)
                            {
                                LaserGO.SetActive(false);
                            }
                        }

                    }
                }
                else
                {
                    if (!LaserGO.activeSelf)
                    {
                        LaserGO.SetActive(true);
                    }
                }
            }
            else
            {
                if (TheBrain.control.CurrentGameManager.UseAmmo)
                {
                    if (currentLaserTimer == 0)
                    {
                        if (TheBrain.control.CurrentP2Ammo > 0)
                        {
                            if (!LaserGO.activeSelf)
                            {
                                LaserGO.SetActive(true);
                            }


                            TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);

                            currentLaserTimer += Time.deltaTime;
                        }
                        else
                        {
                            if (LaserGO.activeSelf)
                            {
                                LaserGO.SetActive(false);
                            }
                        }

                    }
                }
                else
                {
                    if (!LaserGO.activeSelf)
                    {
                        LaserGO.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Same firing, cooldown and ammo rules as the plain gun, but it draws from P1BombshotPool
        /// or P2BombshotPool.
        /// </summary>
        private void ShootTurretBombShot()
        {
            bool canShoot = false;
            if (currentNextShotTimer <= 0)
            {
                if (ShootTransformList.Count == 1)
                {
                    if (!IsCoop)
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {
                            for (var i = 0; i < TheBrain.control.P1BombshotPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.P1BombshotPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.P1BombshotPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.P1BombshotPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.P1BombshotPool.GetChild(i).gameObject.SetActive(true);

                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);

                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                    else //iscoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {

                            for (var i = 0; i < TheBrain.control.P2BombshotPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.P2BombshotPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.P2BombshotPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.P2BombshotPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.P2BombshotPool.GetChild(i).gameObject.SetActive(true);
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);

                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            if (TheBrain.control.CurrentP2Ammo > 0)
                                            {
                                                canShoot = true;
                                                TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                            }
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    int amountToShootWith = 0;
                    if (!IsCoop)
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.P1BombshotPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.P1BombshotPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.P1BombshotPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.P1BombshotPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.P1BombshotPool.GetChild(i).gameObject.SetActive(true);

                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                    else //isCoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.P2BombshotPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.P2BombshotPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.P2BombshotPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.P2BombshotPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.P2BombshotPool.GetChild(i).gameObject.SetActive(true);



                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                }

                currentNextShotTimer += Time.deltaTime;
            }
        }


        /// <summary>
        /// Spread weapon. It ignores ShootTransformList, spends one ammo per volley up front, and
        /// fires one projectile from each MultiWayShootTransList muzzle out of this player's
        /// multi-shot pool. The sound plays only if every muzzle got a projectile.
        /// </summary>
        private void ShootTurretMulti()
        {
            bool canShoot = false;

            if (currentNextShotTimer <= 0)
            {
                // Counts muzzles filled this volley. The sound and the early exit fire when it
                // reaches the muzzle count.
                int total = 0;
                if (!IsCoop)
                {

                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            // An empty spread list fires nothing but still spends the ammo taken
                            // above.
                            for (int j = 0; j < MultiWayShootTransList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.P1MultiShotPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.P1MultiShotPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.P1MultiShotPool.GetChild(i).position = MultiWayShootTransList[j].position;
                                        TheBrain.control.P1MultiShotPool.GetChild(i).rotation = MultiWayShootTransList[j].rotation;
                                        TheBrain.control.P1MultiShotPool.GetChild(i).gameObject.SetActive(true);

                                        total += 1;

                                        break;
                                    }
                                }
                                if (total >= MultiWayShootTransList.Count)
                                {
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                else //isCoop
                {
                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                    {
                        if (TheBrain.control.CurrentGameManager != null)
                        {
                            if (TheBrain.control.CurrentP2Ammo > 0)
                            {
                                canShoot = true;
                                TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                            }
                        }
                    }
                    else
                    {
                        canShoot = true;
                    }
                    if (canShoot)
                    {
                        for (int j = 0; j < MultiWayShootTransList.Count; j++)
                        {
                            for (var i = 0; i < TheBrain.control.P2MultiShotPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.P2MultiShotPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.P2MultiShotPool.GetChild(i).position = MultiWayShootTransList[j].position;
                                    TheBrain.control.P2MultiShotPool.GetChild(i).rotation = MultiWayShootTransList[j].rotation;
                                    TheBrain.control.P2MultiShotPool.GetChild(i).gameObject.SetActive(true);

                                    total += 1;

                                    break;
                                }
                            }


                            if (total >= MultiWayShootTransList.Count)
                            {
                                ShootAS.pitch = 1.1f;
                                ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                break;
                            }
                        }
                    }
                }

                currentNextShotTimer += Time.deltaTime;
            }
        }

        /// <summary>
        /// Mine trail. Each allowed shot drops one mine at the ship's own position, rotated like
        /// the first muzzle, and then fires the plain gun's projectiles. The mine costs no ammo:
        /// the single-muzzle path spends ammo only for the projectile, and the volley path spends
        /// one ammo up front for the whole volley.
        /// </summary>
        private void ShootTurretMines()
        {
            bool canShoot = false;
            if (currentNextShotTimer <= 0)
            {
                if (ShootTransformList.Count == 1)
                {
                    if (!IsCoop)
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {

                            // The mine is placed even if the projectile pool is exhausted. It
                            // plays the UI select clip at pitch 0.4 (0.5 for co-op), and that
                            // pitch remains on the source for the shot sound that follows.
                            for (var i = 0; i < TheBrain.control.P1MinePool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.P1MinePool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.P1MinePool.GetChild(i).position = transform.position;
                                    TheBrain.control.P1MinePool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.P1MinePool.GetChild(i).gameObject.SetActive(true);
                                    ShootAS.pitch = 0.4f;
                                    ShootAS.PlayOneShot(TheBrain.control.ButtonSelectedAudioClip, 0.02f);

                                    break;
                                }
                            }
                            // The projectile half matches the plain gun, including spending ammo
                            // only when a pooled projectile was found.
                            for (var i = 0; i < TheBrain.control.PlayerProjPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.PlayerProjPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.PlayerProjPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.PlayerProjPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.PlayerProjPool.GetChild(i).gameObject.SetActive(true);
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else //iscoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {

                            for (var i = 0; i < TheBrain.control.P2MinePool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.P2MinePool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.P2MinePool.GetChild(i).position = transform.position;
                                    TheBrain.control.P2MinePool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.P2MinePool.GetChild(i).gameObject.SetActive(true);
                                    ShootAS.pitch = 0.5f;
                                    ShootAS.PlayOneShot(TheBrain.control.ButtonSelectedAudioClip, 0.02f);

                                    break;
                                }
                            }
                            for (var i = 0; i < TheBrain.control.Player2ProjPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.Player2ProjPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.Player2ProjPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.Player2ProjPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.Player2ProjPool.GetChild(i).gameObject.SetActive(true);
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            if (TheBrain.control.CurrentP2Ammo > 0)
                                            {
                                                canShoot = true;
                                                TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    int amountToShootWith = 0;
                    if (!IsCoop)
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            // In the volley branch, one mine drops per volley no matter how many
                            // muzzles there are.
                            for (var i = 0; i < TheBrain.control.P1MinePool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.P1MinePool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.P1MinePool.GetChild(i).position = transform.position;
                                    TheBrain.control.P1MinePool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.P1MinePool.GetChild(i).gameObject.SetActive(true);
                                    ShootAS.pitch = 0.4f;
                                    ShootAS.PlayOneShot(TheBrain.control.ButtonSelectedAudioClip, 0.02f);

                                    break;
                                }
                            }
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.PlayerProjPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.PlayerProjPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.PlayerProjPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.PlayerProjPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.PlayerProjPool.GetChild(i).gameObject.SetActive(true);

                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                    else //isCoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (var i = 0; i < TheBrain.control.P2MinePool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.P2MinePool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.P2MinePool.GetChild(i).position = transform.position;
                                    TheBrain.control.P2MinePool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.P2MinePool.GetChild(i).gameObject.SetActive(true);
                                    ShootAS.pitch = 0.5f;
                                    ShootAS.PlayOneShot(TheBrain.control.ButtonSelectedAudioClip, 0.02f);

                                    break;
                                }
                            }
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.Player2ProjPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.Player2ProjPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.Player2ProjPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.Player2ProjPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.Player2ProjPool.GetChild(i).gameObject.SetActive(true);



                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                }

                currentNextShotTimer += Time.deltaTime;
            }
        }

        /// <summary>
        /// Two-way gun: each muzzle fires a pair, one along the muzzle and one turned 180 degrees.
        /// With one muzzle, the sound plays for each projectile, and ammo is spent once after the
        /// second is out. If the pool has only one free projectile, only the forward shot fires and
        /// no ammo is spent. Several muzzles spend one ammo up front per volley.
        /// </summary>
        private void ShootTurretTwoWay()
        {
            bool canShoot = false;
            if (currentNextShotTimer <= 0)
            {
                if (ShootTransformList.Count == 1)
                {
                    if (!IsCoop)
                    {
                        // Counts projectiles placed in this pair. The value 1 marks the backward
                        // shot, and the value 2 ends the scan.
                        int amountToShootWith = 0;
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {
                            for (var i = 0; i < TheBrain.control.PlayerProjPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.PlayerProjPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.PlayerProjPool.GetChild(i).position = ShootTransformList[0].position;

                                    //the second shot is same pos different rot, rotated by 180
                                    if (amountToShootWith == 1)
                                    {
                                        // Flips only the z angle, so a muzzle facing up sends its
                                        // second projectile straight down.
                                        TheBrain.control.PlayerProjPool.GetChild(i).eulerAngles = new Vector3(ShootTransformList[0].eulerAngles.x, ShootTransformList[0].eulerAngles.y, ShootTransformList[0].eulerAngles.z + 180);
                                    }
                                    else
                                    {
                                        TheBrain.control.PlayerProjPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    }
                                    TheBrain.control.PlayerProjPool.GetChild(i).gameObject.SetActive(true);

                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);


                                    amountToShootWith += 1;
                                    // One ammo covers the pair. For example, 10 ammo become 9
                                    // after one forward and one backward shot.
                                    if (amountToShootWith > 1)
                                    {
                                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                                        {
                                            if (TheBrain.control.CurrentGameManager != null)
                                            {
                                                TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else //is coop
                    {
                        int amountToShootWith = 0;
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {
                            for (var i = 0; i < TheBrain.control.Player2ProjPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.Player2ProjPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.Player2ProjPool.GetChild(i).position = ShootTransformList[0].position;

                                    //the second shot is same pos different rot, rotated by 180
                                    if (amountToShootWith == 1)
                                    {
                                        TheBrain.control.Player2ProjPool.GetChild(i).eulerAngles = new Vector3(ShootTransformList[0].eulerAngles.x, ShootTransformList[0].eulerAngles.y, ShootTransformList[0].eulerAngles.z + 180);
                                    }
                                    else
                                    {
                                        TheBrain.control.Player2ProjPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    }
                                    TheBrain.control.Player2ProjPool.GetChild(i).gameObject.SetActive(true);

                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);


                                    amountToShootWith += 1;
                                    if (amountToShootWith > 1)
                                    {
                                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                                        {
                                            if (TheBrain.control.CurrentGameManager != null)
                                            {
                                                if (TheBrain.control.CurrentP2Ammo > 0)
                                                {
                                                    canShoot = true;
                                                    TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                                }
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Counts muzzles that received a full pair. The sound and the exit wait for
                    // every muzzle to get both shots, so a muzzle that got only one projectile
                    // blocks the sound.
                    int amountToShootWith = 0;
                    if (!IsCoop)
                    {
                        int amountToShootWithInner = 0;
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                // Resets the per-muzzle pair count, so each muzzle starts with a
                                // forward shot. For example, two muzzles produce four projectiles
                                // for one ammo.
                                amountToShootWithInner = 0;
                                for (var i = 0; i < TheBrain.control.PlayerProjPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.PlayerProjPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.PlayerProjPool.GetChild(i).position = ShootTransformList[j].position;


                                        if (amountToShootWithInner == 1)
                                        {
                                            TheBrain.control.PlayerProjPool.GetChild(i).eulerAngles = new Vector3(ShootTransformList[j].eulerAngles.x, ShootTransformList[j].eulerAngles.y, ShootTransformList[j].eulerAngles.z + 180);
                                        }
                                        else
                                        {
                                            TheBrain.control.PlayerProjPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        }
                                        TheBrain.control.PlayerProjPool.GetChild(i).gameObject.SetActive(true);

                                        amountToShootWithInner += 1;

                                        if (amountToShootWithInner > 1)
                                        {
                                            amountToShootWith += 1;
                                            break;
                                        }
                                    }
                                }
                                // Reached after each muzzle's scan. Once every muzzle has its
                                // pair, the volley sound plays once and the loop ends.
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                    else//isCoop
                    {
                        int amountToShootWithInner = 0;
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);

                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                amountToShootWithInner = 0;
                                for (var i = 0; i < TheBrain.control.Player2ProjPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.Player2ProjPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.Player2ProjPool.GetChild(i).position = ShootTransformList[j].position;


                                        if (amountToShootWithInner == 1)
                                        {
                                            TheBrain.control.Player2ProjPool.GetChild(i).eulerAngles = new Vector3(ShootTransformList[j].eulerAngles.x, ShootTransformList[j].eulerAngles.y, ShootTransformList[j].eulerAngles.z + 180);
                                        }
                                        else
                                        {
                                            TheBrain.control.Player2ProjPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        }
                                        TheBrain.control.Player2ProjPool.GetChild(i).gameObject.SetActive(true);

                                        amountToShootWithInner += 1;

                                        if (amountToShootWithInner > 1)
                                        {
                                            amountToShootWith += 1;
                                            break;
                                        }
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
      
                }

                currentNextShotTimer += Time.deltaTime;
            }
        }


        /// <summary>
        /// Same firing, cooldown and ammo rules as the plain gun, but it draws from
        /// Player1ReboundProjPool or Player2ReboundProjPool. Co-op shots play at pitch 1.1.
        /// </summary>
        private void ShootTurretRebound()
        {
            bool canShoot = false;
            if (currentNextShotTimer <= 0)
            {
                if (ShootTransformList.Count == 1)
                {
                    if (!IsCoop)
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {

                            for (var i = 0; i < TheBrain.control.Player1ReboundProjPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.Player1ReboundProjPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.Player1ReboundProjPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.Player1ReboundProjPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.Player1ReboundProjPool.GetChild(i).gameObject.SetActive(true);

                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else //iscoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }

                        if (canShoot)
                        {
                            for (var i = 0; i < TheBrain.control.Player2ReboundProjPool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.Player2ReboundProjPool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.Player2ReboundProjPool.GetChild(i).position = ShootTransformList[0].position;
                                    TheBrain.control.Player2ReboundProjPool.GetChild(i).rotation = ShootTransformList[0].rotation;
                                    TheBrain.control.Player2ReboundProjPool.GetChild(i).gameObject.SetActive(true);
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    if (TheBrain.control.CurrentGameManager.UseAmmo)
                                    {
                                        if (TheBrain.control.CurrentGameManager != null)
                                        {
                                            TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Volley branch: one ammo up front, then one rebound projectile per muzzle,
                    // with the sound only when all muzzles are filled.
                    int amountToShootWith = 0;
                    if (!IsCoop)
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP1Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP1Ammo = Mathf.Max(0, TheBrain.control.CurrentP1Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.Player1ReboundProjPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.Player1ReboundProjPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.Player1ReboundProjPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.Player1ReboundProjPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.Player1ReboundProjPool.GetChild(i).gameObject.SetActive(true);

                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                    else //isCoop
                    {
                        if (TheBrain.control.CurrentGameManager.UseAmmo)
                        {
                            if (TheBrain.control.CurrentGameManager != null)
                            {
                                if (TheBrain.control.CurrentP2Ammo > 0)
                                {
                                    canShoot = true;
                                    TheBrain.control.CurrentP2Ammo = Mathf.Max(0, TheBrain.control.CurrentP2Ammo - 1);
                                }
                            }
                        }
                        else
                        {
                            canShoot = true;
                        }
                        if (canShoot)
                        {
                            for (int j = 0; j < ShootTransformList.Count; j++)
                            {
                                for (var i = 0; i < TheBrain.control.Player2ReboundProjPool.childCount; i++)
                                {
                                    //objPool is the parent gameobject
                                    if (!TheBrain.control.Player2ReboundProjPool.GetChild(i).gameObject.activeSelf)
                                    {
                                        TheBrain.control.Player2ReboundProjPool.GetChild(i).position = ShootTransformList[j].position;
                                        TheBrain.control.Player2ReboundProjPool.GetChild(i).rotation = ShootTransformList[j].rotation;
                                        TheBrain.control.Player2ReboundProjPool.GetChild(i).gameObject.SetActive(true);

                                        amountToShootWith += 1;

                                        break;
                                    }
                                }
                                if (amountToShootWith >= ShootTransformList.Count)
                                {
                                    ShootAS.pitch = 1.1f;
                                    ShootAS.PlayOneShot(TheBrain.control.SoundFXHolder.PlayerLaserAC, 0.01f);
                                    break;
                                }
                            }
                        }
                    }
                }

                currentNextShotTimer += Time.deltaTime;
            }
        }

        void Accelerate(float thrust)
        {
            transform.Translate(transform.up * thrust);
        }

        /// <summary>
        /// Turns the given transform by -amount * currentRotationSpeed degrees each frame, without
        /// deltaTime. A positive stick value turns clockwise. Inputs within ±0.2 are ignored. For
        /// example, an axis of 1 and speed 2 turn the ship 2 degrees per frame.
        /// </summary>
        void RotateShip(Transform trans, float amount)
        {
            if (amount > 0.2f ||  amount < -0.2f)
                trans.Rotate(0f, 0f, -amount * currentRotationSpeed);
        }

        /// <summary>
        /// Translates along the ship's local up each frame. For example, speed 0.4, ThrustPower 1
        /// and 0.02 s move it 0.008 units in its facing direction.
        /// </summary>
        void MoveForward(float speed)
        {
            transform.Translate(Vector3.up * speed * ThrustPower * Time.deltaTime, Space.Self);
        }

        /// <summary>
        /// Ship-to-ship contact. Touching the other player's ship, identified by its tag, calls
        /// DamageToDestroy on both players' selectors, so a collision hurts both ships.
        /// </summary>
        void OnCollisionEnter2D(Collision2D collision)
        {
            if (!IsCoop)
            {
                if (collision.gameObject.tag == "Player2")
                {
                    TheBrain.control.P1ShipSelector.DamageToDestroy();
                    TheBrain.control.P2ShipSelector.DamageToDestroy();
                }
            }
            else
            {
                if (collision.gameObject.tag == "Player1")
                {
                    TheBrain.control.P1ShipSelector.DamageToDestroy();
                    TheBrain.control.P2ShipSelector.DamageToDestroy();
                }
            }
        }

        /// <summary>
        /// Called every physics step while touching a Barrier. This player's selector applies its
        /// barrier damage each time, not just once on contact.
        /// </summary>
        void OnCollisionStay2D(Collision2D collision)
        {
            if (!IsCoop)
            {
                if (collision.gameObject.tag == "Barrier")
                {
                    TheBrain.control.P1ShipSelector.DamageToDestroyBarriersAtStart();
                }
            }
            else
            {
                if (collision.gameObject.tag == "Barrier")
                {
                    TheBrain.control.P2ShipSelector.DamageToDestroyBarriersAtStart();
                }
            }
        }

        /// <summary>
        /// Entering a BarrierShield trigger always damages this player through the selector. If the
        /// shield's BarrierScript marks it as an enemy shield, the shield is also switched off, and
        /// the first free explosion from EExplode1Pool plays at its position with the
        /// shield-explode sound.
        /// </summary>
        void OnTriggerEnter2D(Collider2D collision)
        {
            if (!IsCoop)
            {
                if (collision.gameObject.tag == "BarrierShield")
                {
                    //check if enemy barrier, shield and is enemy turn it off
                    if (collision.gameObject.GetComponent<BarrierScript>() != null)
                    {
                        // Only shields flagged IsEnemyShield are removed. Other BarrierShield
                        // triggers stay active but still cause the damage below.
                        if (collision.gameObject.GetComponent<BarrierScript>().IsEnemyShield)
                        {

                            collision.gameObject.SetActive(false);

                            // The explosion is placed after the shield is deactivated. Its
                            // transform position is still valid, and only one pooled explosion is
                            // used.
                            for (var i = 0; i < TheBrain.control.EExplode1Pool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.EExplode1Pool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.EExplode1Pool.GetChild(i).transform.position = collision.gameObject.transform.position;
                                    TheBrain.control.EExplode1Pool.GetChild(i).gameObject.SetActive(true);

                                    TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerShieldExplodeAC, collision.gameObject.transform, 1.6f, TheBrain.control.MidVol);
                                    break;
                                }
                            }
                        }
                    }
                    // Applies to every BarrierShield trigger, including ones without a
                    // BarrierScript, and runs after any shield removal.
                    TheBrain.control.P1ShipSelector.DamageToDestroy();
                }
            }
            else
            {
                if (collision.gameObject.tag == "BarrierShield")
                {
                    //check if enemy barrier, shield and is enemy turn it off
                    if (collision.gameObject.GetComponent<BarrierScript>() != null)
                    {
                        if (collision.gameObject.GetComponent<BarrierScript>().IsEnemyShield)
                        {

                            collision.gameObject.SetActive(false);

                            for (var i = 0; i < TheBrain.control.EExplode1Pool.childCount; i++)
                            {
                                //objPool is the parent gameobject
                                if (!TheBrain.control.EExplode1Pool.GetChild(i).gameObject.activeSelf)
                                {
                                    TheBrain.control.EExplode1Pool.GetChild(i).transform.position = collision.gameObject.transform.position;
                                    TheBrain.control.EExplode1Pool.GetChild(i).gameObject.SetActive(true);

                                    TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerShieldExplodeAC, collision.gameObject.transform, 1.6f, TheBrain.control.MidVol);
                                    break;
                                }
                            }
                        }
                    }
                    TheBrain.control.P2ShipSelector.DamageToDestroy();
                }
            }
        }
    }
}
