// Stand-in for the Steamworks service's SteamManager component: Steam is always ready here.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized => true;
}
