using UnityEngine;

namespace TelraVan
{
    /// <summary>
    /// A player's pooled shot. PlayerShip places it and activates it; from there it flies along
    /// its own up direction, homers turn toward HomersTargetTrans, and on contact it damages the
    /// enemy, boss gun or boss centre it touches for the player whose pool it came from. The pool
    /// it sits in also gives its weapon kind: through shots, big bombs and bomb enders fly on,
    /// rebound shots bounce away from what they hit, bomb shots and mines burst, and every other
    /// shot goes back to its pool. The laser is no pooled shot: it sits on its ship, which gives
    /// its player, and stays on through what it hits.
    /// </summary>
    public abstract class TFATProjectileScriptAbstract : MonoBehaviour
    {
        public float Speed = 12f;
        public int Damage = 1;
        [Tooltip("Seconds of flight before the shot goes back to its pool")]
        public float LifeTime = 2f;
        [Tooltip("Degrees per second a homer turns toward its target")]
        public float HomerTurnSpeed = 360f;
        [Tooltip("Scale the shot grows to when a bomb shot or mine bursts")]
        public float BurstScale = 6f;
        public float BurstTime = 0.2f;

        [HideInInspector]
        public Transform HomersTargetTrans;

        private int player = 1;
        private TheBrain.ShootType shotType = TheBrain.ShootType.none;
        private float lifeTimer;
        private bool isBursting;
        private float burstTimer;
        private Vector3 startScale;

        protected virtual void Awake()
        {
            startScale = transform.localScale;
        }

        protected virtual void OnEnable()
        {
            lifeTimer = 0;
            burstTimer = 0;
            isBursting = false;
            transform.localScale = startScale;
            SetPlayerAndShotTypeFromPool();
        }

        protected virtual void OnDisable()
        {
            // PlayerShip only sets a target when it has one, so the last target is dropped here.
            HomersTargetTrans = null;
        }

        protected virtual void Update()
        {
            if (isBursting)
            {
                burstTimer += Time.deltaTime;
                if (burstTimer >= BurstTime)
                {
                    ReturnToPool();
                }
                return;
            }

            // A target that has gone back to its pool is no longer followed; the homer flies on
            // along its last heading.
            if (HomersTargetTrans != null && HomersTargetTrans.gameObject.activeSelf)
            {
                // Same Atan2(-x, y) convention as the turret: the angle that turns up toward the
                // target.
                Vector3 diff = HomersTargetTrans.position - transform.position;
                float targetAngle = Mathf.Atan2(-diff.x, diff.y) * Mathf.Rad2Deg;
                float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, targetAngle, HomerTurnSpeed * Time.deltaTime);
                transform.rotation = Quaternion.Euler(0, 0, angle);
            }

            transform.Translate(Vector3.up * Time.deltaTime * Speed);

            lifeTimer += Time.deltaTime;
            if (lifeTimer >= LifeTime)
            {
                ReturnToPool();
            }
        }

        protected virtual void OnTriggerEnter2D(Collider2D collision)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }

            if (!DamageWhatWasHit(collision.gameObject))
            {
                return;
            }

            // A burst damages everything its grown size touches, but each thing only once.
            if (isBursting)
            {
                return;
            }

            switch (shotType)
            {
                case TheBrain.ShootType.ThroughShot:
                case TheBrain.ShootType.laser:
                    break;
                case TheBrain.ShootType.reboundShot:
                    Vector3 away = transform.position - collision.transform.position;
                    transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-away.x, away.y) * Mathf.Rad2Deg);
                    break;
                case TheBrain.ShootType.BombShot:
                case TheBrain.ShootType.mineTrail:
                    Burst();
                    break;
                default:
                    ReturnToPool();
                    break;
            }
        }

        /// <summary>
        /// Damages an enemy, boss gun or boss centre on the object hit. Returns false when the
        /// object is none of these (other shots, ships, pickups), which the shot ignores.
        /// </summary>
        private bool DamageWhatWasHit(GameObject hitGO)
        {
            EnemyScript enemy = hitGO.GetComponent<EnemyScript>();
            if (enemy != null)
            {
                enemy.TakeDamage(Damage, player);
                return true;
            }
            BossGunScript bossGun = hitGO.GetComponent<BossGunScript>();
            if (bossGun != null)
            {
                bossGun.TakeDamage(player);
                return true;
            }
            BossCentreScript bossCentre = hitGO.GetComponent<BossCentreScript>();
            if (bossCentre != null)
            {
                bossCentre.TakeDamage(player);
                return true;
            }
            return false;
        }

        private void Burst()
        {
            // The shot stops and grows; whatever newly touches it is damaged until BurstTime has
            // run out.
            isBursting = true;
            burstTimer = 0;
            transform.localScale = startScale * BurstScale;
        }

        private void ReturnToPool()
        {
            gameObject.SetActive(false);
        }

        private void SetPlayerAndShotTypeFromPool()
        {
            Transform pool = transform.parent;
            TheBrain brain = TheBrain.control;
            PlayerShip ship = GetComponentInParent<PlayerShip>();

            if ((ship != null && ship.IsCoop) || pool == brain.Player2ProjPool || pool == brain.P2HomersPool || pool == brain.P2ThroughShotPool || pool == brain.P2BombshotPool
                || pool == brain.P2MultiShotPool || pool == brain.P2MinePool || pool == brain.Player2ReboundProjPool || pool == brain.P2BigBombPool || pool == brain.P2BombEnderPool)
            {
                player = 2;
            }
            else
            {
                player = 1;
            }

            if (pool == brain.P1ThroughShotPool || pool == brain.P2ThroughShotPool
                || pool == brain.P1BigBombPool || pool == brain.P2BigBombPool || pool == brain.P1BombEnderPool || pool == brain.P2BombEnderPool)
            {
                shotType = TheBrain.ShootType.ThroughShot;
            }
            else if (pool == brain.Player1ReboundProjPool || pool == brain.Player2ReboundProjPool)
            {
                shotType = TheBrain.ShootType.reboundShot;
            }
            else if (pool == brain.P1BombshotPool || pool == brain.P2BombshotPool)
            {
                shotType = TheBrain.ShootType.BombShot;
            }
            else if (pool == brain.P1MinePool || pool == brain.P2MinePool)
            {
                shotType = TheBrain.ShootType.mineTrail;
            }
            else if (pool == brain.P1HomersPool || pool == brain.P2HomersPool)
            {
                shotType = TheBrain.ShootType.homers;
            }
            else if (pool == brain.P1MultiShotPool || pool == brain.P2MultiShotPool)
            {
                shotType = TheBrain.ShootType.multiShot;
            }
            else if (ship != null)
            {
                shotType = TheBrain.ShootType.laser;
            }
            else
            {
                shotType = TheBrain.ShootType.none;
            }
        }
    }
}
