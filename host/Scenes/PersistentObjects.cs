// The objects scene 0 holds that are kept over scene loads: TheBrain and what it holds, the save
// and settings keeper, the controller detection, music, the persistent UI, pools and world objects.
using LapinerTools.Steam.UI;
using Rewired.Integration.UnityUI;
using TelraVan;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    public static class PersistentObjects
    {
        public static void Build()
        {
            TheBrain brain = Host.Build.Obj<TheBrain>("TheBrain");
            Host.Build.Wire(brain);

            Host.Build.Wire(Host.Build.Obj<LongTermMemory>("LongTermMemory"));
            Host.Build.Wire(Host.Build.Obj<ControlTypeDetectScript>("ControlTypeDetect"));
            Host.Build.Wire(Host.Build.Obj<MusicControllerScript>("MusicController"));
            Host.Build.Wire(Host.Build.Obj<PersistentUICanvasScript>("PersistentUICanvas"));
            Host.Build.Obj<PersistentUICamera>("PersistentUICamera").gameObject.AddComponent<Camera>();
            Host.Build.Obj<PoolScript>("Pools");
            Host.Build.Obj<WorldObjectsScript>("WorldObjects");
            GameObject events = Host.Build.Obj("EventSystem");
            events.AddComponent<EventSystem>();
            brain._rewiredStandAloneInputModule = events.AddComponent<RewiredStandaloneInputModule>();
            Object.DontDestroyOnLoad(events);
            Object.DontDestroyOnLoad(Host.Build.Obj<SteamLeaderboardsUI>("SteamLeaderboards"));
        }
    }
}
