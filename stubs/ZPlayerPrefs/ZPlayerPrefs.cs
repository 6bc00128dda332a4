// Stand-in for the ZPlayerPrefs library (PlayerPrefs stored encrypted): the same keys, passed
// through to PlayerPrefs unencrypted.
using UnityEngine;

public static class ZPlayerPrefs
{
    public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
    public static int GetInt(string key) => PlayerPrefs.GetInt(key);
    public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
    public static float GetFloat(string key) => PlayerPrefs.GetFloat(key);
    public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);
}
