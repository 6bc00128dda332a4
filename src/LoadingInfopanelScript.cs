/*
 * Sets up a loading info panel. On each enable it shows one random hint child and copies the saved
 * key-map strings into the key labels held by TheBrain.control. Each frame it then shows or hides
 * seven key-display objects, based on the active controller type and whether keys were redefined.
 */
using System;
using LapinerTools.Steam.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TelraVan
{public class LoadingInfopanelScript : MonoBehaviour
{
public Transform HintsTransformListHolder;
bool wasMouseOrKeysLastFrame = false;

void OnEnable ()
{
// With no children the hint step is skipped, since Random.Range would have no valid index to
// return.
if (HintsTransformListHolder.childCount > 0)
{
foreach (Transform child in HintsTransformListHolder)
{
child.gameObject.SetActive (false);
}
// Integer Random.Range excludes the upper bound, so with 3 children WhichHint is 0, 1 or 2. All
// children were hidden just before, so exactly one is left visible.
int WhichHint = UnityEngine.Random.Range (0, HintsTransformListHolder.childCount);
HintsTransformListHolder.GetChild (WhichHint).gameObject.SetActive (true);
}

wasMouseOrKeysLastFrame = false;

// Seventeen labels, one per saved key-map string: first and second entries for each of seven
// actions, plus three for Rewards.
TheBrain.control.Left1PTMP.text = TheBrain.control._keyMapDataToSave.Left1;
TheBrain.control.Left2PTMP.text = TheBrain.control._keyMapDataToSave.Left2;
TheBrain.control.Right1PTMP.text = TheBrain.control._keyMapDataToSave.Right1;
TheBrain.control.Right2PTMP.text = TheBrain.control._keyMapDataToSave.Right2;
TheBrain.control.Shoot1PTMP.text = TheBrain.control._keyMapDataToSave.Shoot1;
TheBrain.control.Shoot2PTMP.text = TheBrain.control._keyMapDataToSave.Shoot2;
TheBrain.control.Boost1PTMP.text = TheBrain.control._keyMapDataToSave.Boost1;
TheBrain.control.Boost2PTMP.text = TheBrain.control._keyMapDataToSave.Boost2;
TheBrain.control.Brake1PTMP.text = TheBrain.control._keyMapDataToSave.Brake1;
TheBrain.control.Brake2PTMP.text = TheBrain.control._keyMapDataToSave.Brake2;
TheBrain.control.Bomb1PTMP.text = TheBrain.control._keyMapDataToSave.Bomb1;
TheBrain.control.Bomb2PTMP.text = TheBrain.control._keyMapDataToSave.Bomb2;
TheBrain.control.Punish1PTMP.text = TheBrain.control._keyMapDataToSave.Punish1;
TheBrain.control.Punish2PTMP.text = TheBrain.control._keyMapDataToSave.Punish2;
TheBrain.control.Rewards1PTMP.text = TheBrain.control._keyMapDataToSave.Rewards1;
TheBrain.control.Rewards2PTMP.text = TheBrain.control._keyMapDataToSave.Rewards2;
TheBrain.control.Rewards3PTMP.text = TheBrain.control._keyMapDataToSave.Rewards3;
}

/// <summary>
/// Re-applied every frame, so the objects follow a controller switch while the panel stays open.
/// </summary>
void Update ()
{
Debug.Log("IN1");
if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse || ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.keys)
{
Debug.Log("IN2");
// For mouse or keyboard, the seven objects are shown exactly when KeysAreRedefined is true.
if (ControlTypeDetectScript.controlDetectStatic.KeysAreRedefined == true)
{
Debug.Log("IN3");
TheBrain.control.RKGOSteering.SetActive(true);
TheBrain.control.RKGOBoost.SetActive(true);
TheBrain.control.RKGOBrake.SetActive(true);
TheBrain.control.RKGOShoot.SetActive(true);
TheBrain.control.RKGOBomb.SetActive(true);
TheBrain.control.RKGOPunish.SetActive(true);
TheBrain.control.RKGORewards.SetActive(true);
}else
{
Debug.Log("IN3");
TheBrain.control.RKGOSteering.SetActive(false);
TheBrain.control.RKGOBoost.SetActive(false);
TheBrain.control.RKGOBrake.SetActive(false);
TheBrain.control.RKGOShoot.SetActive(false);
TheBrain.control.RKGOBomb.SetActive(false);
TheBrain.control.RKGOPunish.SetActive(false);
TheBrain.control.RKGORewards.SetActive(false);
}
}else
{
Debug.Log("IN5");
// Any other controller type only hides the objects when keys are redefined; otherwise they keep
// whatever state they already had.
if (ControlTypeDetectScript.controlDetectStatic.KeysAreRedefined == true)
{
Debug.Log("IN6");
TheBrain.control.RKGOSteering.SetActive(false);
TheBrain.control.RKGOBoost.SetActive(false);
TheBrain.control.RKGOBrake.SetActive(false);
TheBrain.control.RKGOShoot.SetActive(false);
TheBrain.control.RKGOBomb.SetActive(false);
TheBrain.control.RKGOPunish.SetActive(false);
TheBrain.control.RKGORewards.SetActive(false);
}
}
}
}}
