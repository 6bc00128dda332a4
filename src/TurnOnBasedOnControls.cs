/*
 * Shows the one prompt GameObject that matches a controller type read from the static
 * ControlTypeDetectScript instance, and hides the rest. OnEnable picks once, and Update repeats it
 * every frame while UseUpdate is true. SetGOBasedOnContType chooses which detected type to follow,
 * and SwitchContType toggles the objects.
 */
using UnityEngine;

namespace TelraVan
{
	public class TurnOnBasedOnControls : MonoBehaviour
	{
		public bool CoopControls;
		public bool NextControllerNotInUse;
		public GameObject KeysGO;
		public GameObject XboxGO;
		public GameObject PS4GO;
		public GameObject MouseGO;
		public GameObject SwitchGO;
		/// <summary>
		/// When true, the keyboard type hides KeysGO, so KeysGO only shows for the mouse type when
		/// the mouse is not treated separately.
		/// </summary>
		public bool OnlyChangeKeysGOWithMouse;
		/// <summary>
		/// When true, the mouse type shows MouseGO instead of KeysGO.
		/// </summary>
		public bool TreatMouseSeparatelyFromKeys;
		public bool UseUpdate = true;

		void OnEnable()
		{
			SetGOBasedOnContType();
		}

		void Update()
		{
			if (UseUpdate)
			{
				SetGOBasedOnContType();
			}
		}

		void SetGOBasedOnContType()
		{
			// NextControllerNotInUse takes priority over CoopControls; otherwise CoopControls
			// picks the co-op player's type over the active controller type.
			if (NextControllerNotInUse)
			{
				SwitchContType(ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType);
			} else
			{
				if (!CoopControls)
				{
					SwitchContType(ControlTypeDetectScript.controlDetectStatic._activeControllerType);
				}
				else
				{
					SwitchContType(ControlTypeDetectScript.controlDetectStatic._coopPlayerContType);
				}
			}
		}

		void SwitchContType(ControlTypeDetectScript.CurrentControllerType controlType)
		{
			// KeysGO, PS4GO and XboxGO are used without null checks and must be assigned; SwitchGO
			// and MouseGO may be left empty.
			switch (controlType)
			{
				case ControlTypeDetectScript.CurrentControllerType.keys:
					if (!OnlyChangeKeysGOWithMouse)
					{
						KeysGO.SetActive(true);
					}
					else
					{
						KeysGO.SetActive(false);
					}
					PS4GO.SetActive(false);
					XboxGO.SetActive(false);
					if (SwitchGO != null)
					{
						SwitchGO.SetActive(false);
					}
					if (MouseGO != null)
					{
						MouseGO.SetActive(false);
					}
					break;

				case ControlTypeDetectScript.CurrentControllerType.mouse:
					if (!TreatMouseSeparatelyFromKeys)
					{
						KeysGO.SetActive(true);
						PS4GO.SetActive(false);
						XboxGO.SetActive(false);
						if (SwitchGO != null)
						{
							SwitchGO.SetActive(false);
						}
						if (MouseGO != null)
						{
							MouseGO.SetActive(false);
						}
					}
					else
					{
						KeysGO.SetActive(false);
						PS4GO.SetActive(false);
						XboxGO.SetActive(false);
						if (SwitchGO != null)
						{
							SwitchGO.SetActive(false);
						}
						if (MouseGO != null)
						{
							MouseGO.SetActive(true);
						}
					}
					break;

				case ControlTypeDetectScript.CurrentControllerType.ps4:
					KeysGO.SetActive(false);
					PS4GO.SetActive(true);
					XboxGO.SetActive(false);
					if (SwitchGO != null)
					{
						SwitchGO.SetActive(false);
					}
					if (MouseGO != null)
					{
						MouseGO.SetActive(false);
					}
					break;

				// Without a SwitchGO the Xbox prompt stands in, so XboxGO is hidden first and then
				// shown again in the else branch.
				case ControlTypeDetectScript.CurrentControllerType.nintendoSwitch:
					KeysGO.SetActive(false);
					PS4GO.SetActive(false);
					XboxGO.SetActive(false);
					if (SwitchGO != null)
					{
						SwitchGO.SetActive(true);
					}
					else
					{
						XboxGO.SetActive(true);
					}
					if (MouseGO != null)
					{
						MouseGO.SetActive(false);
					}
					break;

				case ControlTypeDetectScript.CurrentControllerType.xbox:
					KeysGO.SetActive(false);
					PS4GO.SetActive(false);
					XboxGO.SetActive(true);
					if (SwitchGO != null)
					{
						SwitchGO.SetActive(false);
					}
					if (MouseGO != null)
					{
						MouseGO.SetActive(false);
					}
					break;

				// Any other gamepad reuses the Xbox prompts.
				case ControlTypeDetectScript.CurrentControllerType.otherJoypad:
					KeysGO.SetActive(false);
					PS4GO.SetActive(false);
					XboxGO.SetActive(true);
					if (SwitchGO != null)
					{
						SwitchGO.SetActive(false);
					}
					if (MouseGO != null)
					{
						MouseGO.SetActive(false);
					}
					break;
				// An unlisted type leaves every object as it was.
				default:
					break;
			}
		}
	}
}
