using System.Collections.Generic;
using UnityEngine;

namespace TelraVan
{
    /// <summary>
    /// A pooled group of enemies (EnemyScriptsList, in shooting order). EnemyScript does the
    /// in-order bookkeeping on each hit; this holder resets the group when it is launched, and
    /// when the last member is gone it gives the combo drop if one player shot every member in
    /// order while the group stayed green, then returns itself to its pool.
    /// </summary>
    public class ComboGroupHolderScript : MonoBehaviour
    {
        public List<EnemyScript> EnemyScriptsList = new List<EnemyScript>();
        public int GroupHolderID;
        public int DropPoolNumber = 1;
        public float StartPitch = 1f;

        [HideInInspector]
        public int StartNumberOfEnemies;
        [HideInInspector]
        public int CurrentNumberOfEnemies;
        [HideInInspector]
        public bool StillGreen;
        [HideInInspector]
        public int ShotByPlayer;
        [HideInInspector]
        public Vector3 LastInGroupFinalPos;

        private float startPitchAtAwake;
        private List<Transform> memberTransList = new List<Transform>();
        private List<Vector3> memberStartLocalPosList = new List<Vector3>();
        private List<Quaternion> memberStartRotList = new List<Quaternion>();

        private void Awake()
        {
            startPitchAtAwake = StartPitch;

            // The list order is the shooting order, so each member's id is its index and the last
            // one is LastInGroup.
            for (int i = 0; i < EnemyScriptsList.Count; i++)
            {
                EnemyScriptsList[i].ThisGroupHolder = this;
                EnemyScriptsList[i].EnemyIdInGroup = i;
                EnemyScriptsList[i].LastInGroup = i == EnemyScriptsList.Count - 1;

                // Group members keep their place when they die, so their start places are kept
                // here to line the group up again on each launch.
                Transform memberTrans = EnemyScriptsList[i].MovementTransform != null ? EnemyScriptsList[i].MovementTransform : EnemyScriptsList[i].transform;
                memberTransList.Add(memberTrans);
                memberStartLocalPosList.Add(memberTrans.localPosition);
                memberStartRotList.Add(memberTrans.rotation);
            }
        }

        private void OnEnable()
        {
            StartNumberOfEnemies = EnemyScriptsList.Count;
            CurrentNumberOfEnemies = StartNumberOfEnemies;
            StillGreen = true;
            ShotByPlayer = 0;
            StartPitch = startPitchAtAwake;

            for (int i = 0; i < memberTransList.Count; i++)
            {
                memberTransList[i].localPosition = memberStartLocalPosList[i];
                memberTransList[i].rotation = memberStartRotList[i];

                // The first member is the green target; the rest wait in white.
                SpriteRenderer memberSR = EnemyScriptsList[i].ThisMainSR != null ? EnemyScriptsList[i].ThisMainSR : EnemyScriptsList[i].GetComponent<SpriteRenderer>();
                if (memberSR != null)
                {
                    memberSR.color = i == 0 ? Color.green : Color.white;
                }

                // Members shot or escaped in the last launch are brought back.
                if (!memberTransList[i].gameObject.activeSelf)
                {
                    memberTransList[i].gameObject.SetActive(true);
                }
            }
        }

        private void Update()
        {
            if (CurrentNumberOfEnemies <= 0)
            {
                // The player who shot last must also have shot the last member in order in this
                // group, so escapes, bombs and the other player's shots give no drop.
                if (StillGreen && ShotByPlayer != 0 && EnemyScriptsList.Count > 0)
                {
                    bool lastShotInOrder;
                    if (ShotByPlayer == 1)
                    {
                        lastShotInOrder = TheBrain.control.CurrentGameManager.GroupHolderShotP1 == GroupHolderID
                            && TheBrain.control.CurrentGameManager.LastGHEnemyShotP1 == EnemyScriptsList.Count - 1;
                    }
                    else
                    {
                        lastShotInOrder = TheBrain.control.CurrentGameManager.GroupHolderShotP2 == GroupHolderID
                            && TheBrain.control.CurrentGameManager.LastGHEnemyShotP2 == EnemyScriptsList.Count - 1;
                    }

                    if (lastShotInOrder)
                    {
                        EnemyScriptsList[EnemyScriptsList.Count - 1].CheckForDropsCombo();
                    }
                }

                gameObject.SetActive(false);
            }
        }
    }
}
