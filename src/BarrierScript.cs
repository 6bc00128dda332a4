using UnityEngine;
using UnityEngine.UI;

namespace TelraVan
{
    ////////////////////////////////////////////////////////////////////
    // For the barriers around the player in the Main Menu
    ////////////////////////////////////////////////////////////////////
    public class BarrierScript : MonoBehaviour
    {
        // Whether or not this is a shield for P1 or enemies
        public bool IsEnemyShield;
        
        /////////////////////////////////////////////////////////////////
        // Tell the Ship Selector that the player hit something
        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject.tag == "Player1")
            {
                // The hit is sent to the ship selector of the player who touched the barrier.
                TheBrain.control.P1ShipSelector.DamageToDestroy();
            }

            else if (collision.gameObject.tag == "Player2")
            {
                TheBrain.control.P2ShipSelector.DamageToDestroy();
            }
        }
    }
}
