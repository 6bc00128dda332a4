/*
 * Refreshes the HUD icons and gauges driven by BigBombNumber, HasShield and the AccelDecel timers,
 * for player one alone or, in coop, for both players. Bomb and shield icons are redrawn only while
 * the CheckBigBombs or CheckShield flag is true, and each flag is cleared once its icons are
 * drawn, so those icons keep their look until the flag is raised again. The fill gauges are
 * recomputed on every call. Every image, colour and per-player state is reached through
 * TheBrain.control. Icon state is shown by alpha: 0.8 for lit, 0.2 for dimmed and 0.6 for the
 * gauge fill.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


namespace TelraVan
{
    public partial class GameManagerScript : MonoBehaviour
    {
        /// <summary>
        /// Updates player one's HUD, and player two's as well when isCoop is true. The method is
        /// not split per player, so the coop branch repeats the player-one work and then adds
        /// player two. A change to the player-one logic has to be made in both branches, or solo
        /// and coop play will draw player one differently.
        /// </summary>
        public void CheckHUDConditional()
        {
            // isCoop is read on every call, so switching modes takes effect on the next refresh.
            // In solo mode no player-two image is touched, and those images keep whatever alpha
            // they last had.
            if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
            {
                // Gating on the flag keeps the icons from being rewritten on every call. The icons
                // change only after the flag is raised.
                if (CheckBigBombs == true)
                {
                    // Maps the bomb count to how many of the three icons are lit, filling from
                    // icon 1 upward. The button image is lit whenever the count is at least 1.
                    switch (TheBrain.control.P1ShipSelector.BigBombNumber)
                    {
                        case 0:
                            // Image.color returns a Color struct by value, so its alpha can't be
                            // assigned in place. Each line builds a new Color that keeps the
                            // current r, g and b and replaces only the alpha. Here all three icons
                            // and the button are dimmed to 0.2.
                            TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, .2f);
                            TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, .2f);
                            TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, .2f);
                            break;
                        // With a count of 1, only icon 1 goes to 0.8, icons 2 and 3 stay at 0.2,
                        // and the button is lit.
                        case 1:
                            TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, .8f);
                            TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, .2f);
                            TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, .8f);
                            break;
                        // With a count of 2, icons 1 and 2 are lit and icon 3 stays dimmed.
                        case 2:
                            TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, .8f);
                            TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, .8f);
                            TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, .8f);
                            break;
                        // With a count of 3, all three icons and the button are lit. The HUD shows
                        // no more than three, so any count above 3 falls to the default case and
                        // is drawn dim.
                        case 3:
                            TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, .8f);
                            TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, .8f);
                            TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, .8f);
                            TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, .8f);
                            break;
                        // Negative counts and counts above 3 land here and are drawn exactly like
                        // a count of 0, with everything dimmed.
                        default:
                            TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, .2f);
                            TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, .2f);
                            TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, .2f);
                            break;
                    }
                    // Cleared only after the switch has run, so one raised flag produces exactly
                    // one redraw of the bomb icons.
                    CheckBigBombs = false;
                }
                // The shield icon works like the bomb icons. It is redrawn only while CheckShield
                // is true and is left unchanged otherwise.
                if(CheckShield == true)
                {
                    // A single bool decides the state: 0.8 when HasShield is true and 0.2 when it
                    // is false. The icon's RGB tint is kept in both cases.
                    if(TheBrain.control.P1ShipSelector.HasShield == true)
                    {
                        TheBrain.control.P1ShieldImage.color = new Color(TheBrain.control.P1ShieldImage.color.r, TheBrain.control.P1ShieldImage.color.g, TheBrain.control.P1ShieldImage.color.b, .8f);
                    }
                    else
                    {
                        TheBrain.control.P1ShieldImage.color = new Color(TheBrain.control.P1ShieldImage.color.r, TheBrain.control.P1ShieldImage.color.g, TheBrain.control.P1ShieldImage.color.b, .2f);
                    }
                    // Clearing the flag here means the next call skips the shield icon until the
                    // flag is raised again.
                    CheckShield = false;
                }
                // This gauge is not flag-gated and is recalculated on every call. The entry is
                // looked up by P1Ship in PlayerShipList, so P1Ship must be a valid index into that
                // list or the lookup throws. A positive wait timer takes priority over the
                // current/max ratio.
                if((TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CurrentAccelDeclWaitTimer) > 0)
                {
                    // The two assignments run in order. The first sets the red hue, and the second
                    // reads that hue back and forces alpha to 0.6. Swapping them would leave the
                    // fill fully opaque red.
                    TheBrain.control.P1BBFillImage.color = Color.red;
                    TheBrain.control.P1BBFillImage.color = new Color(TheBrain.control.P1BBFillImage.color.r, TheBrain.control.P1BBFillImage.color.g, TheBrain.control.P1BBFillImage.color.b, .6f);
                    // While the wait timer is positive, the gauge is shown full, not as a
                    // current/max ratio.
                    TheBrain.control.P1BBFillImage.fillAmount = (1);
                }
                else
                {
                    // The player colour supplies only the hue here. Whatever alpha PlayerOneColour
                    // carries is overwritten with 0.6 by the next line.
                    TheBrain.control.P1BBFillImage.color = TheBrain.control.PlayerOneColour;
                    TheBrain.control.P1BBFillImage.color = new Color(TheBrain.control.P1BBFillImage.color.r, TheBrain.control.P1BBFillImage.color.g, TheBrain.control.P1BBFillImage.color.b, .6f);
                    // The fill is current divided by max. For example, a current of 1.5 with a max
                    // of 3 gives 0.5, or a half-filled image. The same ship entry is looked up
                    // twice, so both values come from the ship at P1Ship.
                    TheBrain.control.P1BBFillImage.fillAmount = (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CurrentAccelDecelTimer) / (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxAccelDecelTimer);
                }


            }
            else
            {
                // The coop branch repeats the solo work for player one and adds the same steps for
                // player two, each player reading their own ship selector and images.
                if (CheckBigBombs == true)
                {
                    // Identical to the solo mapping. A count of 0 or any count outside 0 to 3 dims
                    // everything, and counts 1 to 3 light that many icons plus the button.
                    switch (TheBrain.control.P1ShipSelector.BigBombNumber)
                    {
                        case 0:
                            TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, .2f);
                            TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, .2f);
                            TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, .2f);
                            break;
                        case 1:
                            TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, .8f);
                            TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, .2f);
                            TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, .8f);
                            break;
                        case 2:
                            TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, .8f);
                            TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, .8f);
                            TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, .8f);
                            break;
                        case 3:
                            TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, .8f);
                            TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, .8f);
                            TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, .8f);
                            TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, .8f);
                            break;
                        default:
                            TheBrain.control.P1BombImage1.color = new Color(TheBrain.control.P1BombImage1.color.r, TheBrain.control.P1BombImage1.color.g, TheBrain.control.P1BombImage1.color.b, .2f);
                            TheBrain.control.P1BombImage2.color = new Color(TheBrain.control.P1BombImage2.color.r, TheBrain.control.P1BombImage2.color.g, TheBrain.control.P1BombImage2.color.b, .2f);
                            TheBrain.control.P1BombImage3.color = new Color(TheBrain.control.P1BombImage3.color.r, TheBrain.control.P1BombImage3.color.g, TheBrain.control.P1BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP1.color = new Color(TheBrain.control.BBButtonImageP1.color.r, TheBrain.control.BBButtonImageP1.color.g, TheBrain.control.BBButtonImageP1.color.b, .2f);
                            break;
                    }
                    // Player two's icons follow the same count-to-alpha rule from P2ShipSelector.
                    // Both switches run under the one CheckBigBombs flag, so a raised flag redraws
                    // both players together.
                    switch (TheBrain.control.P2ShipSelector.BigBombNumber)
                    {
                        // With no bombs, all of player two's icons and the BBButtonImageP2 button
                        // are dimmed to 0.2. Only alpha changes, so each image's tint is
                        // preserved.
                        case 0:
                            TheBrain.control.P2BombImage1.color = new Color(TheBrain.control.P2BombImage1.color.r, TheBrain.control.P2BombImage1.color.g, TheBrain.control.P2BombImage1.color.b, .2f);
                            TheBrain.control.P2BombImage2.color = new Color(TheBrain.control.P2BombImage2.color.r, TheBrain.control.P2BombImage2.color.g, TheBrain.control.P2BombImage2.color.b, .2f);
                            TheBrain.control.P2BombImage3.color = new Color(TheBrain.control.P2BombImage3.color.r, TheBrain.control.P2BombImage3.color.g, TheBrain.control.P2BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP2.color = new Color(TheBrain.control.BBButtonImageP2.color.r, TheBrain.control.BBButtonImageP2.color.g, TheBrain.control.BBButtonImageP2.color.b, .2f);
                            break;
                        // With a count of 1, player two's icon 1 and button go to 0.8 while icons
                        // 2 and 3 stay at 0.2.
                        case 1:
                            TheBrain.control.P2BombImage1.color = new Color(TheBrain.control.P2BombImage1.color.r, TheBrain.control.P2BombImage1.color.g, TheBrain.control.P2BombImage1.color.b, .8f);
                            TheBrain.control.P2BombImage2.color = new Color(TheBrain.control.P2BombImage2.color.r, TheBrain.control.P2BombImage2.color.g, TheBrain.control.P2BombImage2.color.b, .2f);
                            TheBrain.control.P2BombImage3.color = new Color(TheBrain.control.P2BombImage3.color.r, TheBrain.control.P2BombImage3.color.g, TheBrain.control.P2BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP2.color = new Color(TheBrain.control.BBButtonImageP2.color.r, TheBrain.control.BBButtonImageP2.color.g, TheBrain.control.BBButtonImageP2.color.b, .8f);
                            break;
                        // With a count of 2, player two's icons 1 and 2 are lit and icon 3 stays
                        // dimmed.
                        case 2:
                            TheBrain.control.P2BombImage1.color = new Color(TheBrain.control.P2BombImage1.color.r, TheBrain.control.P2BombImage1.color.g, TheBrain.control.P2BombImage1.color.b, .8f);
                            TheBrain.control.P2BombImage2.color = new Color(TheBrain.control.P2BombImage2.color.r, TheBrain.control.P2BombImage2.color.g, TheBrain.control.P2BombImage2.color.b, .8f);
                            TheBrain.control.P2BombImage3.color = new Color(TheBrain.control.P2BombImage3.color.r, TheBrain.control.P2BombImage3.color.g, TheBrain.control.P2BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP2.color = new Color(TheBrain.control.BBButtonImageP2.color.r, TheBrain.control.BBButtonImageP2.color.g, TheBrain.control.BBButtonImageP2.color.b, .8f);
                            break;
                        // With a count of 3, all of player two's icons and the button are lit.
                        case 3:
                            TheBrain.control.P2BombImage1.color = new Color(TheBrain.control.P2BombImage1.color.r, TheBrain.control.P2BombImage1.color.g, TheBrain.control.P2BombImage1.color.b, .8f);
                            TheBrain.control.P2BombImage2.color = new Color(TheBrain.control.P2BombImage2.color.r, TheBrain.control.P2BombImage2.color.g, TheBrain.control.P2BombImage2.color.b, .8f);
                            TheBrain.control.P2BombImage3.color = new Color(TheBrain.control.P2BombImage3.color.r, TheBrain.control.P2BombImage3.color.g, TheBrain.control.P2BombImage3.color.b, .8f);
                            TheBrain.control.BBButtonImageP2.color = new Color(TheBrain.control.BBButtonImageP2.color.r, TheBrain.control.BBButtonImageP2.color.g, TheBrain.control.BBButtonImageP2.color.b, .8f);
                            break;
                        // As for player one, out-of-range counts are drawn as if the player had no
                        // bombs.
                        default:
                            TheBrain.control.P2BombImage1.color = new Color(TheBrain.control.P2BombImage1.color.r, TheBrain.control.P2BombImage1.color.g, TheBrain.control.P2BombImage1.color.b, .2f);
                            TheBrain.control.P2BombImage2.color = new Color(TheBrain.control.P2BombImage2.color.r, TheBrain.control.P2BombImage2.color.g, TheBrain.control.P2BombImage2.color.b, .2f);
                            TheBrain.control.P2BombImage3.color = new Color(TheBrain.control.P2BombImage3.color.r, TheBrain.control.P2BombImage3.color.g, TheBrain.control.P2BombImage3.color.b, .2f);
                            TheBrain.control.BBButtonImageP2.color = new Color(TheBrain.control.BBButtonImageP2.color.r, TheBrain.control.BBButtonImageP2.color.g, TheBrain.control.BBButtonImageP2.color.b, .2f);
                            break;
                    }
                    // Reset only after both players' switches, so neither player's icons are
                    // skipped when the flag is raised once.
                    CheckBigBombs = false;
                }
                // A single CheckShield flag covers both players. Both shield icons are redrawn
                // from their own HasShield values before the flag is cleared.
                if (CheckShield == true)
                {
                    if (TheBrain.control.P1ShipSelector.HasShield == true)
                    {
                        TheBrain.control.P1ShieldImage.color = new Color(TheBrain.control.P1ShieldImage.color.r, TheBrain.control.P1ShieldImage.color.g, TheBrain.control.P1ShieldImage.color.b, .8f);
                    }
                    else
                    {
                        TheBrain.control.P1ShieldImage.color = new Color(TheBrain.control.P1ShieldImage.color.r, TheBrain.control.P1ShieldImage.color.g, TheBrain.control.P1ShieldImage.color.b, .2f);
                    }
                    // Player two's shield uses the same rule, 0.8 with a shield and 0.2 without,
                    // read from P2ShipSelector.
                    if (TheBrain.control.P2ShipSelector.HasShield == true)
                    {
                        TheBrain.control.P2ShieldImage.color = new Color(TheBrain.control.P2ShieldImage.color.r, TheBrain.control.P2ShieldImage.color.g, TheBrain.control.P2ShieldImage.color.b, .8f);
                    }
                    else
                    {
                        TheBrain.control.P2ShieldImage.color = new Color(TheBrain.control.P2ShieldImage.color.r, TheBrain.control.P2ShieldImage.color.g, TheBrain.control.P2ShieldImage.color.b, .2f);
                    }
                    // Cleared after both shield icons are set, so one raised flag refreshes both
                    // players' shields.
                    CheckShield = false;
                }

                // The same per-call gauge logic as in solo mode. It needs P1Ship to index a valid
                // entry in player one's PlayerShipList.
                if ((TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CurrentAccelDeclWaitTimer) > 0)
                {
                    TheBrain.control.P1BBFillImage.color = Color.red;
                    TheBrain.control.P1BBFillImage.color = new Color(TheBrain.control.P1BBFillImage.color.r, TheBrain.control.P1BBFillImage.color.g, TheBrain.control.P1BBFillImage.color.b, .6f);
                    TheBrain.control.P1BBFillImage.fillAmount = (1);
                }
                else
                {
                    TheBrain.control.P1BBFillImage.color = TheBrain.control.PlayerOneColour;
                    TheBrain.control.P1BBFillImage.color = new Color(TheBrain.control.P1BBFillImage.color.r, TheBrain.control.P1BBFillImage.color.g, TheBrain.control.P1BBFillImage.color.b, .6f);
                    TheBrain.control.P1BBFillImage.fillAmount = (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CurrentAccelDecelTimer) / (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxAccelDecelTimer);
                }


                // Player two's gauge comes from P2ShipSelector's list indexed by P2Ship. A
                // positive wait timer shows a full red bar, and otherwise the current/max ratio is
                // shown in player two's colour.
                if ((TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].CurrentAccelDeclWaitTimer) > 0)
                {
                    // Red is assigned first so that the next line can read that hue back and set
                    // its alpha to 0.6.
                    TheBrain.control.P2BBFillImage.color = Color.red;
                    TheBrain.control.P2BBFillImage.color = new Color(TheBrain.control.P2BBFillImage.color.r, TheBrain.control.P2BBFillImage.color.g, TheBrain.control.P2BBFillImage.color.b, .6f);
                    TheBrain.control.P2BBFillImage.fillAmount = (1);
                }
                else
                {
                    // PlayerTwoColour supplies only the hue, and the following line replaces its
                    // alpha with 0.6.
                    TheBrain.control.P2BBFillImage.color = TheBrain.control.PlayerTwoColour;
                    TheBrain.control.P2BBFillImage.color = new Color(TheBrain.control.P2BBFillImage.color.r, TheBrain.control.P2BBFillImage.color.g, TheBrain.control.P2BBFillImage.color.b, .6f);
                    // As for player one, for example a current of 2 and a max of 4 gives a fill of
                    // 0.5. Both values come from the same ship entry at P2Ship.
                    TheBrain.control.P2BBFillImage.fillAmount = (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].CurrentAccelDecelTimer) / (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxAccelDecelTimer);
                }

            }
        }
    }
}
