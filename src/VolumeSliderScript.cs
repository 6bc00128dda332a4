/*
 * Drives one volume or axis-sensitivity slider, picked by menuButtonType, for the main and pause
 * menus. OnEnable loads the stored value into the slider and refreshes the optional percentage
 * label. OnChange stores each move in ZPlayerPrefs or _dataToSave, and pushes volumes to the audio
 * mixers in decibels and the sensitivity to ControlTypeDetectScript. For SFX and voice it also
 * plays a preview sound and flags a save, limited by testCounter, which Update resets about 0.4 s
 * later, and by hasDoneInitialChange, which mutes the first change after enabling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

namespace TelraVan
{
	public class VolumeSliderScript : AbstractUISlider, ISelectHandler
	{
		public enum MenuButtonType
		{
			MainMaster,
			MainMusic,
			MainSFX,
			PauseMaster,
			PauseMusic,
			PauseSFX,
			MainVoice,
			PauseVoice,
			AxisSensitivitySlider
		}

		Slider thisSlider;
		bool selectLocked;
		/// <summary>
		/// Index 0 to 7 set in Awake from menuButtonType; AxisSensitivitySlider has no case and
		/// keeps whatever value the field holds.
		/// </summary>
		[HideInInspector]
		public int SliderNumber;
		public TextMeshProUGUI PercentageTMP;
		/// <summary>
		/// False from OnDisable until OnEnable finishes, so a change raised while the stored value
		/// is restored plays no preview.
		/// </summary>
		bool hasDoneInitialChange;
		public BasicMenuScript mainMenuScript;
		/// <summary>
		/// Preview throttle: 0 means a preview may play; OnChange starts it at Time.deltaTime and
		/// Update keeps adding until it passes 0.4 s, then zeroes it.
		/// </summary>
		float testCounter;

		public MenuButtonType menuButtonType;

		void Awake()
		{
			switch (menuButtonType)
			{
				case MenuButtonType.MainMaster:
					SliderNumber = 0;
					break;
				case MenuButtonType.MainMusic:
					SliderNumber = 1;
					break;
				case MenuButtonType.MainSFX:
					SliderNumber = 2;
					break;
				case MenuButtonType.PauseMaster:
					SliderNumber = 3;
					break;
				case MenuButtonType.PauseMusic:
					SliderNumber = 4;
					break;
				case MenuButtonType.PauseSFX:
					SliderNumber = 5;
					break;
				case MenuButtonType.MainVoice:
					SliderNumber = 6;
					break;
				case MenuButtonType.PauseVoice:
					SliderNumber = 7;
					break;
			}
			thisSlider = gameObject.GetComponent<Slider>();
		}

		void OnEnable()
		{
			selectLocked = false;

			switch (menuButtonType)
			{
				case MenuButtonType.MainMaster:
					// Main and pause sliders of the same kind share one pref key, so both show the
					// same saved level; a missing key leaves the slider at its current value.
					if (ZPlayerPrefs.HasKey("MasterVol"))
					{
						thisSlider.value = ZPlayerPrefs.GetFloat("MasterVol");
					}
					break;

				case MenuButtonType.MainMusic:
					if (ZPlayerPrefs.HasKey("MusicVol"))
					{
						thisSlider.value = ZPlayerPrefs.GetFloat("MusicVol");
					}
					break;

				case MenuButtonType.MainSFX:
					if (ZPlayerPrefs.HasKey("SFXVol"))
					{
						thisSlider.value = ZPlayerPrefs.GetFloat("SFXVol");
					}
					break;

				case MenuButtonType.PauseMaster:
					if (ZPlayerPrefs.HasKey("MasterVol"))
					{
						thisSlider.value = ZPlayerPrefs.GetFloat("MasterVol");
					}
					break;

				case MenuButtonType.PauseMusic:
					if (ZPlayerPrefs.HasKey("MusicVol"))
					{
						thisSlider.value = ZPlayerPrefs.GetFloat("MusicVol");
					}
					break;

				case MenuButtonType.PauseSFX:
					if (ZPlayerPrefs.HasKey("SFXVol"))
					{
						thisSlider.value = ZPlayerPrefs.GetFloat("SFXVol");
					}
					break;

				case MenuButtonType.MainVoice:
					// Voice volume comes from _dataToSave, not ZPlayerPrefs, and is read without a
					// presence check.
					thisSlider.value = TheBrain.control._dataToSave.VoiceVolume;
					break;

				case MenuButtonType.PauseVoice:
					thisSlider.value = TheBrain.control._dataToSave.VoiceVolume;
					break;

				case MenuButtonType.AxisSensitivitySlider:
					// The key is spelled AxisSensitivty in both the read and the write, and the
					// two must stay matched.
					if (ZPlayerPrefs.HasKey("AxisSensitivty"))
					{
						thisSlider.value = ZPlayerPrefs.GetFloat("AxisSensitivty");
					}
					break;
			}

			if (PercentageTMP != null)
			{
				CalculatePercentageText();
			}
			hasDoneInitialChange = true;
		}

		void OnDisable()
		{
			hasDoneInitialChange = false;
		}

		void Update()
		{
			// Hack to stop the little noise happening when pressing quit on the pause menu or changing the volume.
			if (testCounter > 0)
			{
				testCounter += Time.deltaTime;
				// At 60 fps deltaTime is about 0.0167, so the counter passes 0.4 after roughly 24
				// frames and the next SFX or voice change may preview again.
				if (testCounter > 0.4f)
				{
					testCounter = 0;
				}
			}
		}

		public void OnChange()
		{
			switch (menuButtonType)
			{
				case MenuButtonType.MainMaster:
					ZPlayerPrefs.SetFloat("MasterVol", thisSlider.value);
					// The value is written first and read back from prefs, then converted from
					// linear to decibels for the mixer's exposed MasterVolume parameter.
					TheBrain.control.MasterMixer.SetFloat("MasterVolume", LongTermMemory.longTermMemory.LinearToDecibel(ZPlayerPrefs.GetFloat("MasterVol")));
					break;

				case MenuButtonType.MainMusic:
					ZPlayerPrefs.SetFloat("MusicVol", thisSlider.value);
					TheBrain.control.MusicMixer.SetFloat("MusicVolume", LongTermMemory.longTermMemory.LinearToDecibel(ZPlayerPrefs.GetFloat("MusicVol")));
					break;

				case MenuButtonType.MainSFX:
					ZPlayerPrefs.SetFloat("SFXVol", thisSlider.value);
					TheBrain.control.SFXMixer.SetFloat("SFXVolume", LongTermMemory.longTermMemory.LinearToDecibel(ZPlayerPrefs.GetFloat("SFXVol")));
					// Unlike master and music, an SFX move previews an explosion sound at HighVol
					// and flags mainMenuScript to save, but only when the throttle is idle; the
					// save flag is raised only alongside the sound.
					if (hasDoneInitialChange)
					{
						if (testCounter == 0)
						{
							TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.SoundFXHolder.EnemyExplode1AC, transform, 1f, TheBrain.control.HighVol);
							testCounter += Time.deltaTime;
							if (mainMenuScript != null)
							{
								mainMenuScript.NeedsToSave = true;
							}
						}
					}
					else
					{
						// The first change after enabling only arms hasDoneInitialChange, with no
						// sound or save flag.
						hasDoneInitialChange = true;
					}
					break;

				case MenuButtonType.PauseMaster:
					ZPlayerPrefs.SetFloat("MasterVol", thisSlider.value);
					TheBrain.control.MasterMixer.SetFloat("MasterVolume", LongTermMemory.longTermMemory.LinearToDecibel(ZPlayerPrefs.GetFloat("MasterVol")));
					break;

				case MenuButtonType.PauseMusic:
					ZPlayerPrefs.SetFloat("MusicVol", thisSlider.value);
					TheBrain.control.MusicMixer.SetFloat("MusicVolume", LongTermMemory.longTermMemory.LinearToDecibel(ZPlayerPrefs.GetFloat("MusicVol")));
					break;

				case MenuButtonType.PauseSFX:
					ZPlayerPrefs.SetFloat("SFXVol", thisSlider.value);
					TheBrain.control.SFXMixer.SetFloat("SFXVolume", LongTermMemory.longTermMemory.LinearToDecibel(ZPlayerPrefs.GetFloat("SFXVol")));
					if (hasDoneInitialChange)
					{
						if (testCounter == 0)
						{
							TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.SoundFXHolder.EnemyExplode1AC, transform, 1f, TheBrain.control.HighVol);
							testCounter += Time.deltaTime;
							if (mainMenuScript != null)
							{
								mainMenuScript.NeedsToSave = true;
							}
						}
					}
					else
					{
						hasDoneInitialChange = true;
					}
					break;

				case MenuButtonType.MainVoice:
					TheBrain.control._dataToSave.VoiceVolume = thisSlider.value;
					if (hasDoneInitialChange)
					{
						if (testCounter == 0)
						{
							// A P1Voice above 0 previews player one's chosen voice; otherwise the
							// UKFemaleVoiceHolder greeting plays, at the new VoiceVolume.
							if (TheBrain.control._dataToSave.P1Voice > 0)
							{
								TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.P1VoiceFXHolder.HelloVoice, transform, 1f, TheBrain.control._dataToSave.VoiceVolume);
							}
							else
							{
								TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.UKFemaleVoiceHolder.HelloVoice, transform, 1f, TheBrain.control._dataToSave.VoiceVolume);
							}
							testCounter += Time.deltaTime;
							if (mainMenuScript != null)
							{
								mainMenuScript.NeedsToSave = true;
							}
						}
					}
					else
					{
						hasDoneInitialChange = true;
					}
					break;

				case MenuButtonType.PauseVoice:
					TheBrain.control._dataToSave.VoiceVolume = thisSlider.value;
					if (hasDoneInitialChange)
					{
						if (testCounter == 0)
						{
							if (TheBrain.control._dataToSave.P1Voice > 0)
							{
								TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.P1VoiceFXHolder.HelloVoice, transform, 1f, TheBrain.control._dataToSave.VoiceVolume);
							}
							else
							{
								TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.UKFemaleVoiceHolder.HelloVoice, transform, 1f, TheBrain.control._dataToSave.VoiceVolume);
							}
							testCounter += Time.deltaTime;
							// The pause voice slider flags the save on PersistentUICanvasScript
							// instead of mainMenuScript, without a null check.
							PersistentUICanvasScript.persistentUICanvas.NeedsToSave = true;
						}
					}
					else
					{
						hasDoneInitialChange = true;
					}
					break;

				case MenuButtonType.AxisSensitivitySlider:
					ZPlayerPrefs.SetFloat("AxisSensitivty", thisSlider.value);
					// Sensitivity is applied live to the controller detector as well as saved.
					ControlTypeDetectScript.controlDetectStatic.AxisSensitivity = thisSlider.value;
					break;
			}

			if (PercentageTMP != null)
			{
				CalculatePercentageText();
			}
		}

		void CalculatePercentageText()
		{
			if (menuButtonType != MenuButtonType.AxisSensitivitySlider)
			{
				// Volumes show as rounded percentages, e.g. 0.756 gives 76%; sensitivity shows the
				// raw value to two decimals, e.g. 1.5 gives 1.50.
				PercentageTMP.text = (thisSlider.value * 100).ToString("F0") + "%";
			}
			else
			{
				PercentageTMP.text = (thisSlider.value).ToString("F2");
			}
		}

		public override void OnMouseOver()
		{
			// Hover always plays the selection sound, ignoring selectLocked, then locks so an
			// OnSelect within 0.1 s of real time stays silent.
			base.OnMouseOver();
			TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);

			selectLocked = true;
			StopCoroutine(UnlockSelectCo());
			StartCoroutine(UnlockSelectCo());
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
			yield return new WaitForSecondsRealtime(0.1f);
			selectLocked = false;
		}
	}
}
