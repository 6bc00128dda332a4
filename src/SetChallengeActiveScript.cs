/*
 * On each enable, hides every child of the holder, itself by default, then shows only the child
 * indexed by TheBrain's current challenge number.
 */
using UnityEngine;

namespace TelraVan
{
	public class SetChallengeActiveScript : MonoBehaviour
	{
		public Transform ChallengeHolderTrans;
		private void Awake()
		{
			if(ChallengeHolderTrans ==  null)
			{
				ChallengeHolderTrans = transform;
			}
		}

		private void OnEnable()
		{
			foreach(Transform ChildTrans in ChallengeHolderTrans)
			{
				ChildTrans.gameObject.SetActive(false);
			}

			ChallengeHolderTrans.GetChild(TheBrain.control.CurrentChallengeNumber()).gameObject.SetActive(true);
		}
	}
}
