// Stand-in for the MoreMountains tools library: stepping a value toward a target, and fading a
// CanvasGroup over time.
using System.Collections;
using UnityEngine;

namespace MoreMountains.Tools
{
    public static class MMMaths
    {
        /// <summary>Moves `from` toward `to` by at most `amount`, never past it.</summary>
        public static float Approach(float from, float to, float amount)
        {
            if (from < to) return from + amount > to ? to : from + amount;
            return from - amount < to ? to : from - amount;
        }
    }

    public static class MMFade
    {
        /// <summary>A coroutine: brings the group's alpha to targetAlpha over duration seconds, of unscaled or scaled time.</summary>
        public static IEnumerator FadeCanvasGroup(CanvasGroup target, float duration, float targetAlpha, bool unscaled = true)
        {
            if (target == null) yield break;
            float start = target.alpha;
            float elapsed = 0f;
            while (elapsed < duration)
            {
                target.alpha = start + (targetAlpha - start) * (elapsed / duration);
                yield return null;
                if (target == null) yield break;
                elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            }
            target.alpha = targetAlpha;
        }
    }
}
