/*
 * Trigger at each checkpoint that tracks a car's progress. Entering adds one crossing to the car's
 * CarHandler. Leaving sets the car's last checkpoint index from the side it exits on: behind the
 * wall's forward axis gives this wall's index, and in front gives the one before.
 * RoadPositionSystem sets the index when it creates the wall.
 */
using UnityEngine;

namespace Velnotia.PositionSystem {
    public class RoadWall : MonoBehaviour
    {
        public int wallIndex = 1;

        void OnTriggerEnter(Collider other)
        {
            // The root object is used so that any child collider of a car counts.
            var crossedCar = other.transform.root.gameObject.GetComponent<CarHandler>();
            if (crossedCar != null)
            {
                crossedCar.numbersOfCrossedTheCheckPoint++;
            }
        }

        void OnTriggerExit(Collider other)
        {
            var crossedCar = other.transform.root.gameObject.GetComponent<CarHandler>();
            if (crossedCar != null)
            {
                Vector3 direction = other.gameObject.transform.position - this.transform.position;
                // If exit position is on the back of the wall, then is crossed the wall
                if (Vector3.Dot(this.transform.forward, direction) < 0)
                {
                    crossedCar.setLastPtIndex(wallIndex);
                }
                else
                {
                    // Exiting back on the front side, e.g. backing out through wall 3, sets the
                    // index to 2.
                    crossedCar.setLastPtIndex(wallIndex -1);
                }
            }
        }

        public void setWallIndex(int index) {
            this.wallIndex = index;
        }

        public void OnDrawGizmos() {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(GetComponent<Collider>().transform.position, GetComponent<Collider>().transform.position + GetComponent<Collider>().transform.forward.normalized * 10);
        }
    }
}
