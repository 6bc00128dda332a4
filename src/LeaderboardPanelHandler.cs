/*
 * Drives a leaderboard view built on the Steam leaderboard UI singleton, letting the player step
 * through five boards and switch between two fetch styles with the active controller. OnEnable
 * always starts on board 0 in style 0, and Update reads right, left and Bomb presses plus the
 * vertical axes each frame. CurrentLeaderBoard and CurrentBoardStyle are the shared state:
 * ChangeLeaderboardUp and ChangeLeaderboardDown move the index, and ChangeBoardStyle flips the
 * style and reloads through LoadCurrentBoard. Every load resets the scrollbar, renames and
 * refetches the board, then re-enables the main object, and a 0.2 s flag debounces all three
 * button actions together.
 */
using System.Collections;
using System.Collections.Generic;
using LapinerTools.Steam.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TelraVan
{public class LeaderboardPanelHandler : MonoBehaviour
{
/// <summary>
/// Moved by CheckScrollBar only within 0 to 1, and set back to 1 on every board load.
/// </summary>
public Scrollbar LeaderBoardScrollbar;

/// <summary>
/// Scrollbar units per second of held input. With 1 and a 0.02 s frame, one frame moves 0.02, so
/// crossing the whole 0..1 range takes about a second.
/// </summary>
public float ScrollSensitivity = 1f;

[Space]
public GameObject LeaderboardMainGO;
/// <summary>
/// Board index 0 to 4, in cycle order LBPM1PName, LBPM2PName, LBSur1PName, LBSur2PName, LBTTDName.
/// Any other value matches no case, so loads fetch nothing and the index never moves.
/// </summary>
public int CurrentLeaderBoard = 0;
/// <summary>
/// 0 fetches with DownloadScores, 1 with DownloadScoresAroundUser and a count of 9;
/// ChangeBoardStyle only flips between these two values.
/// </summary>
public int CurrentBoardStyle = 0;
/// <summary>
/// Holds the MyScore string while the style is 0 and AllScores while it is 1.
/// </summary>
public TextMeshProUGUI MyScoreTMP;

/// <summary>
/// Shared by all three button actions: set after any one fires and cleared 0.2 s later by
/// ChangeMenuButtonCo, so within that window right, left and Bomb are all ignored.
/// </summary>
private bool JustChangedMenuButton = false;

/// <summary>
/// Every enable returns to board 0 in style 0, whatever index and style were left from the last
/// visit, repeating what LoadCurrentBoard does for that pair.
/// </summary>
void OnEnable ()
{
LeaderBoardScrollbar.value = 1f;

// Cleared here because coroutines stop when the GameObject is deactivated, so a pending
// ChangeMenuButtonCo could otherwise leave the flag stuck at true.
JustChangedMenuButton = false;
// The display name goes through FullLeaderboardName while the download call takes the raw name;
// every load in this class keeps that pairing.
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM1PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBPM1PName);

CurrentBoardStyle = 0;
CurrentLeaderBoard = 0;
MyScoreTMP.text = TheBrain.control.CurrentLanguageStringHolder.MyScore;

LeaderboardMainGO.SetActive(true);
}

/// <summary>
/// Right is checked before left and Bomb. If several are pressed in one frame, only the first
/// matching action runs, because it sets JustChangedMenuButton before the later checks.
/// </summary>
void Update ()
{
if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextRight") || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("UIRight"))
{
if (JustChangedMenuButton == false)
{
ChangeLeaderboardUp ();
JustChangedMenuButton = true;
StopCoroutine(ChangeMenuButtonCo());
// Starts the 0.2 s timer that clears the flag; the same pattern follows each of the three actions.
StartCoroutine(ChangeMenuButtonCo());
}
}
if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextLeft") || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("UILeft"))
{
if (JustChangedMenuButton == false)
{
ChangeLeaderboardDown ();
JustChangedMenuButton = true;
StopCoroutine(ChangeMenuButtonCo());
StartCoroutine(ChangeMenuButtonCo());
}
}
if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Bomb"))
{
if (JustChangedMenuButton == false)
{
ChangeBoardStyle ();
JustChangedMenuButton = true;
StopCoroutine(ChangeMenuButtonCo());
StartCoroutine(ChangeMenuButtonCo());
}
}

// Runs every frame regardless of the debounce, so scrolling continues during the 0.2 s lockout.
CheckScrollBar ();
}

public void CheckScrollBar ()
{
// An axis counts only past 0.2 in either direction, and either RSVertical or UIVertical is enough.
// The positive branch is tested first, so if one axis is above 0.2 and the other below -0.2, the
// bar only moves toward 1.
if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("RSVertical") > 0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f)
{
if (LeaderBoardScrollbar.value < 1f)
{
// Clamped to 1: at 0.99 with a 0.02 step the value lands on 1, not 1.01.
LeaderBoardScrollbar.value = Mathf.Min(LeaderBoardScrollbar.value + Time.deltaTime * ScrollSensitivity, 1f);
}
}else
{
if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("RSVertical") < -0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f)
{
if (LeaderBoardScrollbar.value > 0f)
{
// Clamped at 0 in the same way as the upward case.
LeaderBoardScrollbar.value = Mathf.Max(0f, LeaderBoardScrollbar.value - Time.deltaTime * ScrollSensitivity);
}
}
}
}

public IEnumerator ChangeMenuButtonCo ()
{
// Realtime seconds, so the lockout still ends when Time.timeScale is 0.
yield return new WaitForSecondsRealtime(0.2f);
JustChangedMenuButton = false;
}

public void ChangeBoardStyle ()
{
// Flips 0 to 1 or 1 to 0 and reloads the same board in the new style. Any other style value
// matches no case, and nothing happens.
switch (CurrentBoardStyle)
{
case 0:
CurrentBoardStyle = 1;
LoadCurrentBoard ();
MyScoreTMP.text = TheBrain.control.CurrentLanguageStringHolder.AllScores;
break;
case 1:
CurrentBoardStyle = 0;
LoadCurrentBoard ();
MyScoreTMP.text = TheBrain.control.CurrentLanguageStringHolder.MyScore;
break;
}
}

/// <summary>
/// Reloads the board at CurrentLeaderBoard in the current style without changing the index;
/// ChangeBoardStyle relies on this after storing the new style. The two branches differ only in the
/// fetch call.
/// </summary>
public void LoadCurrentBoard ()
{
if (CurrentBoardStyle == 0)
{
LeaderboardMainGO.SetActive(false);

switch (CurrentLeaderBoard)
{
case 0:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM1PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBPM1PName);
break;
case 1:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM2PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBPM2PName);
break;
case 2:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur1PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBSur1PName);
break;
case 3:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur2PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBSur2PName);
break;
case 4:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBTTDName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBTTDName);
break;
// Reached for an index outside 0..4: nothing is fetched, but the main object is still switched off
// and back on.
default:
break;
}

LeaderboardMainGO.SetActive(true);
}else
{
LeaderboardMainGO.SetActive(false);
switch (CurrentLeaderBoard)
{
case 0:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM1PName));

// Style 1 uses DownloadScoresAroundUser with 9 in place of DownloadScores, and every style 1
// branch in this class passes the same 9.
SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBPM1PName, 9);
break;
case 1:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM2PName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBPM2PName, 9);
break;
case 2:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur1PName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBSur1PName, 9);
break;
case 3:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur2PName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBSur2PName, 9);
break;
case 4:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBTTDName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBTTDName, 9);
break;
default:
break;
}

LeaderboardMainGO.SetActive(true);
}

}

/// <summary>
/// Each case fetches the board one step ahead, then stores that index. For example, 2 (LBSur1PName)
/// loads LBSur2PName and sets 3, while 4 wraps to LBPM1PName and 0. Style 1 walks the same cycle
/// with DownloadScoresAroundUser.
/// </summary>
public void ChangeLeaderboardUp ()
{
if (CurrentBoardStyle == 0)
{
LeaderboardMainGO.SetActive(false);
switch (CurrentLeaderBoard)
{
case 0:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM2PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBPM2PName);
CurrentLeaderBoard = 1;
break;
case 1:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur1PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBSur1PName);
CurrentLeaderBoard = 2;
break;
case 2:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur2PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBSur2PName);
CurrentLeaderBoard = 3;
break;
case 3:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBTTDName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBTTDName);
CurrentLeaderBoard = 4;
break;
case 4:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM1PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBPM1PName);
CurrentLeaderBoard = 0;
break;
default:
break;
}

LeaderboardMainGO.SetActive(true);
}else
{
LeaderboardMainGO.SetActive(false);
switch (CurrentLeaderBoard)
{
case 0:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM2PName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBPM2PName, 9);
CurrentLeaderBoard = 1;
break;
case 1:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur1PName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBSur1PName, 9);
CurrentLeaderBoard = 2;
break;
case 2:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur2PName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBSur2PName, 9);
CurrentLeaderBoard = 3;
break;
case 3:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBTTDName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBTTDName, 9);
CurrentLeaderBoard = 4;
break;
case 4:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM1PName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBPM1PName, 9);
CurrentLeaderBoard = 0;
break;
default:
break;
}

LeaderboardMainGO.SetActive(true);
}
}
/// <summary>
/// Mirror of ChangeLeaderboardUp, one step back: 1 loads LBPM1PName and sets 0, while 0 wraps to
/// LBTTDName and 4.
/// </summary>
public void ChangeLeaderboardDown ()
{
if (CurrentBoardStyle == 0)
{
LeaderboardMainGO.SetActive(false);
switch (CurrentLeaderBoard)
{
case 0:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBTTDName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBTTDName);
CurrentLeaderBoard = 4;
break;
case 1:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM1PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBPM1PName);
CurrentLeaderBoard = 0;
break;
case 2:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM2PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBPM2PName);
CurrentLeaderBoard = 1;
break;
case 3:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur1PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBSur1PName);
CurrentLeaderBoard = 2;
break;
case 4:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur2PName));

SteamLeaderboardsUI.Instance.DownloadScores(TheBrain.control.LBSur2PName);
CurrentLeaderBoard = 3;
break;
default:
break;
}

LeaderboardMainGO.SetActive(true);
}else
{
LeaderboardMainGO.SetActive(false);
switch (CurrentLeaderBoard)
{
case 0:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBTTDName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBTTDName, 9);
CurrentLeaderBoard = 4;
break;
case 1:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM1PName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBPM1PName, 9);
CurrentLeaderBoard = 0;
break;
case 2:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBPM2PName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBPM2PName, 9);
CurrentLeaderBoard = 1;
break;
case 3:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur1PName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBSur1PName, 9);
CurrentLeaderBoard = 2;
break;
case 4:
LeaderBoardScrollbar.value = 1f;
SteamLeaderboardsUI.Instance.SetLeaderboardName(TheBrain.control.FullLeaderboardName(TheBrain.control.LBSur2PName));

SteamLeaderboardsUI.Instance.DownloadScoresAroundUser(TheBrain.control.LBSur2PName, 9);
CurrentLeaderBoard = 3;
break;
default:
break;
}

LeaderboardMainGO.SetActive(true);
}
}
}}
