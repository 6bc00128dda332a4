/*
 * Spawns punishment objects by reusing inactive children of pooled parent transforms held on
 * TheBrain.control. Each chosen object is moved to the position of a chosen TopHolder child and
 * then activated. LaunchPunismentCo is a coroutine: punishmentLevel picks how many rows are sent
 * and from which of MotherPunishmentPool1, 2 or 3, and isCoop picks the TopHolder index set,
 * children 9 to 17 when false and 0 to 8 when true. Rows within one level are 0.3 seconds apart,
 * and each row takes at most three objects from its pool. The pools' active flags are the only
 * record of which objects are in use, so a later row skips anything an earlier row activated.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Rewired.Integration.UnityUI;
using Rewired.Demos;
using TMPro;
using DarkTonic.MasterAudio;
using Rewired;
using UnityEngine.Serialization;

namespace TelraVan
{
    public partial class GameManagerScript : MonoBehaviour
    {

        /// <summary>
        /// Coroutine to be run through StartCoroutine. The first row spawns on the frame it starts,
        /// because code before the first yield runs at once. Later rows wait on WaitForSeconds,
        /// which uses scaled time, so with Time.timeScale at 0 the later rows never arrive. For a
        /// punishmentLevel outside 1 to 5, no case matches and the enumerator ends without spawning
        /// anything or yielding. It returns no value; its only effect is on the pooled objects'
        /// positions and active flags.
        /// </summary>
        public IEnumerator LaunchPunismentCo(int punishmentLevel, bool isCoop)
        {
            // Counts inactive children found so far in the current row; its value picks the
            // TopHolder child used for each one. It must be reset to zero before every new row, or
            // the second row would start counting at 3 or more.
            int _counter = 0;

            // Both branches follow the same row patterns. They differ only in TopHolder indices:
            // single play uses children 9 to 17, co-op uses children 0 to 8. A new level has to be
            // added to both branches to behave the same in both modes.
            switch (isCoop)
            {
                // Single-player patterns, with all positions taken from TopHolder children 9 to
                // 17.
                case false:

                    // Levels 1 and 5 send one row. Level 2 sends two rows, level 3 three and level
                    // 4 four, 0.3 seconds apart. Any other value falls through with no spawn.
                    switch (punishmentLevel)
                    {
                        // One row of up to three MotherPunishmentPool1 objects, placed at
                        // TopHolder children 10, 13 and 16.
                        case 1:

                            // Walks the pool's children in hierarchy order, so the lowest-indexed
                            // inactive children are always the ones reused.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                // Active children are treated as already in play and skipped. Only
                                // inactive ones count toward the row, so a fully active pool gives
                                // no spawn at all.
                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    // The first inactive child found makes this 1, the second 2,
                                    // and the third 3.
                                    _counter++;

                                    // Example: the pool holds A (active) and B, C, D, E
                                    // (inactive). B becomes 1 and goes to child 10, C goes to 13,
                                    // D goes to 16, and E is left untouched.
                                    if (_counter == 1)
                                    {

                                        // The position is set before SetActive(true), so anything
                                        // that runs when the object becomes active already sees
                                        // the spawn point and not its old place.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(10).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter == 2)
                                    {

                                        // Second inactive child goes to TopHolder child 13. If the
                                        // pool has only one inactive child, this point and child
                                        // 16 stay empty.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(13).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter > 2)
                                    {

                                        // The third inactive child closes the row. Because the
                                        // loop breaks right here, this branch only ever sees a
                                        // value of 3.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(16).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        // Leaves the for loop only, not the switch, so the row
                                        // holds no more than three objects however many inactive
                                        // children remain.
                                        break;
                                    }

                                }




                            }
                            // Waits one frame before the coroutine finishes. Nothing after this
                            // depends on the wait.
                            yield return null;
                            // Exits the level switch; the outer break then ends the method, which
                            // finishes the enumerator.
                            break;



                        // Two rows: MotherPunishmentPool1 at children 10, 13 and 16, then 0.3
                        // seconds later MotherPunishmentPool2 at children 11, 14 and 17.
                        case 2:
                            //Line 1
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                // Same first row as level 1, filled from the lowest-indexed
                                // inactive children of MotherPunishmentPool1.
                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child of the first row goes to TopHolder
                                        // child 10.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(10).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter == 2)
                                    {

                                        // Second inactive child goes to TopHolder child 13.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(13).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);

                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third inactive child goes to TopHolder child 16. The
                                        // break that follows stops the row at three objects.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(16).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        // Ends only this loop, so execution goes on to the reset
                                        // and the wait before the second row.
                                        break;
                                    }

                                }




                            }
                            //Line 2
                            _counter = 0;
                            // Gap between rows. _counter is already back at zero, so the second
                            // row counts its own inactive children from 1.
                            yield return new WaitForSeconds(0.3f);

                            // Second row draws from a different pool, MotherPunishmentPool2, so it
                            // does not compete with the first row for children.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool2.childCount; i++)
                            {


                                // Inactive MotherPunishmentPool2 children only. Its active
                                // children may still be in play from an earlier call of this
                                // coroutine.
                                if (!TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive MotherPunishmentPool2 child goes to
                                        // TopHolder child 11, one index past the first row's child
                                        // 10.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(11).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 14.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(14).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 17, which completes a row offset by
                                        // one index from the first row (10, 13, 16 against 11, 14,
                                        // 17).
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(17).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                        // Ends the whole coroutine here rather than only the loop,
                                        // because no row follows in this level.
                                        yield break;
                                    }

                                }




                            }
                            // Reached when MotherPunishmentPool2 had fewer than three inactive
                            // children. It ends the coroutine the same way.
                            yield break;
                       

                        // Three rows at 0.3-second gaps: MotherPunishmentPool1 at 10, 13 and 16,
                        // then MotherPunishmentPool2 at 11, 14 and 17, then MotherPunishmentPool1
                        // again at 9, 12 and 15.
                        case 3:
                            //Line 1
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                // First row, with the same selection rule and target positions as
                                // level 1.
                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child goes to TopHolder child 10.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(10).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter == 2)
                                    {

                                        // Second inactive child goes to TopHolder child 13.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(13).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter > 2)
                                    {

                                        // Third inactive child goes to TopHolder child 16, then
                                        // the row stops.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(16).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            //Line 2
                            _counter = 0;
                            // First gap. The second row starts 0.3 seconds of scaled time after
                            // the first.
                            yield return new WaitForSeconds(0.3f);

                            // Second row, from MotherPunishmentPool2, using the same positions as
                            // level 2's second row.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool2.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive MotherPunishmentPool2 child goes to
                                        // TopHolder child 11.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(11).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 14.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(14).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 17. Here the break only ends the
                                        // loop, since a third row follows.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(17).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            //Line 1 2
                            _counter = 0;
                            // Second gap. The third row starts 0.6 seconds after the first one.
                            yield return new WaitForSeconds(0.3f);

                            // Reuses MotherPunishmentPool1. The first row's objects are now active
                            // and get skipped, unless they were deactivated within the 0.6
                            // seconds. Example: six inactive children at the start means children
                            // 0 to 2 went out in the first row, and children 3 to 5 go here. A
                            // pool of only three children that are all still active gives an empty
                            // third row.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child of this row goes to TopHolder child
                                        // 9, one index below the first row's child 10.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(9).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 12.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(12).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 15, completing the row at 9, 12 and
                                        // 15.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(15).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        // Last row of the level, so the whole coroutine ends here.
                                        yield break;
                                    }



                                }

                            }
                            // Reached when the third row found fewer than three inactive children.
                            // It ends the coroutine just the same.
                            yield break;
                       



                        // Four rows at 0.3-second gaps, spanning 0.9 seconds:
                        // MotherPunishmentPool1 at 10, 13 and 16; MotherPunishmentPool2 at 11, 14
                        // and 17; MotherPunishmentPool1 at 9, 12 and 15; then
                        // MotherPunishmentPool3.
                        case 4:
                            //Line 1
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                // First row, identical in selection and positions to level 1.
                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child goes to TopHolder child 10.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(10).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter == 2)
                                    {

                                        // Second inactive child goes to child 13.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(13).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 16, and the break ends only this
                                        // row.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(16).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            //Line 2
                            _counter = 0;
                            // Wait before the MotherPunishmentPool2 row. It comes after the
                            // counter reset so the new row counts from 1.
                            yield return new WaitForSeconds(0.3f);

                            // Second row from MotherPunishmentPool2, at 11, 14 and 17.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool2.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive MotherPunishmentPool2 child goes to
                                        // TopHolder child 11.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(11).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 14.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(14).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 17.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(17).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            //Line 1
                            _counter = 0;
                            // Wait before the second MotherPunishmentPool1 row, 0.6 seconds after
                            // the first row.
                            yield return new WaitForSeconds(0.3f);

                            // As in level 3, children activated by the first row are skipped while
                            // still active, so this row takes the next inactive ones in hierarchy
                            // order.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child goes to TopHolder child 9.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(9).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 12.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(12).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 15. The break leaves the loop so the
                                        // last row can still run.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(15).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }

                            }
                            //Line 3
                            _counter = 0;
                            // Final gap. The MotherPunishmentPool3 row starts 0.9 seconds after
                            // the first row.
                            yield return new WaitForSeconds(0.3f);

                            // Last row, from MotherPunishmentPool3, with its own positions 9, 11
                            // and 13.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool3.childCount; i++)
                            {


                                // Only inactive MotherPunishmentPool3 children count, as with the
                                // other pools.
                                if (!TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive MotherPunishmentPool3 child goes to
                                        // TopHolder child 9, which the previous row's first object
                                        // may also occupy.
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).position = TheBrain.control.TopHolder.GetChild(9).position;
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 11.
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).position = TheBrain.control.TopHolder.GetChild(11).position;
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 3)
                                    {

                                        // Third goes to child 13. The yield break right after it
                                        // ends the coroutine, so this row holds at most three
                                        // objects.
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).position = TheBrain.control.TopHolder.GetChild(13).position;
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.SetActive(true);
                                        yield break;
                                    }
                                    else if (_counter == 4)
                                    {

                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).position = TheBrain.control.TopHolder.GetChild(15).position;
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.SetActive(true);
                                        yield break;
                                    }
                                    else if (_counter > 4)
                                    {

                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).position = TheBrain.control.TopHolder.GetChild(17).position;
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.SetActive(true);
                                        yield break;
                                    }

                                }

                            }

                            // Reached when MotherPunishmentPool3 had fewer than three inactive
                            // children. The coroutine ends with whatever was placed.
                            yield break;

                        // Same single row as level 1: MotherPunishmentPool1 at TopHolder children
                        // 10, 13 and 16.
                        case 5:
                            //Line 1
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child goes to child 10.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(10).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 13.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(13).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 16, and the loop stops.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(16).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            // One-frame wait before finishing, as in level 1.
                            yield return null;
                            // Leaves the level switch.
                            break;


                    }

                    // Leaves the mode switch, so the method ends and the coroutine completes.
                    break;


                // Co-op patterns. The row order and timing match single play, but every position
                // comes from TopHolder children 0 to 8.
                case true:

                    // Same level numbering as single play. A value outside 1 to 5 spawns nothing
                    // here too.
                    switch (punishmentLevel)
                    {
                        // One row of MotherPunishmentPool1 objects at TopHolder children 1, 4 and
                        // 7.
                        case 1:

                            // Same lowest-index-first scan over MotherPunishmentPool1 as in single
                            // play.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                // Only inactive children are taken, so objects from single-play or
                                // earlier waves that are still active are left alone.
                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child goes to TopHolder child 1.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(1).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 4.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(4).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 7, and the row stops at three.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(7).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            // One-frame wait, then the switches are left and the coroutine
                            // finishes.
                            yield return null;
                            break;



                        // Two rows, 0.3 seconds apart: MotherPunishmentPool1 at 1, 4 and 7, then
                        // MotherPunishmentPool2 at 2, 5 and 8.
                        case 2:
                            //Line 1
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child goes to TopHolder child 1.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(1).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 4.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(4).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 7. The break ends only this loop.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(7).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            //Line 2
                            _counter = 0;
                            // Gap before the second row. The counter was just reset so the new row
                            // starts from 1.
                            yield return new WaitForSeconds(0.3f);

                            // Second row from MotherPunishmentPool2.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool2.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive MotherPunishmentPool2 child goes to
                                        // TopHolder child 2.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(2).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 5.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(5).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 8. The break leaves the loop, and
                                        // the switch breaks that follow end the method.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(8).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            // There is no yield after the last row here. Leaving both switches
                            // ends the method, which finishes the coroutine just as yield break
                            // does in single play.
                            break;

                        // Three rows at 0.3-second gaps: MotherPunishmentPool1 at 1, 4 and 7;
                        // MotherPunishmentPool2 at 2, 5 and 8; then MotherPunishmentPool1 again at
                        // 0, 3 and 6.
                        case 3:
                            //Line 1
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child goes to TopHolder child 1.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(1).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 4.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(4).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 7.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(7).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            //Line 2
                            _counter = 0;
                            // First gap, before the MotherPunishmentPool2 row.
                            yield return new WaitForSeconds(0.3f);

                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool2.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive MotherPunishmentPool2 child goes to
                                        // TopHolder child 2.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(2).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 5.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(5).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 8.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(8).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            //Line 1 2
                            _counter = 0;
                            // Second gap, 0.6 seconds after the first row.
                            yield return new WaitForSeconds(0.3f);

                            // Second pass over MotherPunishmentPool1. Children from the first row
                            // that are still active are skipped, so this row is filled from later
                            // inactive children or not at all.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child of this row goes to TopHolder child
                                        // 0.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(0).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 3.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(3).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 6, completing the row at 0, 3 and 6.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(6).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }
                                }
                            }
                            // Ends the level. The outer break then finishes the coroutine.
                            break;

                        // Four rows at 0.3-second gaps: MotherPunishmentPool1 at 1, 4 and 7;
                        // MotherPunishmentPool2 at 2, 5 and 8; MotherPunishmentPool1 at 0, 3 and
                        // 6; then MotherPunishmentPool3.
                        case 4:
                            //Line 1
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child goes to TopHolder child 1.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(1).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 4.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(4).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 7.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(7).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            //Line 2
                            _counter = 0;
                            // Wait before the MotherPunishmentPool2 row.
                            yield return new WaitForSeconds(0.3f);

                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool2.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive MotherPunishmentPool2 child goes to
                                        // TopHolder child 2.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(2).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 5.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(5).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 8.
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).position = TheBrain.control.TopHolder.GetChild(8).position;
                                        TheBrain.control.MotherPunishmentPool2.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }




                            }
                            //Line 1
                            _counter = 0;
                            // Wait before the second MotherPunishmentPool1 row.
                            yield return new WaitForSeconds(0.3f);

                            // As in co-op level 3, the first row's still-active children are
                            // skipped here.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child goes to TopHolder child 0.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(0).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 3.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(3).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 6.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(6).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }
                                }
                            }
                            //Line 3
                            _counter = 0;
                            // Final gap. The MotherPunishmentPool3 row starts 0.9 seconds after
                            // the first row.
                            yield return new WaitForSeconds(0.3f);

                            // Last row, from MotherPunishmentPool3, at TopHolder children 0, 2 and
                            // 4.
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool3.childCount; i++)
                            {


                                // Inactive MotherPunishmentPool3 children only.
                                if (!TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive MotherPunishmentPool3 child goes to
                                        // TopHolder child 0.
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).position = TheBrain.control.TopHolder.GetChild(0).position;
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 2.
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).position = TheBrain.control.TopHolder.GetChild(2).position;
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.SetActive(true);
                                    }
                                    else if (_counter == 3)
                                    {

                                        // Third goes to child 4.
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).position = TheBrain.control.TopHolder.GetChild(4).position;
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.SetActive(true);
                                        // Leaves the loop after three objects. Unlike single play
                                        // this is a plain break, so control passes through the
                                        // switch breaks to the end of the method.
                                        break;

                                    }
                                    else if (_counter == 4)
                                    {

                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).position = TheBrain.control.TopHolder.GetChild(6).position;
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.SetActive(true);
                                        break;

                                    }
                                    else if (_counter > 4)
                                    {

                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).position = TheBrain.control.TopHolder.GetChild(8).position;
                                        TheBrain.control.MotherPunishmentPool3.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }
                                
                                }

                            }

                            // Ends the level. With no further rows, the coroutine then finishes.
                            break;

                        // Same single row as co-op level 1: MotherPunishmentPool1 at TopHolder
                        // children 1, 4 and 7.
                        case 5:
                            //Line 1
                            for (int i = 0; i < TheBrain.control.MotherPunishmentPool1.childCount; i++)
                            {


                                if (!TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.activeSelf)
                                {
                                    _counter++;

                                    if (_counter == 1)
                                    {

                                        // First inactive child goes to child 1.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(1).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter == 2)
                                    {

                                        // Second goes to child 4.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(4).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                    }

                                    else if (_counter > 2)
                                    {

                                        // Third goes to child 7, and the loop stops.
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).position = TheBrain.control.TopHolder.GetChild(7).position;
                                        TheBrain.control.MotherPunishmentPool1.GetChild(i).gameObject.SetActive(true);
                                        break;
                                    }

                                }

                            }

                            // One-frame wait before the coroutine finishes.
                            yield return null;
                            break;


                    }

                    // Leaves the mode switch. The method body ends right after, which completes
                    // the enumerator.
                    break;

            }


        }
    }
}
