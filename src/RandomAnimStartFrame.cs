/*
 * Staggers animations: on Start, and on each enable when UseOnEnable is set, it optionally gives
 * the Animator a random speed between MinSpeed and MaxSpeed, then plays the named state on the
 * given layer at a random normalised time from 0 to 1, after checking a clip of that name exists.
 */
using UnityEngine;

namespace TelraVan
{
	public class RandomAnimStartFrame : MonoBehaviour
	{
		private Animator thisAnimator;

		public string AnimationName  = "";

		public int AnimationLayer = 0;

		public bool RandomiseSpeed = false;

		public float MaxSpeed = 1f;

		public float MinSpeed = 0.8f;

		public bool UseOnEnable = false;


		void Awake () 
		{
			if (thisAnimator == null)
				thisAnimator = gameObject.GetComponent<Animator>();
		}


		void Start () 
		{
			RandomisedStartFrame();		
		}

		void OnEnable()
		{
			if (UseOnEnable)
				RandomisedStartFrame();		
		}
	
		void RandomisedStartFrame()
		{
			// Randomise speed
			if (RandomiseSpeed == true)
			{
				thisAnimator.speed = Random.Range(MinSpeed, MaxSpeed);
			}

            // An empty or null name still gets the speed change above but skips the random jump.
            if (AnimationName == "" || AnimationName == null)
				return;

			bool hasAnimation = false;
			// check animator has animation in animation clips
			foreach (AnimationClip A in thisAnimator.runtimeAnimatorController.animationClips)
			{
				if (A.name == AnimationName)
				{
					hasAnimation = true;
				}
			}
			// An unknown name is logged and the animation left as it was.
			if (hasAnimation == false)
			{
				Debug.Log("2. No AnimationName: " + AnimationName + " on Animator Layer: " + AnimationLayer + " for GameObject: " + this.gameObject.name);
				return;
			}

			// Randomise random start time
			float startTime = Random.Range (0f, 1f);

			thisAnimator.Play(AnimationName, AnimationLayer, startTime);
		}
	}
}
