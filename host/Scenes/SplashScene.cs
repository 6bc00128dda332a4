// Scene 0: the splash screen, which the engine starts first.
using TMPro;
using TelraVan;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class SplashScene
    {
        public static void Build()
        {
            // The persistent objects are built before any splash object is created.
            PersistentObjects.Build();
            GameObject canvas = Host.Build.Obj("SplashCanvas");
            SplashScreenScript splash = Host.Build.Obj<SplashScreenScript>("SplashScreen", canvas.transform);
            splash.IsMainController = true;
            splash.CanFadeOut = true;
            splash.MainImage = Host.Build.Image("SplashImage", canvas.transform);
            splash.TelraVanSprite = Host.Build.Obj("TelraVanSprite", canvas.transform);
            splash.LoadingAnimGO = Host.Build.Obj("LoadingAnim", canvas.transform);
            // The Animator sits on the LoadingAnim object itself, and the progress bar image is
            // its child, so both belong to the loading animation.
            splash.LoadingAnimator = splash.LoadingAnimGO.AddComponent<Animator>();
            splash.LoadingProgressBarImage = Host.Build.Image("LoadingProgressBar", splash.LoadingAnimGO.transform);
            // The CanvasGroup goes on the canvas root, so it spans every splash child: the image,
            // the sprite object, the loading animation and the text.
            splash.LoadingCanvasGroup = canvas.AddComponent<CanvasGroup>();
            splash.TMPToLoad = Host.Build.Text("LoadingText", canvas.transform, "Loading");
        }
    }
}
