/*
 * Binds one settings toggle, chosen by ThisToggleType, to a ZPlayerPrefs key and the matching
 * runtime setting on TheBrain.control. OnEnable shows the stored value, or writes a default when
 * the key is missing, while changeLocked blocks OnChange. OnChange then saves the new state,
 * applies it to the engine where relevant, and starts the same 0.1 s real-time select-sound lock
 * used by OnMouseOver and OnSelect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan
{
	public class VibrationToggle : AbstractUIToggle, ISelectHandler
	{
		public enum ToggleType
		{
			Vibration,
			Fullscreen,
			AF,
			VSync,
			Subtitles
		}

		Toggle thisToggle;
		bool selectLocked;
		/// <summary>
		/// True while OnEnable assigns isOn, so a change raised by that restore is not written back
		/// or applied.
		/// </summary>
		bool changeLocked;
		public BasicMenuScript mainMenuController;

		public ToggleType ThisToggleType;

		void Awake()
		{
			thisToggle = gameObject.GetComponent<Toggle>();
		}

		void OnEnable()
		{
			changeLocked = true;
			selectLocked = false;

			switch (ThisToggleType)
			{
				case ToggleType.Vibration:
					// When the key exists only the toggle is updated; _gameSettings is written
					// only in the missing-key branch.
					if (ZPlayerPrefs.HasKey("VibrationOn"))
					{
						if (ZPlayerPrefs.GetInt("VibrationOn") == 1)
						{
							thisToggle.isOn = true;
						}
						else
						{
							thisToggle.isOn = false;
						}
					}
					else
					{
						// First-run default: vibration on, saved so later enables take the other
						// branch.
						TheBrain.control._gameSettings.VibrationOn = true;
						ZPlayerPrefs.SetInt("VibrationOn", 1);
						thisToggle.isOn = true;
					}
					break;

				case ToggleType.Fullscreen:
					if (ZPlayerPrefs.HasKey("IsFullScreen"))
					{
						if (ZPlayerPrefs.GetInt("IsFullScreen") == 1)
						{
							thisToggle.isOn = true;
						}
						else
						{
							thisToggle.isOn = false;
						}
					}
					else
					{
						// Fullscreen also defaults to on, but the screen mode is not changed here;
						// only OnChange calls SetScreenResolution.
						TheBrain.control._gameSettings.IsFullScreen = true;
						ZPlayerPrefs.SetInt("IsFullScreen", 1);
						thisToggle.isOn = true;
					}
					break;

				case ToggleType.AF:
					if (ZPlayerPrefs.HasKey("AFOn"))
					{
						if (ZPlayerPrefs.GetInt("AFOn") == 1)
						{
							thisToggle.isOn = true;
						}
						else
						{
							thisToggle.isOn = false;
						}
					}
					else
					{
						// AF defaults to off in both prefs and _gameSettings.
						TheBrain.control._gameSettings.AFOn = false;
						ZPlayerPrefs.SetInt("AFOn", 0);
						thisToggle.isOn = false;
					}
					break;

				case ToggleType.VSync:
					if (ZPlayerPrefs.HasKey("VSyncOn"))
					{
						if (ZPlayerPrefs.GetInt("VSyncOn") == 1)
						{
							thisToggle.isOn = true;
						}
						else
						{
							thisToggle.isOn = false;
						}
					}
					else
					{
						// VSync defaults to off, with VSyncLevel reset to 0 alongside it.
						TheBrain.control._gameSettings.VSyncOn = false;
						TheBrain.control._gameSettings.VSyncLevel = 0;
						ZPlayerPrefs.SetInt("VSyncOn", 0);
						ZPlayerPrefs.SetInt("VSyncLevel", 0);
						thisToggle.isOn = false;
					}
					break;

				case ToggleType.Subtitles:
					if (ZPlayerPrefs.HasKey("SubsOn"))
					{
						if (ZPlayerPrefs.GetInt("SubsOn") == 1)
						{
							thisToggle.isOn = true;
						}
						else
						{
							thisToggle.isOn = false;
						}
					}
					else
					{
						// Subtitles default to off and are stored on TheBrain.control directly
						// rather than in _gameSettings.
						TheBrain.control.SubsOn = false;
						ZPlayerPrefs.SetInt("SubsOn", 0);
						thisToggle.isOn = false;
					}
					break;
			}

			changeLocked = false;
		}

		public override void OnChange()
		{
			// Changes are persisted even during the 0.1 s select lock, which only gates the
			// select sound.
			if (!changeLocked)
			{
				switch (ThisToggleType)
				{
					case ToggleType.Vibration:
						if (!thisToggle.isOn)
						{
							ZPlayerPrefs.SetInt("VibrationOn", 0);
							TheBrain.control._gameSettings.VibrationOn = false;
						}
						else
						{
							ZPlayerPrefs.SetInt("VibrationOn", 1);
							TheBrain.control._gameSettings.VibrationOn = true;
						}
						break;

					case ToggleType.Fullscreen:
						if (!thisToggle.isOn)
						{
							ZPlayerPrefs.SetInt("IsFullScreen", 0);
							// IsFullScreen is set before SetScreenResolution because
							// SetScreenResolutionCo reads it for the screen mode.
							TheBrain.control._gameSettings.IsFullScreen = false;
							SetScreenResolution();
						}
						else
						{
							ZPlayerPrefs.SetInt("IsFullScreen", 1);
							TheBrain.control._gameSettings.IsFullScreen = true;
							SetScreenResolution();
						}
						break;

					case ToggleType.AF:
						if (!thisToggle.isOn)
						{
							ZPlayerPrefs.SetInt("AFOn", 0);
							TheBrain.control._gameSettings.AFOn = false;
							QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
						}
						else
						{
							ZPlayerPrefs.SetInt("AFOn", 1);
							TheBrain.control._gameSettings.AFOn = true;
							QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
						}
						break;

					case ToggleType.VSync:
						if (!thisToggle.isOn)
						{
							ZPlayerPrefs.SetInt("VSyncOn", 0);
							ZPlayerPrefs.SetInt("VSyncLevel", 0);
							TheBrain.control._gameSettings.VSyncOn = false;
							TheBrain.control._gameSettings.VSyncLevel = 0;
							// vSyncCount 0 turns vertical sync off; the on branch uses 1, syncing
							// to every vertical blank, and VSyncLevel mirrors that count.
							QualitySettings.vSyncCount = 0;
						}
						else
						{
							ZPlayerPrefs.SetInt("VSyncOn", 1);
							ZPlayerPrefs.SetInt("VSyncLevel", 1);
							TheBrain.control._gameSettings.VSyncOn = true;
							TheBrain.control._gameSettings.VSyncLevel = 1;
							QualitySettings.vSyncCount = 1;
						}
						break;

					case ToggleType.Subtitles:
						if (!thisToggle.isOn)
						{
							ZPlayerPrefs.SetInt("SubsOn", 0);
							TheBrain.control.SubsOn = false;
						}
						else
						{
							ZPlayerPrefs.SetInt("SubsOn", 1);
							TheBrain.control.SubsOn = true;
						}
						break;
				}

				// Any change starts the select lock, so OnSelect and OnMouseOver stay silent for
				// the next 0.1 s.
				selectLocked = true;
				StopCoroutine(UnlockSelectCo());
				StartCoroutine(UnlockSelectCo());
			}
		}

		public override void OnMouseOver()
		{
			if (!selectLocked)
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
			// Besides the lock, the sound plays only when mainMenuController reports that its last
			// and current selected menu buttons differ.
			if ((!selectLocked) && (mainMenuController.LastSelectedMenuButton != mainMenuController.CurrentSelectedMenuButton))
			{
				TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);

				selectLocked = true;
				StopCoroutine(UnlockSelectCo());
				StartCoroutine(UnlockSelectCo());
			}
		}

		IEnumerator UnlockSelectCo()
		{
			yield return new WaitForSecondsRealtime(0.1f);
			selectLocked = false;
		}

		public void SetScreenResolution()
		{
			StopCoroutine(SetScreenResolutionCo());
			StartCoroutine(SetScreenResolutionCo());
		}

		IEnumerator SetScreenResolutionCo()
		{
			// Screen.SetResolution runs on the coroutine's first step, during StartCoroutine
			// itself, using the desired width and height from _gameSettings; the yield then just
			// ends it a frame later.
			Screen.SetResolution(TheBrain.control._gameSettings.DesiredScreenWidth, TheBrain.control._gameSettings.DesiredScreenHeight, TheBrain.control._gameSettings.IsFullScreen);
			yield return null;
		}
	}
}
