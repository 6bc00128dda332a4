/*
 * Drives one pooled pickup in a 2D shooter. Each time it is enabled it picks a random speed and
 * heading. Each frame it moves, either in a straight line or pulled toward the nearest active
 * player ship, and it hides itself once it has left view. When a collider tagged for player one or
 * two touches it, CollectItem adds score and applies the pickup's effect to that player's ship,
 * HUD and audio, all held on the shared TheBrain.control object, and then returns the pickup to
 * its pool. Movement, culling and pooling all act on MovementTransform, which is the parent object
 * when PoolFromparent is set, so the sprite and collider can sit on a child. HasBeenCollected,
 * together with the reset in InitialiseCollectable on each enable, keeps a pickup from paying out
 * twice within one activation.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TelraVan
{
	/// <summary>
	/// Expects a SpriteRenderer for MainSR and a 2D trigger collider on the same object.
	/// TheBrain.control and ControlTypeDetectScript.controlDetectStatic must already exist when it
	/// is enabled, because OnEnable, Update and CollectItem read them directly.
	/// </summary>
	public class CollectableScript : MonoBehaviour {

		//Public Vars
		public TheBrain.CollectableType CollectableType=TheBrain.CollectableType.RapidFire;
		/// <summary>
		/// Optional parking spot. When set, PoolOrDestroy and PoolOrDestroySilent move the hidden
		/// object here after deactivating it; when null, the object stays wherever it was hidden.
		/// </summary>
		public Transform PoolTransform;
		/// <summary>
		/// Transform that is moved, rotated, bounds-checked and used as the burst position. Awake
		/// fills it with the parent when PoolFromparent is true and with this object's own
		/// transform otherwise, so a prefab that keeps the default needs a parent.
		/// </summary>
		public Transform MovementTransform;
		/// <summary>
		/// Spun by Update when RotateInnerTransform is set. When MovementTransform is the parent,
		/// spinning this child changes only the look, not the heading used by Translate.
		/// </summary>
		public Transform InnerTransform;
		/// <summary>
		/// Lower bound for the Random.Range speed roll in InitialiseCollectable. The roll is redone
		/// on every enable and later scaled by CurrentGameSpeed every frame.
		/// </summary>
		public float MinSpeed=0.4f;
		/// <summary>
		/// Upper bound for the same roll; with 0.4 and 1.0, each activation gets a speed anywhere
		/// in that span.
		/// </summary>
		public float MaxSeed=1.0f;
		[HideInInspector]
		public float Speed=1.0f;
		public float RotationMoveSpeed=360.0f;
		/// <summary>
		/// Chooses which object gets hidden and parked: the parent when true, this object when
		/// false. It also picks the default MovementTransform in Awake.
		/// </summary>
		public bool PoolFromparent=true;
		/// <summary>
		/// When set, SetFacingDirection may move the pickup to a random top or bottom spawn point,
		/// but never when the heading is FaceRandom.
		/// </summary>
		public bool ForceTopOrBottomChance=false;
		/// <summary>
		/// When true, StartFacingDirection is recomputed from the position on every enable, so the
		/// inspector value below only matters with auto detection off.
		/// </summary>
		public bool AutoDetectStartFacingDir=true;
		public TheBrain.FacingDirection StartFacingDirection=TheBrain.FacingDirection.FaceRight;
		/// <summary>
		/// Selects the branch in MoveNow. The switch handles StraightLine and PlayerMagnet; any
		/// other value leaves the pickup where it is.
		/// </summary>
		public TheBrain.MoveType MovementType=TheBrain.MoveType.StraightLine;
		/// <summary>
		/// Passed to TheBrain.control.AddScore once per collection, before the effect for the
		/// pickup type.
		/// </summary>
		public int ScoreToGive=5;
		public bool RotateInnerTransform=false;
		/// <summary>
		/// Lower bound, in degrees per second, for the inner spin rate drawn in
		/// InitialiseCollectable.
		/// </summary>
		public float InnerTransRotateSpeedMin=-45.0f;
		/// <summary>
		/// Upper bound of that range; after the draw the sign is flipped half the time.
		/// </summary>
		public float InnerTransRotateSpeedMax=45.0f;
		/// <summary>
		/// Spin rate chosen per activation and applied each frame by Update.
		/// </summary>
		private float currentInnerRotationSpeed=0;
		[HideInInspector]
		public bool HasBeenCollected;	//True once the player has touched the collectable so that it doesn't add more collected ti he list than should be
		/// <summary>
		/// Holds 1 or 2 and is read only while PlayerToFollowSet is true.
		/// </summary>
		public int PlayerToFollow = 1;	//If playerMagnet movement type is set then the collectable will floow BOTH players and move toward the cloasest of the two
		/// <summary>
		/// False after each enable. MoveNow picks a target on its first PlayerMagnet frame and sets
		/// this; outside coop, that first frame applies no pull.
		/// </summary>
		public bool PlayerToFollowSet=false;
		/// <summary>
		/// Reset to Vector3.zero in OnEnable and compared with the current position at the end of
		/// each PlayerMagnet step.
		/// </summary>
		public Vector3 PlayerFollowLastPos = Vector3.zero;	//Used to detect when the collectable has stopped moving while following a player
		/// <summary>
		/// Stays false until the sprite is first rendered, so a pickup spawned outside the camera
		/// is not culled by the invisibility timer before it flies into view.
		/// </summary>
		public bool HasBeenOnScreen;
		/// <summary>
		/// Visibility source for both culling checks in Update; Awake takes the SpriteRenderer on
		/// this object if none is assigned.
		/// </summary>
		public SpriteRenderer MainSR;
		/// <summary>
		/// Seconds counted while the sprite is out of view after it has been seen once; a total
		/// above 1 makes Update pool the pickup.
		/// </summary>
		private float invisibleTimer;


		/// <summary>
		/// Resolves references once per object lifetime, before the first OnEnable, so later
		/// pooling cycles reuse the same transforms and renderer.
		/// </summary>
		void Awake () {
			if(MovementTransform == null)
			{
				if(PoolFromparent)
				{
					MovementTransform = transform.parent;
				}
				else
				{
					MovementTransform = transform;
				}
			}

			if(MovementTransform != this)
			{
				// InitialiseCollectable and Update touch InnerTransform only when
				// RotateInnerTransform is true, and that is also the only case in which this
				// fallback fills it. A pickup without spin can keep it null.
				if(InnerTransform == null)
				{
					if(RotateInnerTransform)
					{
						InnerTransform = transform;
					}
				}
			}

			if(MainSR == null)
			{
				MainSR= gameObject.GetComponent<SpriteRenderer>();
			}
		}

		//OnEnable creates a new speed for the collectable and sets the facing direction
		void OnEnable () {

			// Clears follow memory and the seen flag so a reused pickup starts fresh and the
			// invisibility check waits again for the sprite to be rendered.
			PlayerFollowLastPos=Vector3.zero;
			HasBeenOnScreen=false;

			// Runs before the game mode check, so a pickup that is about to be discarded still
			// gets its speed, heading and possible top or bottom relocation.
			InitialiseCollectable();

			//If not in survival mode then coins and large fuel are not used
			if(TheBrain.control.CurrentGameMode != TheBrain.GameMode.Survival)
			{
				// Outside Survival, Coin and FuelLarge pickups are hidden straight away through
				// the silent path, with no score or effect. Those two CollectItem cases can
				// therefore only pay out in Survival.
				if(CollectableType == TheBrain.CollectableType.Coin || CollectableType == TheBrain.CollectableType.FuelLarge)
				{
					PoolOrDestroySilent();
				}
			}
		}

		/// <summary>
		/// Runs in this order each frame: spin the inner sprite, move, then run the two culling
		/// checks, so the culling sees the position reached this frame.
		/// </summary>
		void Update()
		{
			if(RotateInnerTransform)
			{
				// The rate is in degrees per second about z; a rate of -30 with a 0.02 s frame
				// turns the sprite 0.6 degrees that frame.
				InnerTransform.Rotate(0,0,currentInnerRotationSpeed*Time.deltaTime); 
			}

			MoveNow();

			if(!HasBeenOnScreen)	//Wait until the enemy has actually played withion the camera view before stacting to look for offscreen to pool or del
			{
				// Rendered by any camera counts as visible, so the countdown below starts only
				// after the pickup has appeared at least once.
				if(MainSR.isVisible)
				{
					HasBeenOnScreen=true;	
				}
			}
			else
			{
				if(!MainSR.isVisible)	//if taking too long to appear in view on other side then destroy
				{
					// Adds frame time while the sprite is out of view; once the total passes 1
					// second, the pickup is hidden without reward.
					invisibleTimer+=Time.deltaTime;

					if(invisibleTimer>1)
					{
						PoolOrDestroySilent();
					}
				}
			}

			// This box test does not depend on HasBeenOnScreen. Beyond 14 on x or 10 on y, an
			// unrendered pickup is pooled at once, so one at x = 15 is removed on the first frame
			// it is not drawn. A pickup that is still visible outside the box is left alone.
			if(MovementTransform.position.x>14 || MovementTransform.position.x<-14 || MovementTransform.position.y > 10 || MovementTransform.position.y < -10 )
			{
				if(!MainSR.isVisible)
				{
					PoolOrDestroySilent();
				}
			}
		}
			
		//Creates a new speed for the collectable and sets the facing direction
		public void InitialiseCollectable () {
			// Called from OnEnable on each activation. Clearing PlayerToFollowSet makes MoveNow
			// choose a magnet target again.
			PlayerToFollowSet=false;

			// Float Random.Range, so with MinSpeed 0.4 and MaxSeed 1.0 a speed such as 0.73 is
			// possible.
			Speed = Random.Range(MinSpeed,MaxSeed);

			HasBeenCollected=false;				//This is set to true when the collectable is collected other wise the user could touch the collectable twice and atd it twice

			// SetFacingDirection reads the current MovementTransform position, so the heading
			// depends on where the object already is when it is enabled.
			SetFacingDirection();

			if(RotateInnerTransform)
			{
				// Draws a rate from the inspector range, then flips its sign when a 0–99 roll is
				// below 50. With a range of 10 to 45, this gives both clockwise and anticlockwise
				// spins.
				currentInnerRotationSpeed=Random.Range(InnerTransRotateSpeedMin,InnerTransRotateSpeedMax);
				if(Random.Range(0,100)<50)
				{currentInnerRotationSpeed*=-1;}
			}
		}

		//Set it to the direction it wants to initially face 
		public void SetFacingDirection()
		{
			// Edge zones map to inward headings. A spawn at (-10, 3) is left of -9 and gets
			// FaceRight; one at (2, -6) gets FaceUp. The x tests run first, so the corner (-10,
			// -6) counts as the left edge, and anywhere inside the box gets FaceRandom.
			if(AutoDetectStartFacingDir)
			{
				if(MovementTransform.position.x<-9)
				{StartFacingDirection = TheBrain.FacingDirection.FaceRight;}
				else if(MovementTransform.position.x>9)
				{StartFacingDirection = TheBrain.FacingDirection.FaceLeft;}
				else if(MovementTransform.position.y<-5)
				{StartFacingDirection = TheBrain.FacingDirection.FaceUp;}
				else if(MovementTransform.position.y>5)
				{StartFacingDirection = TheBrain.FacingDirection.FaceDown;}
				else
				{StartFacingDirection = TheBrain.FacingDirection.FaceRandom;}
			}


			// Movement always uses Translate along local up, so this z angle alone sets the travel
			// direction: 270 turns local up to world +x, 90 to -x, 0 keeps +y and 180 gives -y.
			switch(StartFacingDirection)
			{
			case TheBrain.FacingDirection.FaceRight:
				//Rotate to face right
				MovementTransform.eulerAngles = new Vector3(0,0,270);break;
			case TheBrain.FacingDirection.FaceLeft:
				//Rotate to face left
				MovementTransform.eulerAngles = new Vector3(0,0,90);break;
			case TheBrain.FacingDirection.FaceUp:
				//Rotate to face top
				MovementTransform.eulerAngles = new Vector3(0,0,0);break;
			case TheBrain.FacingDirection.FaceDown:
				//Rotate to face bottom
				MovementTransform.eulerAngles = new Vector3(0,0,180);break;
			case TheBrain.FacingDirection.FaceRandom:
				//Rotate to face a random direction
				MovementTransform.eulerAngles = new Vector3(0,0,Random.Range(0f,360f));break;
			}


			if(StartFacingDirection != TheBrain.FacingDirection.FaceRandom)	//If it is set to face random then it can't be forced to either the top or bottom
			{
				if(ForceTopOrBottomChance)
				{
					// The roll is 0–99. Below 25 (25 values) sends the pickup to the top. Above 75
					// (76–99, 24 values) sends it to the bottom, but only in Survival. Every other
					// roll keeps the edge heading chosen above.
					int TopOrBottomRoll = Random.Range(0,100);

					if(TopOrBottomRoll<25)
					{
						// Chooses a random child of TopHolder as the new start point. The integer
						// Random.Range excludes childCount, so each child index from 0 to
						// childCount - 1 can be picked.
						MovementTransform.position=TheBrain.control.TopHolder.GetChild(Random.Range(0,TheBrain.control.TopHolder.childCount)).position;
						StartFacingDirection=TheBrain.FacingDirection.FaceDown;
						// 120 to 240 degrees is a fan of 60 degrees either side of straight down
						// (180), so the pickup enters from the top at a slant.
						MovementTransform.eulerAngles = new Vector3(0,0,Random.Range(120f,240f));
					}
					else if(TopOrBottomRoll>75 && TheBrain.control.CurrentGameMode == TheBrain.GameMode.Survival)
					{
						// Same random child choice, taken from BottomHolder.
						MovementTransform.position=TheBrain.control.BottomHolder.GetChild(Random.Range(0,TheBrain.control.BottomHolder.childCount)).position;
						StartFacingDirection=TheBrain.FacingDirection.FaceUp;
						// -60 to 60 degrees is a fan of 60 degrees either side of straight up (0).
						MovementTransform.eulerAngles = new Vector3(0,0,Random.Range(-60f,60f));
					}
				}
			}



		}

		//Move the Collectable in a certain pattern

		public void MoveNow()
		{
			// Called once per frame from Update; every step is scaled by Time.deltaTime and
			// TheBrain.control.CurrentGameSpeed.
			switch(MovementType)
			{
			case TheBrain.MoveType.StraightLine:
				// With Speed 0.5, game speed 2 and a 0.02 s frame, this moves 0.02 units along the
				// heading.
				MovementTransform.Translate(Vector3.up*Time.deltaTime*Speed*TheBrain.control.CurrentGameSpeed); 
				break;
			case TheBrain.MoveType.PlayerMagnet:

				// In coop, the closest ship is chosen again every frame from squared distances, so
				// the target can switch as ships move. Outside coop, the target becomes player one
				// further down.
				if(ControlTypeDetectScript.controlDetectStatic.isCoop)
				{
					// Uses each selector's currently selected ship, whether or not it is active;
					// squared magnitudes are enough to compare and avoid a square root.
					float P1Dist = (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].transform.position - MovementTransform.position).sqrMagnitude;
					float P2Dist = (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].transform.position - MovementTransform.position).sqrMagnitude;

					if(P1Dist<P2Dist)
					{
						PlayerToFollow=1;
						PlayerToFollowSet=true;
					}
					else
					{
						PlayerToFollow=2;
						PlayerToFollowSet=true;
					}

				}

				if(PlayerToFollowSet)
				{
					if(PlayerToFollow == 1)		//Follow Player 1
					{
						// An inactive ship is not chased. In coop the target switches to player
						// two, and this frame only the nudge further down can move the pickup.
						if(TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].gameObject.activeSelf)
						{
							float P1Dist = (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].transform.position - MovementTransform.position).sqrMagnitude;

							// CollectableDistance is compared with a squared distance, so the pull
							// radius in units is its square root. The value 30 set by the Magnet
							// pickup gives about 5.48 units.
							if(P1Dist < TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CollectableDistance)
							{
								// The step grows as the ship gets closer because it divides by the
								// squared distance. Speed 0.5, MagnetLevel 2, CollectableDistance
								// 30, squared distance 9 (3 units), game speed 1 and a 0.02 s
								// frame give 0.02 × 1 × 30/9 ≈ 0.067 units. Vector2.MoveTowards
								// never steps past the ship, and assigning its result sets z to 0.
								MovementTransform.position=Vector2.MoveTowards(MovementTransform.position,TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].transform.position,Time.deltaTime*(Speed*TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MagnetLevel)*((TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CollectableDistance/P1Dist))*TheBrain.control.CurrentGameSpeed);
							}
							else
							{
								// Outside the pull radius the pickup keeps its normal straight
								// flight.
								if(Speed != 0)
								{MovementTransform.Translate(Vector3.up*Time.deltaTime*Speed*TheBrain.control.CurrentGameSpeed); }
							}
						}
						else
						{
							if(ControlTypeDetectScript.controlDetectStatic.isCoop)
							{
								PlayerToFollow=2;
							}
						}
					}
					else if(TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].gameObject.activeSelf)			//Follow Player 2
					{
						float P2Dist = (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].transform.position - MovementTransform.position).sqrMagnitude;

						if(P2Dist<TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].CollectableDistance )
						{
							// Same distance-weighted step as for player one, using player two's
							// MagnetLevel and CollectableDistance.
							MovementTransform.position=Vector2.MoveTowards(MovementTransform.position,TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].transform.position,Time.deltaTime*(Speed*TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MagnetLevel)*((TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].CollectableDistance/P2Dist))*TheBrain.control.CurrentGameSpeed);
						}
						else
						{
							if(Speed != 0)
							{MovementTransform.Translate(Vector3.up*Time.deltaTime*Speed*TheBrain.control.CurrentGameSpeed); }
						}
					}
					else
					{
						// Player two's ship is inactive: in coop the target goes back to player
						// one, otherwise nothing changes this frame.
						if(ControlTypeDetectScript.controlDetectStatic.isCoop)
						{
							PlayerToFollow=1;
						}
					}
				}
				else
				{
					// First PlayerMagnet frame after an enable outside coop: the target becomes
					// player one, and no pull is applied until the next frame.
					if(!ControlTypeDetectScript.controlDetectStatic.isCoop)
					{
						PlayerToFollow=1;
						PlayerToFollowSet=true;
					}
					else
					{
						float P1Dist = (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].transform.position - MovementTransform.position).sqrMagnitude;
						float P2Dist = (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].transform.position - MovementTransform.position).sqrMagnitude;

						if(P1Dist<P2Dist)
						{
							PlayerToFollow=1;
							PlayerToFollowSet=true;
						}
						else
						{
							PlayerToFollow=2;
							PlayerToFollowSet=true;
						}
					}
				}


				//When escaping the magnet the collectable will sometimes freeze as the player is in the same direction as it, this will fix it
				if(MovementTransform.position==PlayerFollowLastPos)
				{
					MovementTransform.Translate(Vector3.up*Time.deltaTime*Speed*TheBrain.control.CurrentGameSpeed); 
				}

				// Recorded after the nudge, so the next frame compares against where this frame
				// ended.
				PlayerFollowLastPos=MovementTransform.position;
				break;
			}
		}

		/// <summary>
		/// Called from OnTriggerEnter2D, which passes false for a player one touch and true for
		/// player two. The flag chooses whose ammo, fuel, ship, voice set and burst pool receive
		/// the effect. The same flag goes to AddScore, while the fuel HUD calls read the coop state
		/// from ControlTypeDetectScript instead.
		/// </summary>
		public void CollectItem(bool isCoop)
		{
			// Stops a second trigger in the same activation from paying out again, for example
			// when two colliders on one ship enter in the same step.
			if(!HasBeenCollected)
			{
				// Score is given for every type, including cases where the effect is capped, such
				// as a full bomb count.
				TheBrain.control.AddScore(isCoop,ScoreToGive);

				if(!isCoop)
				{
					switch(CollectableType)
					{
					case TheBrain.CollectableType.Ammo:
						// Integer Random.Range excludes the upper bound, so this adds 1, 2 or 3.
						int CurrentAmmo2 = Random.Range(1,4);

						// Clamps to the current ship's MaxAmmo: with 9 of 10 and a roll of 3, the
						// sum 12 is over the cap so ammo becomes 10; with 5 it becomes 8.
						if(TheBrain.control.CurrentP1Ammo+CurrentAmmo2 > TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxAmmo)
						{TheBrain.control.CurrentP1Ammo=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxAmmo;}
						else
						{TheBrain.control.CurrentP1Ammo=TheBrain.control.CurrentP1Ammo+CurrentAmmo2;}

						// Runs after either branch so the HUD shows the clamped or summed value.
						TheBrain.control.UpdateAmmoHUD();

						break;

					// With 30 of MaxAmmo 60, the sum 80 is over the cap so ammo becomes 60; with 5
					// it becomes 55. Unlike small Ammo, this case also plays a collect sound.
					case TheBrain.CollectableType.AmmoLarge:
						// The cap test and the uncapped branch both use 50.
						if(TheBrain.control.CurrentP1Ammo+50 > TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxAmmo)
						{TheBrain.control.CurrentP1Ammo=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxAmmo;}
						else
						{TheBrain.control.CurrentP1Ammo=TheBrain.control.CurrentP1Ammo+50;}

						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerCollectAmmoAC,transform,1,TheBrain.control.MidVol);

						TheBrain.control.UpdateAmmoHUD();

						break;

					case TheBrain.CollectableType.Fuel:
						// Same rule as Ammo: 1 to 3 fuel is added and capped at the current ship's
						// MaxFuel.
						int CurrentFuel2 = Random.Range(1,4);

						if(TheBrain.control.CurrentP1Fuel+CurrentFuel2 > TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxFuel)
						{TheBrain.control.CurrentP1Fuel=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxFuel;}
						else
						{TheBrain.control.CurrentP1Fuel=TheBrain.control.CurrentP1Fuel+CurrentFuel2;}

						// Takes the coop state from ControlTypeDetectScript rather than the
						// CollectItem argument.
						TheBrain.control.UpdateFuelHUD(ControlTypeDetectScript.controlDetectStatic.isCoop);

						break;

					// Only reachable in Survival, since OnEnable hides FuelLarge pickups in every
					// other mode.
					case TheBrain.CollectableType.FuelLarge:
						// The cap test and the uncapped branch both use 50.
						if(TheBrain.control.CurrentP1Fuel+50 > TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxFuel)
						{TheBrain.control.CurrentP1Fuel=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxFuel;}
						else
						{TheBrain.control.CurrentP1Fuel=TheBrain.control.CurrentP1Fuel+50;}

						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerCollectFuelAC,transform,1,TheBrain.control.MidVol);

						TheBrain.control.UpdateFuelHUD(ControlTypeDetectScript.controlDetectStatic.isCoop);

						break;

					case TheBrain.CollectableType.Coin:
						// One credit per coin, added to the same _dataToSave total for both
						// players.
						TheBrain.control._dataToSave.Credits++;
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CollectGoldAC,transform,1,TheBrain.control.VLowVol);

						// Activates the first inactive burst effect in CollExplodePool at the
						// pickup's position; if every child is already active, no burst is shown.
						// Most cases below repeat this search.
						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								// Positioned before SetActive so the effect appears at the pickup
								// from its first enabled frame.
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					case TheBrain.CollectableType.Shield:
						// Shield plays the crate sound and calls GainShield on the selector;
						// unlike the weapon cases, it has no voice line or subtitle.
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						TheBrain.control.P1ShipSelector.GainShield();

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					// Weapon pickups share a pattern: crate sound, optional voice line and
					// subtitle, a WeaponsUsedList flag, shot interval and timers on the current
					// ship, then a burst.
					case TheBrain.CollectableType.RapidFire:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						// Voice lines play only when the saved P1Voice setting is above 0, and
						// subtitles only when SubsOn is also true; false as the first AddSubToList
						// argument marks player one.
						if(TheBrain.control._dataToSave.P1Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.RapidFireVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.RapidFireSubtitle);
							}
						}

						// Index map used by the weapon cases: 0 RapidFire, 1 TwoWayShot, 2
						// ReboundShot, 3 ThroughShot, 4 MultiWayShot, 5 BombShot, 6 MineTrail, 7
						// Laser, 8 Homers.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[0]=true;		//Add the present item to the bool list

						TheBrain.control.P1RapidFireGO.SetActive(true);
						// Halves the ship's base interval, so 0.3 s becomes 0.15 s. RapidFire does
						// not change ShootType.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentNextShotTimerMax=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].NextShotTimerMax*0.5f;

						// The timer is set to 0 and then to one frame's deltaTime, so whatever
						// value it held before this pickup is discarded.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentRapidFireTimer=0;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentRapidFireTimer+=Time.deltaTime;	//Extend current rapid fire time

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].isRapidFiring=true;

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					case TheBrain.CollectableType.Magnet:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P1Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.MagnetVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.MagnetSubtitle);
							}
						}

						// Magnet changes neither ShootType nor WeaponsUsedList; it restarts
						// CurrentMagnetTimer the same way RapidFire restarts its timer.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CurrentMagnetTimer=0;

						// This is the value MoveNow compares with squared distance, giving
						// PlayerMagnet pickups a pull radius of about 5.48 units around this ship.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CollectableDistance=30;	//Set the magnet distance

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CurrentMagnetTimer+=Time.deltaTime;	//Extend current magnet time

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MagnetGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					case TheBrain.CollectableType.MineTrail:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P1Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.MinesVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);


							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.MinesSubtitle);
							}
						}

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[6]=true;		//Add the present item to the bool list

						// Mine trail uses a fixed 0.2 s interval, while the other guns reset to
						// the ship's NextShotTimerMax. Either way, a halved rapid fire value
						// stored here is overwritten.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentNextShotTimerMax=0.2f;

						// Each gun case overwrites ShootType, so the latest gun pickup replaces
						// the previous one.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].ShootType = TheBrain.ShootType.mineTrail;

						// All gun cases share currentPowerUpGunTimer, which restarts from zero
						// plus one frame on each new gun.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer+=Time.deltaTime;

						// Shows player one's power-up bar for gun pickups.
						TheBrain.control.P1PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					case TheBrain.CollectableType.ReboundShot:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P1Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.BounceshotVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.BounceshotSubtitle);
							}
						}

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[2]=true;		//Add the present item to the bool list

						// Resets the interval to the ship's base value, replacing a rapid fire
						// halving that was active before this pickup.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentNextShotTimerMax=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].NextShotTimerMax;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].ShootType = TheBrain.ShootType.reboundShot;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P1PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.MultiWayShot:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P1Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.MultishotVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.MultishotSubtitle);
							}
						}

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[4]=true;		//Add the present item to the bool list

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentNextShotTimerMax=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].NextShotTimerMax;

						// Same steps as ReboundShot, with the multi-shot type and flag index 4.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].ShootType = TheBrain.ShootType.multiShot;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P1PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.Homers:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P1Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.HomersVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.HomersSubtitle);
							}
						}

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[8]=true;		//Add the present item to the bool list

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentNextShotTimerMax=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].NextShotTimerMax;

						// Homers follows the gun pattern with flag index 8.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].ShootType = TheBrain.ShootType.homers;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P1PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					case TheBrain.CollectableType.BigBomb:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						// Adds a bomb only below MaxBigBombs: with 2 of 3 the count becomes 3 and
						// the voice plays; at 3 of 3 only the crate sound and burst happen, though
						// score was still given.
						if(TheBrain.control.P1ShipSelector.BigBombNumber<TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxBigBombs)
						{TheBrain.control.P1ShipSelector.BigBombNumber++; 
							// Marks the game manager to re-check bombs.
							TheBrain.control.CurrentGameManager.CheckBigBombs = true;
							// Sets the bomb button image's alpha to 0.8 while keeping its colour.
							TheBrain.control.BBButtonImageP1.color=new Color(TheBrain.control.BBButtonImageP1.color.r,TheBrain.control.BBButtonImageP1.color.g,TheBrain.control.BBButtonImageP1.color.b,0.8f);

							if(TheBrain.control._dataToSave.P1Voice>0)
							{
								TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.BigBombVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

								if(TheBrain.control.SubsOn)
								{
									ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.BigBombSubtitle);
								}
							}
						}

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					case TheBrain.CollectableType.Laser:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P1Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.LaserVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.LaserSubtitle);
							}
						}

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[7]=true;		//Add the present item to the bool list

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentNextShotTimerMax=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].NextShotTimerMax;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].ShootType = TheBrain.ShootType.laser;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer+=Time.deltaTime;

						// Laser is the one gun case that also activates an object on the ship,
						// LaserGO.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].LaserGO.SetActive(true);
						TheBrain.control.P1PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					case TheBrain.CollectableType.AroundProtect:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						// Activates every orb in AroundBallsList before the group object, so each
						// orb is active when the group is shown, whatever state it was left in.
						for(int i=0;i<TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].AroundBallsList.Count;i++)
						{TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].AroundBallsList[i].SetActive(true);}

						if(TheBrain.control._dataToSave.P1Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.ProtectorsVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.ProtectorsSubtitle);
							}
						}

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].AroundBallsGO.SetActive(true);
						// Sets player one's protector icon alpha to 0.8 while keeping its colour.
						TheBrain.control.P1ProtectorImage.color=new Color(TheBrain.control.P1ProtectorImage.color.r,TheBrain.control.P1ProtectorImage.color.g,TheBrain.control.P1ProtectorImage.color.b,0.8f);

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					case TheBrain.CollectableType.TwoWayShot:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P1Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.MirrorshotVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.MirrorshotSubtitle);
							}
						}

						// TwoWayShot follows the gun pattern with flag index 1.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[1]=true;		//Add the present item to the bool list

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentNextShotTimerMax=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].NextShotTimerMax;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].ShootType = TheBrain.ShootType.twoWayShot;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P1PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					case TheBrain.CollectableType.BombShot:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P1Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.BoomshotVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.BoomshotSubtitle);
							}
						}

						// BombShot follows the gun pattern with flag index 5.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[5]=true;		//Add the present item to the bool list

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentNextShotTimerMax=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].NextShotTimerMax;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].ShootType = TheBrain.ShootType.BombShot;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P1PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					case TheBrain.CollectableType.ThroughShot:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P1Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.BigshotVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(false,"- "+ TheBrain.control.CurrentSubtitleStringHolder.BigshotSubtitle);
							}
						}

						// ThroughShot follows the gun pattern with flag index 3.
						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[3]=true;		//Add the present item to the bool list

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentNextShotTimerMax=TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].NextShotTimerMax;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].ShootType = TheBrain.ShootType.ThroughShot;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P1PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;
					}
				}
				else		//P2 Items
				{
					// Mirrors the player one cases using P2 ammo, fuel, ship, voice set and
					// CollP2ExplodePool; AddSubToList gets true to mark player two.
					switch(CollectableType)
					{
					case TheBrain.CollectableType.Ammo:					//GIve player current Ammo
						int CurrentAmmo2 = Random.Range(1,4);

						if(TheBrain.control.CurrentP2Ammo+CurrentAmmo2 > TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxAmmo)
						{TheBrain.control.CurrentP2Ammo=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxAmmo;}
						else
						{TheBrain.control.CurrentP2Ammo=TheBrain.control.CurrentP2Ammo+CurrentAmmo2;}

						// The same UpdateAmmoHUD call as player one; it takes no player argument.
						TheBrain.control.UpdateAmmoHUD();

						break;

					case TheBrain.CollectableType.AmmoLarge:					//GIve player current Ammo
						if(TheBrain.control.CurrentP2Ammo+50 > TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxAmmo)
						{TheBrain.control.CurrentP2Ammo=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxAmmo;}
						else
						{TheBrain.control.CurrentP2Ammo=TheBrain.control.CurrentP2Ammo+50;}

						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerCollectAmmoAC,transform,1,TheBrain.control.MidVol);

						TheBrain.control.UpdateAmmoHUD();

						break;

					case TheBrain.CollectableType.Fuel:
						int CurrentFuel2 = Random.Range(1,4);

						if(TheBrain.control.CurrentP2Fuel+CurrentFuel2 > TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxFuel)
						{TheBrain.control.CurrentP2Fuel=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxFuel;}
						else
						{TheBrain.control.CurrentP2Fuel=TheBrain.control.CurrentP2Fuel+CurrentFuel2;}

						TheBrain.control.UpdateFuelHUD(ControlTypeDetectScript.controlDetectStatic.isCoop);

						break;

					case TheBrain.CollectableType.FuelLarge:
						if(TheBrain.control.CurrentP2Fuel+50 > TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxFuel)
						{TheBrain.control.CurrentP2Fuel=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxFuel;}
						else
						{TheBrain.control.CurrentP2Fuel=TheBrain.control.CurrentP2Fuel+50;}

						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerCollectFuelAC,transform,1,TheBrain.control.MidVol);

						TheBrain.control.UpdateFuelHUD(ControlTypeDetectScript.controlDetectStatic.isCoop);

						break;

					case TheBrain.CollectableType.Coin:
						// Adds to the same credit total that player one coins use.
						TheBrain.control._dataToSave.Credits++;

						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CollectGoldAC,transform,1,TheBrain.control.VLowVol);

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.Shield:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						// Shield goes through player two's selector.
						TheBrain.control.P2ShipSelector.GainShield();

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.RapidFire:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P2Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.RapidFireVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.RapidFireSubtitle);
							}
						}

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[0]=true;		//Add the present item to the bool list

						TheBrain.control.P2RapidFireGO.SetActive(true);
						// Halves player two's base interval, the same as for player one.
						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentNextShotTimerMax=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].NextShotTimerMax*0.5f;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentRapidFireTimer=0;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentRapidFireTimer+=Time.deltaTime;	//Extend current rapid fire time

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].isRapidFiring=true;

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.Magnet:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P2Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.MagnetVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.MagnetSubtitle);
							}
						}

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].CurrentMagnetTimer=0;

						// Sets player two's pull radius, read by MoveNow when player two is the
						// target.
						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].CollectableDistance=30;	//Set the magnet distance

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].CurrentMagnetTimer+=Time.deltaTime;	//Extend current magnet time

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MagnetGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.MineTrail:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P2Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.MinesVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.MinesSubtitle);
							}
						}

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[6]=true;		//Add the present item to the bool list

						// Same fixed 0.2 s mine trail interval as for player one.
						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentNextShotTimerMax=0.2f;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].ShootType = TheBrain.ShootType.mineTrail;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P2PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.ReboundShot:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P2Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.BounceshotVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.BounceshotSubtitle);
							}
						}					

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[2]=true;		//Add the present item to the bool list

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentNextShotTimerMax=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].NextShotTimerMax;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].ShootType = TheBrain.ShootType.reboundShot;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P2PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.MultiWayShot:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P2Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.MultishotVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.MultishotSubtitle);
							}
						}

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[4]=true;		//Add the present item to the bool list

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentNextShotTimerMax=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].NextShotTimerMax;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].ShootType = TheBrain.ShootType.multiShot;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P2PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.Homers:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P2Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.HomersVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.HomersSubtitle);
							}
						}

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[8]=true;		//Add the present item to the bool list

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentNextShotTimerMax=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].NextShotTimerMax;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].ShootType = TheBrain.ShootType.homers;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P2PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.BigBomb:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						// Same cap rule as player one, but the voice and button update run before
						// the count increments, and this case spawns no burst effect.
						if(TheBrain.control.P2ShipSelector.BigBombNumber<TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxBigBombs)
						{

							if(TheBrain.control._dataToSave.P2Voice>0)
							{
								TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.BigBombVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

								if(TheBrain.control.SubsOn)
								{
									ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.BigBombSubtitle);
								}
							}

							TheBrain.control.BBButtonImageP2.color=new Color(TheBrain.control.BBButtonImageP2.color.r,TheBrain.control.BBButtonImageP2.color.g,TheBrain.control.BBButtonImageP2.color.b,0.8f);
							TheBrain.control.P2ShipSelector.BigBombNumber++;
							TheBrain.control.CurrentGameManager.CheckBigBombs=true;
						}
						break;

					case TheBrain.CollectableType.Laser:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P2Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.LaserVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.LaserSubtitle);
							}
						}

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[7]=true;		//Add the present item to the bool list

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentNextShotTimerMax=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].NextShotTimerMax;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].ShootType = TheBrain.ShootType.laser;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer+=Time.deltaTime;

						// Activates player two's LaserGO before showing the power-up bar.
						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].LaserGO.SetActive(true);
						TheBrain.control.P2PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.AroundProtect:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						// Activates each of player two's orbs before showing the group object.
						for(int i=0;i<TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].AroundBallsList.Count;i++)
						{TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].AroundBallsList[i].SetActive(true);}

						if(TheBrain.control._dataToSave.P2Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.ProtectorsVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.ProtectorsSubtitle);
							}
						}

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].AroundBallsGO.SetActive(true);
						TheBrain.control.P2ProtectorImage.color=new Color(TheBrain.control.P2ProtectorImage.color.r,TheBrain.control.P2ProtectorImage.color.g,TheBrain.control.P2ProtectorImage.color.b,0.8f);

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.TwoWayShot:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P2Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.MirrorshotVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.MirrorshotSubtitle);
							}
						}

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[1]=true;		//Add the present item to the bool list

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentNextShotTimerMax=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].NextShotTimerMax;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].ShootType = TheBrain.ShootType.twoWayShot;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P2PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}

						break;

					case TheBrain.CollectableType.BombShot:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P2Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.BoomshotVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.BoomshotSubtitle);
							}
						}

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[5]=true;		//Add the present item to the bool list

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentNextShotTimerMax=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].NextShotTimerMax;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].ShootType = TheBrain.ShootType.BombShot;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P2PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;

					case TheBrain.CollectableType.ThroughShot:
						TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.CrateBreakAC,transform,1,TheBrain.control.LowVol);

						if(TheBrain.control._dataToSave.P2Voice>0)
						{
							TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.BigshotVoice,transform,1,TheBrain.control._dataToSave.VoiceVolume);

							if(TheBrain.control.SubsOn)
							{
								ControlTypeDetectScript.controlDetectStatic.AddSubToList(true,"- "+ TheBrain.control.CurrentSubtitleStringHolder.BigshotSubtitle);
							}
						}

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[3]=true;		//Add the present item to the bool list

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentNextShotTimerMax=TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].NextShotTimerMax;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].ShootType = TheBrain.ShootType.ThroughShot;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer=0;

						TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].currentPowerUpGunTimer+=Time.deltaTime;

						TheBrain.control.P2PUBarGO.SetActive(true);

						for(int i=0; i< TheBrain.control.CollP2ExplodePool.childCount; i++)
						{
							if(!TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.activeSelf)
							{
								TheBrain.control.CollP2ExplodePool.GetChild(i).position=MovementTransform.position;
								TheBrain.control.CollP2ExplodePool.GetChild(i).gameObject.SetActive(true);
								break;
							}
						}
						break;
					}
				}

				// PoolOrDestroy hides the object first. SetActive(false) does not end this method,
				// so the flag is still set afterwards and stays true while pooled, until
				// InitialiseCollectable clears it on the next enable.
				PoolOrDestroy();
				HasBeenCollected=true;
			}
		}

		/// <summary>
		/// Deactivates rather than destroys: hides the parent or this object according to
		/// PoolFromparent, then parks it at PoolTransform when one is set. The next SetActive(true)
		/// runs OnEnable again.
		/// </summary>
		public void PoolOrDestroy()
		{
			if(PoolFromparent)
			{
				// Deactivating the parent also stops this child's Update and trigger callbacks,
				// since a child is active in the hierarchy only when its parent is.
				transform.parent.gameObject.SetActive(false);
				if(PoolTransform!= null)
				{
					transform.parent.position=PoolTransform.position;
				}
			}
			else
			{
				// With PoolFromparent false, only this object is hidden and parked.
				transform.gameObject.SetActive(false);
				if(PoolTransform!= null)
				{
					transform.position=PoolTransform.position;
				}
			}
		}	

		/// <summary>
		/// Used for culling, the EnemyDestroyer trigger and mode filtering. Its steps match
		/// PoolOrDestroy, and neither plays a sound or effect.
		/// </summary>
		public void PoolOrDestroySilent()
		{
			if(PoolFromparent)
			{
				transform.parent.gameObject.SetActive(false);
				if(PoolTransform!= null)
				{
					transform.parent.position=PoolTransform.position;
				}
			}
			else
			{
				transform.gameObject.SetActive(false);
				if(PoolTransform!= null)
				{
					transform.position=PoolTransform.position;
				}
			}
		}

		/// <summary>
		/// Unity calls this when a 2D trigger contact begins. Routing is by tag: Player1 collects
		/// for player one, Player2 for player two, and EnemyDestroyer removes the pickup without
		/// reward. Any other tag is ignored.
		/// </summary>
		void OnTriggerEnter2D(Collider2D collision) {

			if (collision.tag == "Player1") {

				CollectItem(false);

			} else if (collision.tag == "Player2") {

				CollectItem(true);

			} else if (collision.tag == "EnemyDestroyer") {

				PoolOrDestroySilent();

			}
		}	
	}
}
