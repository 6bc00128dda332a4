/*
 * Spins an object about Z at a speed picked once in Start, or, with RotateTowardPlayer set, points
 * it at one of the two player ships each frame instead. The target is chosen on the first frame
 * after each enable, P1 without co-op and otherwise the nearer ship, and then kept until that ship
 * is inactive, when co-op switches to the other. Enable and disable can restore the rotation
 * captured in Start, and StopRotating freezes everything.
 */
using UnityEngine;

namespace TelraVan
{
    public class RotateNowScript : MonoBehaviour
    {
        /// <summary>
        /// Degrees per second; Start picks a float anywhere in this range, with both ends included,
        /// e.g. 100 to 300.
        /// </summary>
        public float ZMinRotateSpeed = 100f;
        public float ZMaxRotateSpeed = 300f;
        /// <summary>
        /// Signed result of Start: a negative value turns the other way.
        /// </summary>
        private float ZRotateSpeed = 0f;

        public bool Reverse = false;

        /// <summary>
        /// Applied after Reverse, so with both set the direction is still an even coin flip.
        /// </summary>
        public bool RandomReverse = true;

        public bool RotateTowardPlayer = false;

        /// <summary>
        /// 1 for P1, any other value for P2; only read once PlayerToFollowSet is true.
        /// </summary>
        private int PlayerToFollow = 1;

        /// <summary>
        /// Cleared in OnEnable so each activation chooses a target afresh.
        /// </summary>
        private bool PlayerToFollowSet = false;

        public bool ResetRotationOnEnable = false;

        public bool ResetRotationOnDisable = false;

        private Vector3 StartRotationEuler;


        public bool StopRotating = false;


        private void Start()
        {
            StartRotationEuler = transform.eulerAngles;

            ZRotateSpeed = UnityEngine.Random.Range(ZMinRotateSpeed, ZMaxRotateSpeed);

            if (Reverse == true)
            {
                ZRotateSpeed *= -1;
            }

            if (RandomReverse == true)
            {
                // The int overload excludes the upper bound, giving 0 to 99, so below 50 is
                // exactly half the outcomes.
                int RandomNum = UnityEngine.Random.Range(0, 100);

                if (RandomNum < 50)
                {
                    ZRotateSpeed *= -1;
                }

            }
        }

        private void OnEnable()
        {
            PlayerToFollow = 1;
            PlayerToFollowSet = false;

            if (ResetRotationOnEnable == true)
            {
                transform.eulerAngles = StartRotationEuler;
            }
        }

        private void OnDisable()
        {
            if(ResetRotationOnDisable == true)
            {
                transform.eulerAngles = StartRotationEuler;
            }
        }

        // Update is called once per frame
        void Update() {

            if (StopRotating == true)
                return;

            if (RotateTowardPlayer == false)
            {
                // The step scales with frame time, e.g. 200 degrees per second over a 0.02 s frame
                // turns 4 degrees.
                transform.Rotate(0, 0, (ZRotateSpeed * Time.deltaTime));
            }
            else
            {
                // Both squared distances are computed every frame but only read while no target is
                // set; squaring skips a square root and keeps the nearer-ship comparison
                // unchanged.
                Vector3 vectorTowardsP1 = TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].transform.position - transform.position;

                float distSqrP1 = vectorTowardsP1.sqrMagnitude;

                Vector3 vectorTowardsP2 = TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].transform.position - transform.position;

                float distSqrP2 = vectorTowardsP2.sqrMagnitude;


                if (PlayerToFollowSet == true)
                {


                    if (PlayerToFollow == 1)
                    {
                        if (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].gameObject.activeSelf == true)
                        {
                            Vector3 vectorToTarget = TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].transform.position; // Get P1 position
                            vectorToTarget.z = 0;

                            vectorToTarget.x -= transform.position.x;
                            vectorToTarget.y -= transform.position.y;
                            // Atan2(-x, y) gives the angle from +Y, so the object's up axis faces
                            // the ship; a ship straight to the right (x 1, y 0) gives -90, a
                            // clockwise quarter turn.
                            float angle = Mathf.Atan2(-vectorToTarget.x, vectorToTarget.y) * Mathf.Rad2Deg;
                            Quaternion qAngle = new Quaternion(0, 0, 0, 0);
                            qAngle = Quaternion.AngleAxis(angle, Vector3.forward);

                            // Only the Z angle is kept, so the object turns flat in the 2D plane.
                            transform.rotation = Quaternion.Euler(new Vector3(0, 0, qAngle.eulerAngles.z));
                        }
                        else // p1 is not active (dead) so could swap to p2
                        {
                            // Without co-op the target stays P1 while it is inactive, and the
                            // object holds its last rotation.
                            if (ControlTypeDetectScript.controlDetectStatic.isCoop == true)
                            {
                                PlayerToFollow = 2; // swap to other player target
                            }
                        }
                    }
                    else
                    {
                        if (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].gameObject.activeSelf == true)
                        {
                            Vector3 vectorToTarget = TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].transform.position; // Get P2 position
                            vectorToTarget.z = 0;

                            vectorToTarget.x -= transform.position.x;
                            vectorToTarget.y -= transform.position.y;
                            float angle = Mathf.Atan2(-vectorToTarget.x, vectorToTarget.y) * Mathf.Rad2Deg;
                            Quaternion qAngle = new Quaternion(0, 0, 0, 0);
                            qAngle = Quaternion.AngleAxis(angle, Vector3.forward);

                            transform.rotation = Quaternion.Euler(new Vector3(0, 0, qAngle.eulerAngles.z));
                        }
                        else // p2 is not active (dead) so could swap to p1
                        {
                            if (ControlTypeDetectScript.controlDetectStatic.isCoop == true)
                            {
                                PlayerToFollow = 1; // swap to other player target
                            }
                        }
                    }
                }
                else // follow currently not set
                {
                    // Without co-op P2 isn't considered, so P1 is chosen without a distance check.
                    if (ControlTypeDetectScript.controlDetectStatic.isCoop == false)
                    {
                        PlayerToFollow = 1; // default P1, as no P2
                        PlayerToFollowSet = true; // stop the check
                    }
                    else
                    {
                        // Equal distances fall to the else branch and choose P2.
                        if (distSqrP1 < distSqrP2) // p1 is closer
                        {
                            PlayerToFollow = 1;
                            PlayerToFollowSet = true;
                        }
                        else // p2 is closer
                        {
                            PlayerToFollow = 2;
                            PlayerToFollowSet = true;
                        }
                    }
                }
            }
        }

    }
}
