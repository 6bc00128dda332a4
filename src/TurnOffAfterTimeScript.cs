/*
 * Turns its GameObject off WaitTime seconds after each enable, or at once when TurnOffNow is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TelraVan
{
	public class TurnOffAfterTimeScript : MonoBehaviour
	{
		void OnEnable()
		{
			if (TurnOffNow)
			{
				gameObject.SetActive(false);
			} else
			{
				// Drops any countdown left from an earlier enable so only one runs at a time.
				StopAllCoroutines();
				StartCoroutine(TurnOffAfterTimeCo());
			}
		}

		IEnumerator TurnOffAfterTimeCo()
		{
			yield return new WaitForSeconds(WaitTime);
			gameObject.SetActive(false);
		}
		public float WaitTime = 30;
		public bool TurnOffNow;
	}
}
