/*
 * Each frame, snaps this object's position to a player ship: player one's selected ship when
 * IsCoop is false, player two's when true, looked up by ship index.
 */
using UnityEngine;

namespace TelraVan
{
    public class FollowPlayerScript : MonoBehaviour
    {
        public bool IsCoop;

        void Update()
        {
            if (!IsCoop)
            {
                transform.position = TelraVan.TheBrain.control.P1ShipSelector.PlayerShipList[TelraVan.TheBrain.control.P1Ship].transform.position;

            } else
            {
                transform.position = TelraVan.TheBrain.control.P2ShipSelector.PlayerShipList[TelraVan.TheBrain.control.P2Ship].transform.position;

            }
        }
    }
}
