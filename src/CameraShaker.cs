/*
 * Shakes the object it sits on around the position captured in Awake. Shake stores intensity,
 * duration and decay, and LateUpdate offsets x and y by a random amount each frame while duration
 * stays above zero. The timed overload runs a coroutine that clears the shake after a set time.
 * Update cancels any shake while the game is paused or the game-over screen is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TelraVan;
/* Attach this script as a parent of the camera. */
namespace TelraVan
{  
    public class CameraShaker : MonoBehaviour
    {
        private void Awake()
        {
            // The rest position for the shake; LateUpdate writes StartPos back every frame when
            // not shaking, so moving this object by other means is overwritten.
            StartPos = transform.position;
        }
        private void Update()
        {
            if(TheBrain.control.IsPaused || (TheBrain.control.IsInGameOver && TheBrain.control.GameOverUIScreen.activeSelf == true))
            {
                // Zeroing the shake every frame here also cancels any shake started while paused
                // or on the game-over screen.
                Shake(Vector3.zero);
            }
        }
        public void Shake(Vector3 shakeParameters)
        {
            StopCoroutine("ShakeTheCameraCo");

            _shakeIntensity = shakeParameters.x;
            _shakeDuration = shakeParameters.y;
            _shakeDecay = shakeParameters.z;
        }
        public void Shake(float intensity, float duration, float decay)
        {
            StopCoroutine("ShakeTheCameraCo");

            _shakeIntensity = intensity;
            _shakeDuration = duration;
            _shakeDecay = decay;
        }
        public void Shake(Vector3 shakeParameters, float shakeTime)
        {   
            StopCoroutine("ShakeTheCameraCo");

            StartCoroutine(ShakeTheCameraCo(shakeParameters, shakeTime));
        }
        IEnumerator ShakeTheCameraCo(Vector3 shakeParameters, float shakeTime)
        {
            Shake(shakeParameters);

            yield return new WaitForSeconds(shakeTime);

            Shake(Vector3.zero);
        }

        protected float _shakeIntensity;
        protected float _shakeDecay;
        protected float _shakeDuration;
        
        public Vector3 StartPos;

        private void LateUpdate()
        {
            Vector3 shakePos = Vector3.zero;

            if (_shakeDuration > 0)
            {
                // The offset scales with remaining duration, so the shake fades as it decays.
                // Example: intensity 0.2, duration 1 and decay 2 start at up to 0.2 units and stop
                // after 0.5 seconds.
                shakePos = UnityEngine.Random.insideUnitSphere * _shakeIntensity * _shakeDuration;
                
                // With decay 0 the duration never falls, so the shake lasts until Shake is called
                // again.
                _shakeDuration -= _shakeDecay * Time.deltaTime;

                // Only x and y shake; z keeps its current value.
                transform.position = new Vector3(StartPos.x + shakePos.x, StartPos.y + shakePos.y, transform.position.z);
            }
            else
            {
                transform.position = StartPos;
            }
        }
    }
}
