/*
 * Keeps the first PersistentUICamera alive across scene loads and destroys any later copy, so a
 * single UI camera persists through scene changes.
 */
using UnityEngine;

namespace TelraVan
{
    public class PersistentUICamera : MonoBehaviour
    {
        [HideInInspector] public static PersistentUICamera persistentUICamera;
        private void Awake()
        {
            if (persistentUICamera == null)
            {
                DontDestroyOnLoad(this.gameObject);
                persistentUICamera = this;
            }
            else if (persistentUICamera != this)
            {
                Destroy(this.gameObject);
            }
        }

    }
}
