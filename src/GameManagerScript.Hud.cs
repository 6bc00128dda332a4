/*
 * Refreshes the player HUD from state on the shared TheBrain.control object: the bomb-stock icons,
 * the shield icon and a fill bar driven by each ship's accel/decel timers. CheckHUD reads
 * ControlTypeDetectScript.controlDetectStatic.isCoop to choose between a solo layout and a co-op
 * layout, and hides or shows the player-two HUD holder to match. It then writes each icon's alpha
 * directly. Having an item shows as alpha 0.8 and lacking it as 0.2, with the image's existing RGB
 * kept. Because every touched value is written on each call, the result does not depend on what an
 * earlier call left behind.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

namespace TelraVan
{
    public partial class GameManagerScript : MonoBehaviour
    {
        /// <summary>
        /// Returns nothing; its only output is the colour, alpha and fill of the HUD images it
        /// writes. Each call reads the current bomb count, shield flag and timers fresh, so calling
        /// it again after any change brings the display up to date. It needs P1ShipSelector to be
        /// set, and P2ShipSelector as well in co-op. P1Ship and P2Ship must also be valid indices
        /// into PlayerShipList, or the list access throws.
        /// </summary>
        public void CheckHUD()
        {
            // Solo branch: only player one's widgets are updated. Player two's images keep
            // whatever alpha they last had, hidden under the inactive holder.
            if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
            {
                // Deactivating the holder hides the whole player-two HUD subtree, children
                // included, without changing any of their values.
                TheBrain.control.P2HudHolder.SetActive(false);

                // BigBombNumber lights that many icons from the first onward. For example, 2 gives
                // icon1 and icon2 at 0.8 and icon3 at 0.2. Only 0 to 3 are mapped; any other
                // value, negative or above 3, falls to default and dims all three, so a count of 4
                // shows as empty rather than full.
                switch (TheBrain.control.P1ShipSelector.BigBombNumber)
                {
                    case 0:
                        // Each assignment rebuilds the colour from the image's own r, g and b, so
                        // only alpha changes and the image's current tint is preserved.
                        TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, 0.2f);
                        TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, 0.2f);
                        TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, 0.2f);
                        break;
                    // One bomb: only the first icon is bright.
                    case 1:
                        TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, 0.8f);
                        TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, 0.2f);
                        TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, 0.2f);
                        break;
                    case 2:
                        TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, 0.8f);
                        TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, 0.8f);
                        TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, 0.2f);
                        break;
                    // Three bombs: all icons bright, the most this mapping can show.
                    case 3:
                        TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, 0.8f);
                        TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, 0.8f);
                        TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, 0.8f);
                        break;
                    // Fallback for unmapped counts, identical to case 0.
                    default:
                        TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, 0.2f);
                        TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, 0.2f);
                        TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, 0.2f);
                        break;
                }

                // The shield icon is binary: 0.8 when HasShield is true, 0.2 otherwise.
                if (TheBrain.control.P1ShipSelector.HasShield)
                {
                    TheBrain.control.P1ShieldImage.color = new Color(TheBrain.control.P1ShieldImage.color.r, TheBrain.control.P1ShieldImage.color.g, TheBrain.control.P1ShieldImage.color.b, 0.8f);
                }
                else
                {
                    TheBrain.control.P1ShieldImage.color = new Color(TheBrain.control.P1ShieldImage.color.r, TheBrain.control.P1ShieldImage.color.g, TheBrain.control.P1ShieldImage.color.b, 0.2f);
                }

                // While CurrentAccelDeclWaitTimer is above zero, the bar shows solid red at full
                // length whatever the current timer holds. Only zero or a negative value switches
                // it to the ratio display below.
                if (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CurrentAccelDeclWaitTimer > 0)
                {
                    // Color.red is assigned first and read back on the next line, so the whole
                    // colour is replaced before alpha is set to 0.6. Swapping the two lines would
                    // leave the bar opaque red, because Color.red carries alpha 1.
                    TheBrain.control.P1BBFillImage.color = Color.red;
                    TheBrain.control.P1BBFillImage.color = new Color(TheBrain.control.P1BBFillImage.color.r, TheBrain.control.P1BBFillImage.color.g, TheBrain.control.P1BBFillImage.color.b, 0.6f);
                    // A fill of 1 draws the full bar, so the red state is always the same length.
                    TheBrain.control.P1BBFillImage.fillAmount = 1;
                }
                else
                {
                    // Same two-step as the red case: take PlayerOneColour's RGB, then force alpha
                    // to 0.6, so any alpha stored in PlayerOneColour is ignored.
                    TheBrain.control.P1BBFillImage.color = TheBrain.control.PlayerOneColour;
                    TheBrain.control.P1BBFillImage.color = new Color(TheBrain.control.P1BBFillImage.color.r, TheBrain.control.P1BBFillImage.color.g, TheBrain.control.P1BBFillImage.color.b, 0.6f);
                    // The fill is current over max. For example, a current of 1.5 with a max of 3
                    // gives 0.5, half the bar. Unity clamps fillAmount to the 0 to 1 range, so a
                    // current above max shows a full bar and a negative one an empty bar.
                    TheBrain.control.P1BBFillImage.fillAmount = (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CurrentAccelDecelTimer / TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxAccelDecelTimer);
                }
            }
            else
            {
                // The co-op branch repeats the player-one logic unchanged, then applies the same
                // three checks to player two using the P2 images, P2ShipSelector, P2Ship and
                // PlayerTwoColour. A change to player one's display rules has to be made in both
                // branches, or the solo and co-op HUDs will disagree.
                TheBrain.control.P2HudHolder.SetActive(true);

                // Player one's bomb icons, mapped exactly as in the solo branch.
                switch (TheBrain.control.P1ShipSelector.BigBombNumber)
                {
                    case 0:
                        TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, 0.2f);
                        TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, 0.2f);
                        TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, 0.2f);
                        break;
                    case 1:
                        TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, 0.8f);
                        TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, 0.2f);
                        TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, 0.2f);
                        break;
                    case 2:
                        TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, 0.8f);
                        TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, 0.8f);
                        TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, 0.2f);
                        break;
                    case 3:
                        TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, 0.8f);
                        TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, 0.8f);
                        TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, 0.8f);
                        break;
                    default:
                        TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, 0.2f);
                        TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, 0.2f);
                        TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, 0.2f);
                        break;
                }

                // Player two's bomb count maps the same way: 0 to 3 icons lit at 0.8, any other
                // value leaves all three at 0.2.
                switch (TheBrain.control.P2ShipSelector.BigBombNumber)
                {
                    case 0:
                        TheBrain.control.P2BombImage1.color = new Color(TheBrain.control.P2BombImage1.color.r, TheBrain.control.P2BombImage1.color.g, TheBrain.control.P2BombImage1.color.b, 0.2f);
                        TheBrain.control.P2BombImage2.color = new Color(TheBrain.control.P2BombImage2.color.r, TheBrain.control.P2BombImage2.color.g, TheBrain.control.P2BombImage2.color.b, 0.2f);
                        TheBrain.control.P2BombImage3.color = new Color(TheBrain.control.P2BombImage3.color.r, TheBrain.control.P2BombImage3.color.g, TheBrain.control.P2BombImage3.color.b, 0.2f);
                        break;
                    case 1:
                        TheBrain.control.P2BombImage1.color = new Color(TheBrain.control.P2BombImage1.color.r, TheBrain.control.P2BombImage1.color.g, TheBrain.control.P2BombImage1.color.b, 0.8f);
                        TheBrain.control.P2BombImage2.color = new Color(TheBrain.control.P2BombImage2.color.r, TheBrain.control.P2BombImage2.color.g, TheBrain.control.P2BombImage2.color.b, 0.2f);
                        TheBrain.control.P2BombImage3.color = new Color(TheBrain.control.P2BombImage3.color.r, TheBrain.control.P2BombImage3.color.g, TheBrain.control.P2BombImage3.color.b, 0.2f);
                        break;
                    case 2:
                        TheBrain.control.P2BombImage1.color = new Color(TheBrain.control.P2BombImage1.color.r, TheBrain.control.P2BombImage1.color.g, TheBrain.control.P2BombImage1.color.b, 0.8f);
                        TheBrain.control.P2BombImage2.color = new Color(TheBrain.control.P2BombImage2.color.r, TheBrain.control.P2BombImage2.color.g, TheBrain.control.P2BombImage2.color.b, 0.8f);
                        TheBrain.control.P2BombImage3.color = new Color(TheBrain.control.P2BombImage3.color.r, TheBrain.control.P2BombImage3.color.g, TheBrain.control.P2BombImage3.color.b, 0.2f);
                        break;
                    case 3:
                        TheBrain.control.P2BombImage1.color = new Color(TheBrain.control.P2BombImage1.color.r, TheBrain.control.P2BombImage1.color.g, TheBrain.control.P2BombImage1.color.b, 0.8f);
                        TheBrain.control.P2BombImage2.color = new Color(TheBrain.control.P2BombImage2.color.r, TheBrain.control.P2BombImage2.color.g, TheBrain.control.P2BombImage2.color.b, 0.8f);
                        TheBrain.control.P2BombImage3.color = new Color(TheBrain.control.P2BombImage3.color.r, TheBrain.control.P2BombImage3.color.g, TheBrain.control.P2BombImage3.color.b, 0.8f);
                        break;
                    default:
                        TheBrain.control.P2BombImage1.color = new Color(TheBrain.control.P2BombImage1.color.r, TheBrain.control.P2BombImage1.color.g, TheBrain.control.P2BombImage1.color.b, 0.2f);
                        TheBrain.control.P2BombImage2.color = new Color(TheBrain.control.P2BombImage2.color.r, TheBrain.control.P2BombImage2.color.g, TheBrain.control.P2BombImage2.color.b, 0.2f);
                        TheBrain.control.P2BombImage3.color = new Color(TheBrain.control.P2BombImage3.color.r, TheBrain.control.P2BombImage3.color.g, TheBrain.control.P2BombImage3.color.b, 0.2f);
                        break;
                }

                // Player one's shield icon, the same binary 0.8 or 0.2 as in solo.
                if (TheBrain.control.P1ShipSelector.HasShield)
                {
                    TheBrain.control.P1ShieldImage.color = new Color(TheBrain.control.P1ShieldImage.color.r, TheBrain.control.P1ShieldImage.color.g, TheBrain.control.P1ShieldImage.color.b, 0.8f);
                }
                else
                {
                    TheBrain.control.P1ShieldImage.color = new Color(TheBrain.control.P1ShieldImage.color.r, TheBrain.control.P1ShieldImage.color.g, TheBrain.control.P1ShieldImage.color.b, 0.2f);
                }

                // Player two's shield icon, driven only by P2ShipSelector.HasShield, so each
                // player's shield shows on its own.
                if (TheBrain.control.P2ShipSelector.HasShield)
                {
                    TheBrain.control.P2ShieldImage.color = new Color(TheBrain.control.P2ShieldImage.color.r, TheBrain.control.P2ShieldImage.color.g, TheBrain.control.P2ShieldImage.color.b, 0.8f);
                }
                else
                {
                    TheBrain.control.P2ShieldImage.color = new Color(TheBrain.control.P2ShieldImage.color.r, TheBrain.control.P2ShieldImage.color.g, TheBrain.control.P2ShieldImage.color.b, 0.2f);
                }

                // Player one's bar, as in solo: full red while waiting, otherwise the
                // current-over-max ratio.
                if (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CurrentAccelDeclWaitTimer > 0)
                {
                    TheBrain.control.P1BBFillImage.color = Color.red;
                    TheBrain.control.P1BBFillImage.color = new Color(TheBrain.control.P1BBFillImage.color.r, TheBrain.control.P1BBFillImage.color.g, TheBrain.control.P1BBFillImage.color.b, 0.6f);
                    TheBrain.control.P1BBFillImage.fillAmount = 1;
                }
                else
                {
                    TheBrain.control.P1BBFillImage.color = TheBrain.control.PlayerOneColour;
                    TheBrain.control.P1BBFillImage.color = new Color(TheBrain.control.P1BBFillImage.color.r, TheBrain.control.P1BBFillImage.color.g, TheBrain.control.P1BBFillImage.color.b, 0.6f);
                    TheBrain.control.P1BBFillImage.fillAmount = (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CurrentAccelDecelTimer / TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxAccelDecelTimer);
                }

                // Player two's ship is looked up through P2ShipSelector with the P2Ship index. A
                // bad index throws here after player one's widgets are already written, leaving
                // the HUD only partly refreshed for this call.
                if (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].CurrentAccelDeclWaitTimer > 0)
                {
                    // Player two's waiting state also uses plain red, so both players' bars look
                    // the same during the wait.
                    TheBrain.control.P2BBFillImage.color = Color.red;
                    TheBrain.control.P2BBFillImage.color = new Color(TheBrain.control.P2BBFillImage.color.r, TheBrain.control.P2BBFillImage.color.g, TheBrain.control.P2BBFillImage.color.b, 0.6f);
                    TheBrain.control.P2BBFillImage.fillAmount = 1;
                }
                else
                {
                    // PlayerTwoColour gives player two's bar its own tint, with alpha again forced
                    // to 0.6 on the next line.
                    TheBrain.control.P2BBFillImage.color = TheBrain.control.PlayerTwoColour;
                    TheBrain.control.P2BBFillImage.color = new Color(TheBrain.control.P2BBFillImage.color.r, TheBrain.control.P2BBFillImage.color.g, TheBrain.control.P2BBFillImage.color.b, 0.6f);
                    // Same ratio as for player one: for example, a current of 2 with a max of 4
                    // fills half of player two's bar, and Unity clamps the result to the 0 to 1
                    // range.
                    TheBrain.control.P2BBFillImage.fillAmount = (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].CurrentAccelDecelTimer / TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxAccelDecelTimer);
                }
            }
        }
    }
}
