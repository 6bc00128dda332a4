// The pools TheBrain holds and the two ship selectors, built once in scene 0 under the persistent
// PoolScript and WorldObjectsScript objects, so they outlive every scene load: enemies, asteroids, mother punishers, shots, drops,
// explosions, the boss, and ships 0-9 for each player. A pool is an object whose children are its
// pooled objects, all inactive until the scripts take them.
using System;
using System.Collections.Generic;
using System.Reflection;
using TelraVan;
using UnityEngine;
using static Host.Build;
using static TelraVan.TheBrain;

namespace Host
{
    /// <summary>
    /// Every pool and holder name passed to Field, Holder or Pool becomes both a child object's
    /// name and the name of the TheBrain field it is written to. Each of those names must therefore
    /// match a public TheBrain field that can hold a Transform.
    /// </summary>
    public static class Pools
    {
        // Pooled objects wait here, out of the camera's view.
        static readonly Vector3 Parked = new Vector3(0f, 100f, 0f);

        /// <summary>
        /// Runs the six builders in a fixed order. The pool holders go under poolsRoot, while the
        /// boss and both ship selectors go under worldRoot. Field, Holder and Pool are local
        /// functions that capture brain and poolsRoot, and they are passed to the builders as
        /// delegates. BuildShips runs last because it reads the ships its selectors make to set the
        /// stat maximums and the detect references.
        /// </summary>
        public static void Build(TheBrain brain, Transform poolsRoot, Transform worldRoot, ControlTypeDetectScript detect)
        {
            // A TheBrain Transform field by name, set to a new object placed under parent.
            Transform Field(string field, Transform parent, Vector3 position)
            {
                // GetField given only a name finds public fields only. For a name TheBrain lacks
                // it returns null, and SetValue then throws NullReferenceException after the new
                // object has already been made.
                FieldInfo f = typeof(TheBrain).GetField(field);
                Transform t = Obj(field, parent).transform;
                t.localPosition = position;
                // Reflection writes the new Transform into brain. SetValue throws
                // ArgumentException if the field's type cannot hold a Transform.
                f.SetValue(brain, t);
                return t;
            }

            // A holder sits at Parked under poolsRoot, and each pool inside it sits at its
            // holder's origin. So every pooled object starts 100 units up with no offset of its
            // own.
            Transform Holder(string field) => Field(field, poolsRoot, Parked);

            // make runs once for each index from 0 to count - 1, with the pool as its parent. A
            // count of 0 still makes the pool and assigns it to its field.
            Transform Pool(string field, Transform holder, int count, Action<Transform, int> make)
            {
                Transform pool = Field(field, holder, Vector3.zero);
                for (int i = 0; i < count; i++) make(pool, i);
                return pool;
            }

            // Enemies receive the Holder function itself because they fill three holders, while
            // shots and drops each get one holder made here.
            BuildEnemies(brain, Holder, Pool);
            BuildShots(Holder("ProjPoolsParentHolder"), Pool);
            BuildDrops(brain, Holder("DropPoolsParentHolder"), Pool);
            // This holder comes from Obj rather than Holder, so it is written to no TheBrain
            // field, and BuildExplosions parks it itself.
            BuildExplosions(Obj("ExplodePoolsParentHolder", poolsRoot).transform, Pool);
            // The boss gets Field rather than Holder because its objects take their own positions
            // under worldRoot instead of Parked.
            BuildBoss(brain, Field, worldRoot);
            BuildShips(brain, worldRoot, detect);
        }

        // ---- enemies ----

        static SpriteRenderer Art(GameObject go, float size)
        {
            // Adds a SpriteRenderer whose sprite takes the object's name, with a square size of
            // side size. Callers keep the returned renderer for script fields or resize it, as the
            // laser does.
            SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
            sr.sprite = new Sprite { name = go.name };
            sr.size = new Vector2(size, size);
            return sr;
        }

        /// <summary>
        /// Adds a collider of type T with the given width and height. trigger is true for enemies,
        /// shots, drops and boss parts, and false for both ship colliders.
        /// </summary>
        static T Hitbox<T>(GameObject go, float width, float height, bool trigger) where T : Collider2D
        {
            T col = go.AddComponent<T>();
            col.size = new Vector2(width, height);
            col.isTrigger = trigger;
            return col;
        }

        /// <summary>
        /// Zero gravity scale keeps the 2D body from falling, so only the scripts move it.
        /// </summary>
        static void Body(GameObject go) => go.AddComponent<Rigidbody2D>().gravityScale = 0f;

        /// <summary>An enemy on go: sprite, trigger box, body and EnemyScript tagged "Enemy"; tune sets the kind.</summary>
        static EnemyScript Enemy(GameObject go, Transform pool, int seenIndex, Action<EnemyScript> tune)
        {
            go.tag = "Enemy";
            Body(go);
            Hitbox<BoxCollider2D>(go, 1f, 1f, true);
            EnemyScript e = go.AddComponent<EnemyScript>();
            // EnemyPoolTrans is always the enemy pool. For a group member, go sits under the group
            // holder, but this field still points at the pool.
            e.EnemyPoolTrans = pool;
            e.MovementTransform = go.transform;
            e.ThisMainSR = Art(go, 1f);
            e.EnemySeenIndex = seenIndex;
            // These are defaults that every kind starts from. tune runs afterwards, so a kind can
            // override any of them, as Asteroid does by widening the scale range to 0.9-1.2.
            e.MinScale = 0.6f;
            e.MaxScale = 0.9f;
            e.SpeedMin = 1f;
            e.SpeedMax = 2f;
            // The shot point sits 0.6 up the enemy's local y, just past the edge of the 1-unit
            // box.
            e.EnemyShootTrans1 = Obj("EnemyShootTrans1", go.transform).transform;
            e.EnemyShootTrans1.localPosition = new Vector3(0f, 0.6f, 0f);
            e.ArrowAligner = Obj("ArrowAligner", go.transform);
            e.ArrowAlignerSR = Art(e.ArrowAligner, 0.5f);
            tune(e);
            // Wire runs only after tune, so it sees the kind's final values and any children tune
            // added, such as the Bomber's death shot points.
            Wire(e);
            return e;
        }

        /// <summary>
        /// The index i goes unused: every object in such a pool has the same name, the same kind
        /// and the same seenIndex.
        /// </summary>
        static Action<Transform, int> Enemies(string name, int seenIndex, Action<EnemyScript> tune) =>
            (pool, i) => Enemy(Obj(name, pool, false), pool, seenIndex, tune);

        // A combo group: members shot in list order; each chases the nearest ship.
        static Action<Transform, int> Group(string name, int members, int firstId, int seenIndex, int dropPool, Action<EnemyScript> tune) =>
            (pool, i) =>
            {
                GameObject holder = Obj(name, pool, false);
                ComboGroupHolderScript group = holder.AddComponent<ComboGroupHolderScript>();
                // IDs count on from firstId. The three ComboGroup holders get 0, 1 and 2; the five
                // EscortGroup holders get 10 to 14.
                group.GroupHolderID = firstId + i;
                group.DropPoolNumber = dropPool;
                for (int m = 0; m < members; m++)
                {
                    GameObject member = Obj(name + "Member" + m, holder.transform);
                    // Members stand in a row 1.2 units apart on the holder's x axis. With 4
                    // members they sit at 0, 1.2, 2.4 and 3.6.
                    member.transform.localPosition = new Vector3(m * 1.2f, 0f, 0f);
                    // Members join EnemyScriptsList in creation order, and that order is the order
                    // in which the group is shot.
                    group.EnemyScriptsList.Add(Enemy(member, pool, seenIndex, e =>
                    {
                        // The group settings run inside Enemy's tune, after the enemy defaults,
                        // and the caller's tune runs last. A group kind can therefore still
                        // override them, as EscortGroup does by making members shoot.
                        e.ThisGroupHolder = group;
                        // Enemy has already made an ArrowAligner child; members only drop the
                        // references to it.
                        e.ArrowAligner = null;
                        e.ArrowAlignerSR = null;
                        e.RandomiseScale = false;
                        e.MovementType = MoveType.FollowPlayerAtDistance;
                        e.FollowDistance = 400f;
                        e.SpeedMin = 0.8f;
                        e.SpeedMax = 1.2f;
                        tune(e);
                    }));
                    // The scale is set after Enemy returns. With RandomiseScale false, every
                    // member keeps 0.7.
                    member.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                }
                // The holder is wired once, after all its members are in its list.
                Wire(group);
            };

        static void BuildEnemies(TheBrain brain, Func<string, Transform> holder, Func<string, Transform, int, Action<Transform, int>, Transform> pool)
        {
            // EnemyPool1 to EnemyPool10 take seen indices 0 to 9 in order. The small asteroids
            // take 10, and the three punisher pools take 11 to 13.
            Transform enemies = holder("EnemyPoolsParentHolder");
            pool("EnemyPool1", enemies, 8, Enemies("Drone", 0, e => { e.DropChance = 10; }));
            pool("EnemyPool2", enemies, 6, Enemies("Gunship", 1, e =>
            {
                e.EnemyShootType = ShootType.basic;
                e.MaxHits = 2;
                e.ScoreToGive = 20;
                e.DropChance = 15;
            }));
            pool("EnemyPool3", enemies, 6, Enemies("Asteroid", 2, e =>
            {
                e.IsAstroid = true;
                e.CanEscape = false;
                e.MaxHits = 3;
                e.SpeedMin = 0.6f;
                e.SpeedMax = 1.2f;
                e.MinScale = 0.9f;
                e.MaxScale = 1.2f;
                e.SmallAstroidDrop = 2;
                e.RandomSmallAstroidDropMax = 3;
                // Only asteroids get an Inner child. It is made inside tune, so it exists before
                // Wire runs.
                e.InnerTransform = Obj("Inner", e.transform).transform;
                e.InnertrsformRotationSpeed = 20f;
                e.InnertrsformRotationSpeedMax = 60f;
            }));
            // ComboGroup passes an empty tune, so its members keep the group defaults and drop
            // into pool 1; EscortGroup uses pool 2.
            pool("EnemyPool4", enemies, 3, Group("ComboGroup", 4, 0, 3, 1, e => { }));
            pool("EnemyPool5", enemies, 6, Enemies("Hunter", 4, e =>
            {
                e.MovementType = MoveType.FollowPlayerAtDistance;
                e.FollowDistance = 16f;
                e.FollowSpeed = 2.5f;
                e.ScoreToGive = 20;
            }));
            pool("EnemyPool6", enemies, 6, Enemies("Shielded", 5, e =>
            {
                e.StartWithShield = true;
                e.MaxHits = 2;
                e.ScoreToGive = 30;
                e.DropLevelPool = 2;
                e.DropChance = 20;
            }));
            pool("EnemyPool7", enemies, 5, Enemies("Bomber", 6, e =>
            {
                e.HasBombCounter = true;
                e.EnemyAmmoType = AmmoType.EnemyProj2;
                e.ScoreToGive = 30;
                for (int a = 0; a < 4; a++)
                {
                    Transform shot = Obj("OnDeathShootTrans" + a, e.transform).transform;
                    // Four death shot points face 0, 90, 180 and 270 degrees, one for each quarter
                    // turn.
                    shot.localEulerAngles = new Vector3(0f, 0f, a * 90f);
                    e.OnDeathShootTransList.Add(shot);
                }
            }));
            pool("EnemyPool8", enemies, 5, Enemies("Kamikaze", 7, e =>
            {
                e.MovementType = MoveType.FollowPlayerAtDistance;
                e.HasBombCounterOnFollow = true;
                e.FollowDistance = 9f;
                e.FollowSpeed = 2f;
                e.StartBombCounter = 4;
                e.RandomStartBombCounter = 2;
                e.ScoreToGive = 40;
            }));
            pool("EnemyPool9", enemies, 5, Enemies("Rammer", 8, e =>
            {
                e.DestroyOtherEnemies = true;
                e.MaxHits = 4;
                e.MinScale = 1f;
                e.MaxScale = 1.3f;
                e.EnemyShootType = ShootType.basic;
                e.ScoreToGive = 50;
                e.DropLevelPool = 3;
                e.DropChance = 30;
            }));
            // Five escorts per holder become shooters, with shot timers between 3 and 5, on top of
            // the group defaults.
            pool("EnemyPool10", enemies, 3, Group("EscortGroup", 5, 10, 9, 2, e =>
            {
                e.EnemyShootType = ShootType.basic;
                e.MinShotTimer = 3f;
                e.MaxShotTimer = 5f;
            }));

            // Small asteroids get their own holder and set both small drop counts to 0.
            pool("SmallAstroidPool", holder("AstroidPoolsParentHolder"), 12, Enemies("SmallAsteroid", 10, e =>
            {
                e.IsAstroid = true;
                e.CanEscape = false;
                e.MinScale = 0.3f;
                e.MaxScale = 0.5f;
                e.SmallAmmoDrop = 0;
                e.SmallFuelDrop = 0;
            }));

            Transform punishers = holder("MotherPunishmentPoolHolder");
            for (int p = 1; p <= 3; p++)
            {
                // The copy gives each lambda a value of its own. A for loop has one variable
                // shared by all iterations, so a lambda run after the loop would see 4.
                int level = p;
                pool("MotherPunishmentPool" + p, punishers, 6, Enemies("PunishBall" + p, 10 + p, e =>
                {
                    e.CanEscape = false;
                    e.MaxHits = level;
                    // MaxHits follows the level from 1 to 3, and only level 3 starts shielded.
                    e.StartWithShield = level == 3;
                    e.SpeedMin = 1.5f;
                    e.SpeedMax = 2.5f;
                    e.SmallAmmoDrop = 0;
                    e.SmallFuelDrop = 0;
                }));
            }
        }

        // ---- shots ----

        /// <summary>A player's shot: a direct child of its pool (the pool gives its player and kind).</summary>
        static Action<Transform, int> Shots(float speed, float lifeTime, float width, float height, int damage = 1) =>
            (pool, i) =>
            {
                // Each shot is named after its pool, for example "P1HomersPoolShot". Its art is a
                // square of side width, so height shapes only the hitbox.
                GameObject go = Obj(pool.name + "Shot", pool, false);
                Body(go);
                Hitbox<BoxCollider2D>(go, width, height, true);
                Art(go, width);
                PlayerProjectileScript shot = go.AddComponent<PlayerProjectileScript>();
                shot.Speed = speed;
                shot.LifeTime = lifeTime;
                shot.Damage = damage;
            };

        /// <summary>An enemy's shot: it flies along its up, hurts a ship it touches ("BarrierShield") and goes back after a while.</summary>
        static Action<Transform, int> EnemyShots(float speed, float lifeTime, float size) =>
            (pool, i) =>
            {
                GameObject go = Obj(pool.name + "Shot", pool, false);
                // Enemy shots carry the barrier tag and script rather than a projectile script,
                // and they get no Rigidbody2D.
                go.tag = "BarrierShield";
                Hitbox<BoxCollider2D>(go, size, size, true);
                Art(go, size);
                go.AddComponent<BarrierScript>().IsEnemyShield = true;
                MoverScript mover = go.AddComponent<MoverScript>();
                mover.MovementTransform = go.transform;
                // MinSpeed equals MaxSpeed, so every shot in a pool moves at one fixed speed.
                mover.MinSpeed = speed;
                mover.MaxSpeed = speed;
                go.AddComponent<TurnOffAfterTimeScript>().WaitTime = lifeTime;
            };

        static void BuildShots(Transform holder, Func<string, Transform, int, Action<Transform, int>, Transform> pool)
        {
            foreach (string p in new[] { "P1", "P2" })
            {
                // n supplies the digit for pools whose names start with "Player". P1's main pool
                // is "PlayerProjPool", with no digit, while P2's is "Player2ProjPool". The rebound
                // pools are "Player1ReboundProjPool" and "Player2ReboundProjPool".
                string n = p == "P1" ? "1" : "2";
                pool(p == "P1" ? "PlayerProjPool" : "Player2ProjPool", holder, 15, Shots(12f, 1.5f, 0.15f, 0.4f));
                pool(p + "HomersPool", holder, 8, Shots(8f, 3f, 0.2f, 0.4f));
                pool(p + "ThroughShotPool", holder, 10, Shots(14f, 1.5f, 0.2f, 0.5f));
                pool(p + "BombshotPool", holder, 8, Shots(8f, 1.5f, 0.3f, 0.3f));
                pool(p + "MultiShotPool", holder, 20, Shots(12f, 1.2f, 0.15f, 0.4f));
                // Mines are still, with speed 0, and last 5 seconds. Big bombs and bomb enders are
                // also still: they last half a second, cover 18 by 10 and 6 by 6, and deal damage
                // 10.
                pool(p + "MinePool", holder, 10, Shots(0f, 5f, 0.4f, 0.4f));
                pool("Player" + n + "ReboundProjPool", holder, 12, Shots(12f, 2f, 0.2f, 0.4f));
                pool(p + "BigBombPool", holder, 3, Shots(0f, 0.5f, 18f, 10f, 10));
                pool(p + "BombEnderPool", holder, 2, Shots(0f, 0.5f, 6f, 6f, 10));
            }
            pool("EnemyProjPool2", holder, 20, EnemyShots(4f, 5f, 0.25f));
            // Enemy bombs do not move. Each is a 2.5-unit square that lasts 0.6 seconds.
            pool("EnemyBombProjPool", holder, 6, EnemyShots(0f, 0.6f, 2.5f));
            pool("BossProjectilePool", holder, 30, EnemyShots(5f, 5f, 0.3f));
        }

        // ---- drops ----

        /// <summary>A drop: the pooled object moves, its child carries the collectable (PoolFromparent).</summary>
        static CollectableScript Drop(Transform pool, CollectableType type)
        {
            // The holder is named after the type plus "Drop", for example "CoinDrop". The child
            // carries the body, trigger box, script and art, so collisions happen on the child
            // while MovementTransform moves the holder.
            GameObject holder = Obj(type + "Drop", pool, false);
            GameObject item = Obj(type.ToString(), holder.transform);
            Body(item);
            Hitbox<BoxCollider2D>(item, 0.5f, 0.5f, true);
            CollectableScript c = item.AddComponent<CollectableScript>();
            c.CollectableType = type;
            // PoolTransform points at the pool, one level above the moving holder.
            c.PoolTransform = pool;
            c.MovementTransform = holder.transform;
            c.InnerTransform = item.transform;
            c.MainSR = Art(item, 0.5f);
            c.MovementType = MoveType.PlayerMagnet;
            Wire(c);
            return c;
        }

        /// <summary>
        /// Types repeat by index modulo their count. Level1DropsPool's 6 objects get one of each of
        /// its 6 types, and Level2DropsPool's 5 get its 5. AmmoLargeDropsPool's 4 are all
        /// AmmoLarge.
        /// </summary>
        static Action<Transform, int> Drops(params CollectableType[] types) => (pool, i) => Drop(pool, types[i % types.Length]);

        static void BuildDrops(TheBrain brain, Transform holder, Func<string, Transform, int, Action<Transform, int>, Transform> pool)
        {
            // Clearing first keeps each list to the 30 drops made here, even if Build runs again
            // on the same brain.
            brain.AmmoSmallList.Clear();
            brain.FuelSmallList.Clear();
            // Small ammo and fuel drops skip Drops so that each CollectableScript can also be
            // recorded in its TheBrain list.
            pool("AmmoPoolSmall", holder, 30, (p, i) => brain.AmmoSmallList.Add(Drop(p, CollectableType.Ammo)));
            pool("FuelPoolSmall", holder, 30, (p, i) => brain.FuelSmallList.Add(Drop(p, CollectableType.Fuel)));
            pool("AmmoLargeDropsPool", holder, 4, Drops(CollectableType.AmmoLarge));
            pool("CoinDropsPool", holder, 10, Drops(CollectableType.Coin));
            pool("Level1DropsPool", holder, 6, Drops(CollectableType.Shield, CollectableType.RapidFire, CollectableType.Magnet,
                CollectableType.BigBomb, CollectableType.AroundProtect, CollectableType.FuelLarge));
            pool("Level2DropsPool", holder, 5, Drops(CollectableType.Homers, CollectableType.Laser, CollectableType.ThroughShot,
                CollectableType.BombShot, CollectableType.AmmoLarge));
            pool("Level3DropsPool", holder, 5, Drops(CollectableType.MultiWayShot, CollectableType.MineTrail, CollectableType.TwoWayShot,
                CollectableType.ReboundShot, CollectableType.AroundProtect));
            pool("MotherDropsShield", holder, 3, Drops(CollectableType.Shield));
            pool("MotherDropsBomb", holder, 3, Drops(CollectableType.BigBomb));
            pool("MotherDropsRandom", holder, 6, Drops(CollectableType.RapidFire, CollectableType.Magnet, CollectableType.Homers,
                CollectableType.AmmoLarge, CollectableType.ThroughShot, CollectableType.MultiWayShot));
        }

        // ---- explosions ----

        /// <summary>An effect that plays once when taken from its pool and turns itself off when done.</summary>
        static Action<Transform, int> Explosions(ParticlePoolType poolType) =>
            (pool, i) =>
            {
                GameObject go = Obj(pool.name + "Effect", pool, false);
                ParticleSystem ps = go.AddComponent<ParticleSystem>();
                ParticleSystem.MainModule main = ps.main;
                // Each effect fires once instead of looping. It emits for 0.3 seconds, with
                // particle start lifetimes scaled by 0.5.
                main.loop = false;
                main.duration = 0.3f;
                main.startLifetimeMultiplier = 0.5f;
                ParticlesReset reset = go.AddComponent<ParticlesReset>();
                // Three pools pass ParticlePoolType.none and the other three pass their own type.
                // TurnOffPartcilesNoPool is set for all six.
                reset.PoolToAddToEnum = poolType;
                reset.TurnOffPartcilesNoPool = true;
            };

        static void BuildExplosions(Transform holder, Func<string, Transform, int, Action<Transform, int>, Transform> pool)
        {
            // This holder is not made by Holder, so it is parked here to match the others.
            holder.localPosition = Parked;
            pool("EExplode1Pool", holder, 10, Explosions(ParticlePoolType.Enemy1Explode));
            pool("EExplode2Pool", holder, 6, Explosions(ParticlePoolType.none));
            pool("P1SmallExplodePool", holder, 4, Explosions(ParticlePoolType.PlayerExplode));
            pool("P2SmallExplodePool", holder, 4, Explosions(ParticlePoolType.Player2Explode));
            pool("CollExplodePool", holder, 6, Explosions(ParticlePoolType.none));
            pool("CollP2ExplodePool", holder, 6, Explosions(ParticlePoolType.none));
        }

        // ---- boss ----

        static void BuildBoss(TheBrain brain, Func<string, Transform, Vector3, Transform> field, Transform worldRoot)
        {
            Transform bosses = Obj("Bosses", worldRoot).transform;
            // Four corner marks lie at x ±4.5 and y ±2.5 around the Bosses origin.
            field("BossTopLeftPos", bosses, new Vector3(-4.5f, 2.5f, 0f));
            field("BossTopRightPos", bosses, new Vector3(4.5f, 2.5f, 0f));
            field("BossBottomLeftPos", bosses, new Vector3(-4.5f, -2.5f, 0f));
            field("BossBottomRightPos", bosses, new Vector3(4.5f, -2.5f, 0f));
            // The smashed shell and the boss pool both start 8 units above Bosses. The shell is
            // turned off before its art is added.
            Transform smashed = field("BossSmashedOuterTrans", bosses, new Vector3(0f, 8f, 0f));
            smashed.gameObject.SetActive(false);
            Art(smashed.gameObject, 3f);
            Transform bossPool = field("BossPool", bosses, new Vector3(0f, 8f, 0f));

            // The boss is the pool's only child, at the pool's origin, and it starts inactive.
            Transform bossTrans = field("Boss1Trans", bossPool, Vector3.zero);
            GameObject boss = bossTrans.gameObject;
            boss.SetActive(false);
            Boss1Script script = boss.AddComponent<Boss1Script>();
            script.MovementTransform = bossTrans;
            script.ThisMainSR = Art(boss, 3f);
            script.ThisAnimator = boss.AddComponent<Animator>();
            script.ThisRotateNowScript = boss.AddComponent<RotateNowScript>();
            // The boss's rotation script gets a z speed range of 20 to 40.
            script.ThisRotateNowScript.ZMinRotateSpeed = 20f;
            script.ThisRotateNowScript.ZMaxRotateSpeed = 40f;
            script.ArrowAligner = Obj("ArrowAligner", bossTrans);
            script.ArrowAlignerSR = Art(script.ArrowAligner, 0.5f);

            GameObject Gun(string name, float angle, float radius)
            {
                GameObject gun = Obj(name, bossTrans);
                gun.transform.localEulerAngles = new Vector3(0f, 0f, angle);
                // Rotating (0, radius, 0) by the gun's own rotation puts the gun on a circle of
                // that radius, facing outward. For angle 90 and radius 1.6, the point (0, 1.6)
                // becomes (-1.6, 0).
                gun.transform.localPosition = gun.transform.localRotation * new Vector3(0f, radius, 0f);
                // The shoot point lies 0.3 further out along the gun's local up.
                Obj("ShootPoint", gun.transform).transform.localPosition = new Vector3(0f, 0.3f, 0f);
                return gun;
            }

            // Twenty-four guns at 15-degree steps, from 0 to 345, ring the whole boss.
            for (int g = 0; g < 24; g++)
            {
                GameObject gun = Gun("BossGun" + g, g * 15f, 1.6f);
                Hitbox<BoxCollider2D>(gun, 0.4f, 0.4f, true);
                BossGunScript gunScript = gun.AddComponent<BossGunScript>();
                gunScript.ThisSR = Art(gun, 0.4f);
                gunScript.ThisBossScript = script;
                gunScript.DropChance = 10;
                Wire(gunScript);
                script.GunList.Add(gun);
            }
            // The four centre guns sit 0.6 out on the quarter turns. They get no collider, script
            // or art, only a ShootPoint.
            for (int g = 0; g < 4; g++) script.CentreGunList.Add(Gun("CentreGun" + g, g * 90f, 0.6f));

            GameObject core = Obj("BossCore", bossTrans);
            Hitbox<CircleCollider2D>(core, 1f, 1f, true);
            BossCentreScript centre = core.AddComponent<BossCentreScript>();
            centre.ThisSRList.Add(Art(core, 1f));
            centre.ThisBossScript = script;
            // The core and guns are wired before the boss script, and FirstBoss1Script is set
            // last.
            Wire(centre);
            Wire(script);
            boss.AddComponent<BossClip>();
            brain.FirstBoss1Script = script;
        }

        // ---- ships ----

        static void BuildShips(TheBrain brain, Transform worldRoot, ControlTypeDetectScript detect)
        {
            brain.P1ShipSelector = Selector("PlayerPool", "P1ShipSelector", false, worldRoot);
            // The coop selector passes true, which Ship turns into the "Player2" tag.
            brain.P2ShipSelector = Selector("CoopPlayerPool", "P2ShipSelector", true, worldRoot);

            // The ship select bars: each stat over the best of the ten ships.
            List<PlayerShip> ships = brain.P1ShipSelector.ThisShipGOList.ConvertAll(s => s.GetComponent<PlayerShip>());
            float Best(Func<PlayerShip, float> stat)
            {
                // Starting from 0 means an empty list, or a stat that is negative on every ship,
                // gives 0.
                float best = 0f;
                foreach (PlayerShip s in ships) best = Math.Max(best, stat(s));
                return best;
            }
            // With i up to 9, MaxSpeed is 1.2 + 0.9 = 2.1 and MaxWeaponTime is 15 + 9 = 24, both
            // from ship 9.
            brain.MaxSpeed = Best(s => s.MoveForwardSpeed);
            brain.MaxBoost = Best(s => s.FastMoveForwardSpeed);
            // The brake and fire-rate bars measure distance from a fixed value.
            // SlowMoveForwardSpeed runs from 0.6 down to 0.24, so |s - 4| runs from 3.4 to 3.76
            // and MaxBrake is 3.76. NextShotTimerMax runs from 0.4 down to 0.175, so |t - 1| tops
            // out at 0.825.
            brain.MaxBrake = Best(s => Math.Abs(s.SlowMoveForwardSpeed - 4f));
            brain.MaxAccel = Best(s => s.Acceleration);
            brain.MaxHandling = Best(s => s.RotationSpeed);
            brain.MaxMagnet = Best(s => s.CollectableDistance);
            brain.MaxFireRate = Best(s => Math.Abs(s.NextShotTimerMax - 1f));
            brain.MaxWeaponTime = Best(s => s.UsingPowerUpGunTimerMax);

            // The detect script gets both pools and both selector transforms, so it is filled only
            // after the two selectors exist.
            detect.PlayerPool = brain.P1ShipSelector.PoolTransform;
            detect.CoopPlayerPool = brain.P2ShipSelector.PoolTransform;
            detect.Player1SSTransform = brain.P1ShipSelector.transform;
            detect.Player2SSTransform = brain.P2ShipSelector.transform;
        }

        /// <summary>A player's ship selector (the pool's first child) with ships 0-9 under it.</summary>
        static ShipSelector Selector(string poolName, string name, bool isCoop, Transform worldRoot)
        {
            // The pool is parked, the selector is its child, and the ten ships are children of the
            // selector.
            Transform pool = Obj(poolName, worldRoot).transform;
            pool.localPosition = Parked;
            ShipSelector selector = Obj<ShipSelector>(name, pool);
            selector.IsCoop = isCoop;
            selector.PoolTransform = pool;
            // Ships are added in index order, so list position i holds ship i.
            for (int i = 0; i < 10; i++) selector.ThisShipGOList.Add(Ship(selector.transform, i, isCoop).gameObject);
            Wire(selector);
            return selector;
        }

        static PlayerShip Ship(Transform selector, int i, bool isCoop)
        {
            GameObject go = Obj("PlayerShip" + i, selector, false);
            go.tag = isCoop ? "Player2" : "Player1";
            Body(go);
            PlayerShip ship = go.AddComponent<PlayerShip>();
            ship.IsCoop = isCoop;
            // Each ship gets two solid polygon colliders, an idle one 0.6 by 0.6 and a boost one
            // 0.5 by 0.8.
            ship.PC2DIdle = Hitbox<PolygonCollider2D>(go, 0.6f, 0.6f, false);
            ship.PC2DBoost = Hitbox<PolygonCollider2D>(go, 0.5f, 0.8f, false);
            ship.ThisAnimator = go.AddComponent<Animator>();
            ship.SRStartFlashList.Add(Art(go, 0.6f));

            // Integer division groups the ships in fours: i 0-3 give 1, 4-7 give 2 and 8-9 give 3.
            // GunLevel and MaxBigBombs follow the same steps, and the Min with 3 never lowers
            // MaxBigBombs for i up to 9.
            ship.Hits = 1 + i / 4;
            ship.MoveForwardSpeed = 1.2f + 0.1f * i;
            ship.FastMoveForwardSpeed = 2.5f + 0.15f * i;
            // Slow speed falls as i grows, from 0.6 at ship 0 to 0.24 at ship 9. Most other stats
            // rise by a fixed step for each ship.
            ship.SlowMoveForwardSpeed = 0.6f - 0.04f * i;
            ship.Acceleration = 2f + 0.2f * i;
            ship.Deceleration = 2f + 0.2f * i;
            ship.RotationSpeed = 2.5f + 0.15f * i;
            ship.CollectableDistance = 2f + 0.4f * i;
            ship.MagnetLevel = 1f + 0.1f * i;
            ship.MaxAmmo = 150 + 25 * i;
            ship.MaxFuel = 100 + 10 * i;
            // The shot timer shrinks from 0.4 at ship 0 to 0.175 at ship 9.
            ship.NextShotTimerMax = 0.4f - 0.025f * i;
            ship.MaxBigBombs = Math.Min(3, 1 + i / 4);
            ship.StartBigBombs = 1;
            // Ships 5 to 9 start with a shield, and turret levels are 0 for ships 0-2, 1 for ships
            // 3-6 and 2 for ships 7-9.
            ship.HasShieldAtStart = i >= 5;
            ship.UsingPowerUpGunTimerMax = 15 + i;
            ship.GunLevel = 1 + i / 4;
            ship.TurretLevel = i < 3 ? 0 : (i < 7 ? 1 : 2);

            // Ships with a turret aim their guns with it; the others shoot straight ahead.
            ship.TurretTransform = Obj("TurretTransform", go.transform).transform;
            Transform guns = ship.TurretLevel > 0 ? ship.TurretTransform : go.transform;
            for (int g = 0; g < ship.GunLevel; g++)
            {
                Transform point = Obj("ShootTransform" + g, guns).transform;
                // Gun points are centred on x, 0.25 apart. With GunLevel 3, g = 0, 1, 2 gives x =
                // -0.25, 0 and 0.25. With 2 it gives -0.125 and 0.125, and a single gun sits at 0.
                point.localPosition = new Vector3((g - (ship.GunLevel - 1) / 2f) * 0.25f, 0.5f, 0f);
                ship.ShootTransformList.Add(point);
            }
            for (int g = 0; g < 5; g++)
            {
                Transform point = Obj("MultiWayShootTrans" + g, guns).transform;
                point.localPosition = new Vector3(0f, 0.5f, 0f);
                // Five multi-way points share one spot and fan from -40 to 40 degrees in 20-degree
                // steps.
                point.localEulerAngles = new Vector3(0f, 0f, -40f + 20f * g);
                ship.MultiWayShootTransList.Add(point);
            }
            // The beam: a shot that stays on the ship while it is on, along 8 units ahead of the guns.
            ship.LaserGO = Obj("LaserGO", guns, false);
            // The beam is 8 long, centred 4.5 up, so it spans y 0.5 to 8.5 and starts level with
            // the gun points.
            ship.LaserGO.transform.localPosition = new Vector3(0f, 4.5f, 0f);
            // The square art is resized to 0.2 by 8 to match the hitbox.
            Art(ship.LaserGO, 0.2f).size = new Vector2(0.2f, 8f);
            Body(ship.LaserGO);
            Hitbox<BoxCollider2D>(ship.LaserGO, 0.2f, 8f, true);
            PlayerProjectileScript beam = ship.LaserGO.AddComponent<PlayerProjectileScript>();
            beam.Speed = 0f;
            // Speed 0 and an infinite LifeTime keep the beam in place, with damage 10, the same as
            // a big bomb.
            beam.LifeTime = float.PositiveInfinity;
            beam.Damage = 10;
            ship.AroundBallsGO = Obj("AroundBallsGO", go.transform, false);
            ship.AroundBallsGO.AddComponent<RotateNowScript>();
            for (int b = 0; b < 3; b++)
            {
                GameObject ball = Obj("AroundBall" + b, ship.AroundBallsGO.transform);
                // Three balls sit 1 unit out at 0, 120 and 240 degrees. At 120 degrees, (0, 1)
                // becomes about (-0.87, -0.5).
                ball.transform.localPosition = Quaternion.Euler(0f, 0f, b * 120f) * new Vector3(0f, 1f, 0f);
                Art(ball, 0.3f);
                ship.AroundBallsList.Add(ball);
            }
            // The ship is wired last, after all its children and lists are filled.
            Wire(ship);
            return ship;
        }
    }
}
