/*
 * Handles a main-menu button that either opens a Twitter tweet page prefilled with the game-over
 * score or, in the Steam build only, opens the Steam leaderboard screen. A selectLocked flag,
 * cleared by UnlockSelectCo 0.1 s of real time later, stops hover and select from playing the
 * selection sound twice in quick succession.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan
{
	public class TwitterButtonScript : AbstractUIButton, ISelectHandler
	{
		public BasicMenuScript mainMenuScript;
		public bool IsTwitterButton = true;
		Button thisButton;
		bool selectLocked;

		const string TWITTER_TWEET_ADDRESS = "https://twitter.com/intent/tweet";

		void Awake()
		{
			thisButton = gameObject.GetComponent<Button>();
		}

		void OnEnable()
		{
			selectLocked = false;
		}

		public override void OnClick()
		{
			if (IsTwitterButton)
			{
				TweetScore();
			}
			else
			{
				// Outside the Steam build the leaderboard button does nothing on click.
				if (TheBrain.control.IsSteamVersion)
				{
					TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.HighVol);
					OpenSteamLeaderboards();
				}
			}
		}

		void OpenSteamLeaderboards()
		{
			if (!selectLocked)
			{
				TheBrain.control.SteamLBScreenGO.SetActive(true);
				mainMenuScript.MakeMenuButtonsNotInteractable();

				Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);

				EventSystem.current.SetSelectedGameObject(null);
				EventSystem.current.SetSelectedGameObject(null);

				// Locking here keeps a select event on newly focused UI within 0.1 s from playing
				// the selection sound.
				selectLocked = true;
				StopCoroutine(UnlockSelectCo());
				StartCoroutine(UnlockSelectCo());
			}
		}

		void TweetScore()
		{
			// The message is the pre-score text, the score, the post-score text, a newline, the
			// store page URL and the hashtags, URL-escaped as one text query parameter.
			Application.OpenURL(TWITTER_TWEET_ADDRESS +
				"?text=" + WWW.EscapeURL(TheBrain.control.CurrentLanguageStringHolder.TweetPreScore + " " + TheBrain.control.GameOverScore + ". " + TheBrain.control.CurrentLanguageStringHolder.TweetPostScore + "\n" + TheBrain.control.SteamAppPageURL + " " + TheBrain.control.CurrentLanguageStringHolder.TweetHashTags));
		}

		public override void OnMouseOver()
		{
			if (thisButton.interactable && !selectLocked)
			{
				base.OnMouseOver();
				TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);

				selectLocked = true;
				StopCoroutine(UnlockSelectCo());
				StartCoroutine(UnlockSelectCo());
			}
		}

		public void OnSelect(BaseEventData eventData)
		{
			if (!selectLocked)
			{
				TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);

				selectLocked = true;
				StopCoroutine(UnlockSelectCo());
				StartCoroutine(UnlockSelectCo());
			}
		}

		IEnumerator UnlockSelectCo()
		{
			// A realtime wait, so the unlock still happens when Time.timeScale is 0.
			yield return new WaitForSecondsRealtime(0.1f);
			selectLocked = false;
		}
	}
}
