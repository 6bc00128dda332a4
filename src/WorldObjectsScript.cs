/*
 * Keeps the first WorldObjectsScript alive across scene loads as the static instance and destroys
 * the GameObject of any later duplicate.
 */
using UnityEngine;

namespace TelraVan
{
	public class WorldObjectsScript : MonoBehaviour
	{
		[HideInInspector]
		public static WorldObjectsScript worldObjectsStatic;

		void Awake()
		{
			if (worldObjectsStatic == null)
			{
				DontDestroyOnLoad(gameObject);
				worldObjectsStatic = this;
			}
			else if (worldObjectsStatic != this)
			{
				Destroy(gameObject);
			}
		}
	}
}
