/*
 * Backs one save slot entry: Start finds the MainMenuControllerScript, and a right-click over the
 * slot with mouse control active asks it to open the delete confirmation for this slot, then
 * resets the cursor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

namespace TelraVan
{
	public class SaveHolderScript : MonoBehaviour
	{
		public Image SaveImage;

		public Image CurrentSaveImage;

		public TextMeshProUGUI SaveInfoTMP;

		public TextMeshProUGUI SaveLevelDetailsTMP;
		
		public TextMeshProUGUI SaveProgressTMP;

		// This is the save slot number
		public int SaveNumber;

		MainMenuControllerScript mainMenuController;


		public void Start()
		{
			mainMenuController = FindObjectOfType<MainMenuControllerScript>();
		}

		public void OnMouseOver()
		{
			// GetMouseButtonDown is true only on the frame the right button goes down, so holding
			// it opens the panel once.
			if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse && Input.GetMouseButtonDown(1))
			{
				mainMenuController.OpenDeleteYesNoPanel(gameObject.GetComponent<SaveHolderScript>());
                Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
			}
		}
	}
}
