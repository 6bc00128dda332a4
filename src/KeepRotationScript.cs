/*
 * Resets a GameObject's world rotation to zero in whichever Unity callbacks the public flags
 * switch on, with isActive as a master switch checked on every call. Awake caches a RectTransform
 * if the object has one, and each callback writes the rotation through it or through the plain
 * Transform. Awake can also hide the object after its reset.
 */
using UnityEngine;


namespace TelraVan
{

    public class KeepRotationScript : MonoBehaviour
    {
        /// <summary>
        /// Set only in Awake, which Unity runs before OnEnable and the update callbacks, so they
        /// all see it; stays null on objects without a RectTransform.
        /// </summary>
        private RectTransform _rectTransform;

        /// <summary>
        /// Read at the start of every callback, so clearing it at runtime stops all resets without
        /// disabling the component.
        /// </summary>
        public bool isActive = true;
        public bool SetInactiveOnAwake;
        public bool SetRotationOnAwake;
        public bool SetRotationOnEnable;
        public bool SetRotationOnUpdate;
        public bool SetRotationOnLateUpdate;
        public bool SetRotationOnFixedUpdate;

        private void Awake()
        {
            if (gameObject.GetComponent<RectTransform>() != null)
            {
                _rectTransform = gameObject.GetComponent<RectTransform>();
            }

            if (isActive)
            {
                if (SetRotationOnAwake)
                {
                    if (_rectTransform != null)
                    {
                        _rectTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                }
                // This runs after the rotation reset, so the hidden object keeps its zeroed
                // rotation. Deactivating also stops Update, LateUpdate and FixedUpdate until the
                // object is shown again.
                if (SetInactiveOnAwake)
                {
                    gameObject.SetActive(false);
                }
            }
        }
        

        private void OnEnable()
        {
            if (isActive)
            {
                if (SetRotationOnEnable)
                {
                    if (_rectTransform != null)
                    {
                        _rectTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                }
            }
        }

        private void Update()
        {
            if (isActive)
            {
                if (SetRotationOnUpdate)
                {
                    if (_rectTransform != null)
                    {
                        _rectTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                }
            }
        }

        private void LateUpdate()
        {
            if (isActive)
            {
                // LateUpdate runs after every Update of the frame, so this reset overrides
                // rotations that other scripts applied in Update.
                if (SetRotationOnLateUpdate)
                {
                    if (_rectTransform != null)
                    {
                        _rectTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                }
            }
        }

        private void FixedUpdate()
        {
            if (isActive)
            {
                // FixedUpdate follows the physics timestep, so this can run zero or several times
                // in one rendered frame.
                if (SetRotationOnFixedUpdate)
                {
                    if (_rectTransform != null)
                    {
                        _rectTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                }
            }
        }
    }
}
