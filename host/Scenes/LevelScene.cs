// Scenes 2, 3 and 4: the levels of ProtectMother, Survival and ToTheDeath, one after another from
// TheBrain.FirstLevelSceneNumber as SceneNumberFromGameMode numbers them. A level holds its game
// manager (the mode, the ships' start points, the camera shaker), the main camera, the barriers
// around the field, and a drifting background with glows that follow the ships. Ships, pools,
// motherships, spawn holders, arrow aligners and the HUD are persistent objects that TheBrain holds
// from scene 0 (no script hands TheBrain a level's objects), laid out for this camera's view.
using TelraVan;
using UnityEngine;

namespace Host
{
    public static class LevelScene
    {
        // The camera's view: half height 5 and, at 16:9, half width 8.9; EnemyScript turns enemies
        // inward from beyond x ±9 and y ±5.
        const float HalfHeight = 5f;
        const float HalfWidth = HalfHeight * 16f / 9f;

        public static void ProtectMother() => Build(TheBrain.GameMode.ProtectMother);
        public static void Survival() => Build(TheBrain.GameMode.Survival);
        public static void ToTheDeath() => Build(TheBrain.GameMode.ToTheDeath);

        static void Build(TheBrain.GameMode mode)
        {
            Transform level = Host.Build.Obj(mode + "Level").transform;

            CameraShaker shaker = Host.Build.Obj<CameraShaker>("MainCamShaker", level);
            GameObject cam = Host.Build.Obj("MainCamera", shaker.transform);
            cam.tag = "MainCamera";
            cam.transform.localPosition = new Vector3(0f, 0f, -10f);
            cam.AddComponent<Camera>().orthographicSize = HalfHeight;
            cam.AddComponent<CameraLetterBoxScript>().CheckInUpdate = true;

            GameManagerScript manager = Host.Build.Obj<GameManagerScript>("GameManager", level);
            manager.GameMode = mode;
            manager.StartLoadingPause = 0.6f;
            manager.MainCamShaker = shaker;
            // In ToTheDeath each player starts in the middle of their own half.
            float startX = mode == TheBrain.GameMode.ToTheDeath ? HalfWidth / 2f : 2f;
            manager.PlayerOneStartTrans = Point("PlayerOneStartTrans", manager.transform, -startX, -2f);
            manager.PlayerTwoStartTrans = Point("PlayerTwoStartTrans", manager.transform, startX, -2f);

            Transform barriers = Host.Build.Obj("Barriers", level).transform;
            Barrier("TopBarrier", barriers, 0f, HalfHeight + 0.5f, 2f * HalfWidth + 2f, 1f);
            Barrier("BottomBarrier", barriers, 0f, -HalfHeight - 0.5f, 2f * HalfWidth + 2f, 1f);
            Barrier("LeftBarrier", barriers, -HalfWidth - 0.5f, 0f, 1f, 2f * HalfHeight + 2f);
            Barrier("RightBarrier", barriers, HalfWidth + 0.5f, 0f, 1f, 2f * HalfHeight + 2f);

            // Rocks drift slowly up the field, spinning under an upright glow.
            Transform background = Host.Build.Obj("Background", level).transform;
            for (int i = 0; i < 4; i++)
            {
                MoverScript rock = Point("SpaceRock" + i, background, -6f + 4f * i, -HalfHeight + 2.5f * (i % 2)).gameObject.AddComponent<MoverScript>();
                rock.MinSpeed = 0.05f;
                rock.MaxSpeed = 0.2f;
                RotateNowScript spin = Host.Build.Obj<RotateNowScript>("SpaceRockSpin", rock.transform);
                spin.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "SpaceRock" };
                Host.Build.Obj<KeepRotationScript>("SpaceRockGlow", spin.transform).SetRotationOnLateUpdate = true;
            }
            Host.Build.Obj<FollowPlayerScript>("P1ShipGlow", background);
            Host.Build.Obj<FollowPlayerScript>("P2ShipGlow", background).IsCoop = true;
        }

        static Transform Point(string name, Transform parent, float x, float y)
        {
            Transform point = Host.Build.Obj(name, parent).transform;
            point.position = new Vector3(x, y, 0f);
            return point;
        }

        // The edges of the field: a ship that touches one is destroyed (BarrierScript, PlayerShip).
        static void Barrier(string name, Transform parent, float x, float y, float width, float height)
        {
            Transform barrier = Point(name, parent, x, y);
            barrier.gameObject.tag = "Barrier";
            barrier.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
            barrier.gameObject.AddComponent<BarrierScript>();
        }
    }
}
