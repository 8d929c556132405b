/*
 * Trigger that RoadPositionSystem adds to one checkpoint collider. Each time an object whose root
 * has a CarHandler enters, that car's lap count rises. In lap mode, every crossing after the first
 * closes a lap on the car's timer. Once the car has enough laps and enough checkpoint crossings,
 * doFinishLine runs.
 */
using UnityEngine;

namespace Velnotia.PositionSystem {

    public class FinishLine : MonoBehaviour {

        [HideInInspector]
        public bool isLap;
        [HideInInspector]
        public int numbersOfLaps;
        private RoadPositionSystem roadPositionSystem;

        void OnTriggerEnter(Collider other)
        {
            // The root object is used so that a hit on any child collider of a car counts.
            var crossedCar = other.transform.root.gameObject.GetComponent<CarHandler>();

            if (crossedCar != null) {
                crossedCar.currentLap++;

                // The first crossing brings currentLap to 1 and records no lap time.
                if (isLap == true && crossedCar.currentLap != 1)
                {
                    Debug.Log("Crossed car: " + crossedCar.currentLap);
                    crossedCar.Timer.setNextLap();
                }

                if (crossedCar.currentLap >= numbersOfLaps && crossedCar.numbersOfCrossedTheCheckPoint >= howManyPointsShouldCrossToComplete() ) {
                    doFinishLine(crossedCar);
                }
            }
        }

        private void doFinishLine(CarHandler crossedCar)
        {
        }

        private int howManyPointsShouldCrossToComplete() {
            // RoadPositionSystem is found lazily, on the first check.
            if (roadPositionSystem == null)
            {
                roadPositionSystem = FindObjectOfType<RoadPositionSystem>();
            }

            // The required number of crossings is the checkpoint count, multiplied by the lap
            // count when that count is non-zero. For example, 5 checkpoints and 3 laps need 15
            // crossings.
            int numbersOfCheckPointsToFinishTheLine = numbersOfLaps == 0 ? roadPositionSystem.getNumbersOfCheckPoints() : roadPositionSystem.getNumbersOfCheckPoints() * numbersOfLaps;

            return numbersOfCheckPointsToFinishTheLine;
        }
    }
}
