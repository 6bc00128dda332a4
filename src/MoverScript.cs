/*
 * Moves a transform along its own up axis every frame. The speed is picked once at random between
 * MinSpeed and MaxSpeed, then scaled by frame time and the shared game speed. The transform can
 * also snap back to the local position captured in Awake when the component is enabled or
 * disabled.
 */
using UnityEngine;

namespace TelraVan
{
    public class MoverScript : MonoBehaviour
    {
        public Transform MovementTransform;

        public float MinSpeed = 1f;
        public float MaxSpeed = 4f;
        private float currentSpeed;

        public bool ResetPosOnEnable;
        public bool ResetPosOnDisable;
        private Vector3 StartPos;
        void Awake()
        {
            if (MovementTransform == null)
            {
                MovementTransform = this.gameObject.GetComponent<Transform>();
            }

            // Float Random.Range includes both ends, so each instance keeps one fixed speed for
            // its life, for example 2.7 when the range is 1 to 4.
            currentSpeed = Random.Range(MinSpeed, MaxSpeed);

            StartPos = MovementTransform.localPosition;
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        private void OnEnable()
        {
            if (ResetPosOnEnable)
            {
                MovementTransform.localPosition = StartPos;
            }
        }

        private void OnDisable()
        {
            if (ResetPosOnDisable)
            {
                MovementTransform.localPosition = StartPos;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Translate defaults to local space, so movement follows the object's own up axis, and
            // a CurrentGameSpeed of 0 freezes it in place.
            MovementTransform.Translate(Vector3.up * Time.deltaTime * currentSpeed * TheBrain.control.CurrentGameSpeed);
        }
    }
}
