// Scene 1: the start menu.
using TMPro;
using TelraVan;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class StartMenuScene
    {
        public static void Build()
        {
            Host.Build.Obj("StartMenuCanvas");
        }
    }
}
