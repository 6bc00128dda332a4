/*
 * A menu button that plays shared start-menu sounds: the pressed clip on click, and the selected
 * clip on mouse-over or selection. A 0.1 s lock keeps an OnSelect that follows a mouse-over or an
 * earlier selection silent.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TelraVan
{public class MageBasicButtonScript : AbstractUIButton, ISelectHandler, IEventSystemHandler
{
public bool isCoopButton = false;

Button thisButton;
bool selectLocked = false;
private bool JustChangedMenuButton = false;

void Awake ()
{
// Requires a Button on the same GameObject, since OnMouseOver and OnMouseExit read its
// interactable flag.
thisButton = this.gameObject.GetComponent<Button>();
}

public override void Start ()
{
base.Start ();
}

void OnEnable ()
{
// Cleared on enable because a coroutine waiting to clear it stops when the object is deactivated.
selectLocked = false;
JustChangedMenuButton = false;
}

public override void OnClick()
{
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.MidVol);
}

public override void OnMouseOver()
{
// Non-interactable buttons skip both the base hover handling and the sound.
if (thisButton.interactable == false)
{
return;
}
base.OnMouseOver ();
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
// Mouse-over plays its sound regardless of the lock but sets it, so an OnSelect within the next
// 0.1 s plays nothing.
selectLocked = true;
StopCoroutine (UnlockSelectCo ());
StartCoroutine (UnlockSelectCo ());
}

public void OnSelect(BaseEventData eventData)
{
if (selectLocked == false)
{
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
selectLocked = true;
StopCoroutine (UnlockSelectCo ());
StartCoroutine (UnlockSelectCo ());
}
}

public override void OnMouseExit ()
{
if (thisButton.interactable == false)
{
return;
}
base.OnMouseExit ();
}

IEnumerator UnlockSelectCo ()
{
yield return new WaitForSecondsRealtime(0.1f);
selectLocked = false;
}

public IEnumerator ChangeMenuButtonCo ()
{
yield return new WaitForSecondsRealtime(0.2f);
JustChangedMenuButton = false;
}
}}
