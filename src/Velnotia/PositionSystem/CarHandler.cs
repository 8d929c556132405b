using UnityEngine;

namespace Velnotia.PositionSystem {
    /// <summary>
    /// One car's race state for the road position system: its lap timer, laps, checkpoint
    /// crossings and the road wall it crossed last.
    /// </summary>
    public class CarHandler : MonoBehaviour {

        public Timer Timer = new Timer();
        public int currentLap;
        public int numbersOfCrossedTheCheckPoint;
        private int lastPtIndex;
        private RoadPositionSystem roadPositionSystem;

        /// <summary>
        /// The timer only moves when its owner advances it, once a frame.
        /// </summary>
        void Update() {
            Timer.updateTimer();
        }

        public int getLastPtIndex() {
            return lastPtIndex;
        }

        public void setLastPtIndex(int index) {
            lastPtIndex = index;
        }

        /// <summary>
        /// The road's direction where the car is: from the road point of the last crossed wall to
        /// the next one.
        /// </summary>
        public Vector3 getRoadDirection() {
            if (roadPositionSystem == null)
            {
                roadPositionSystem = FindObjectOfType<RoadPositionSystem>();
            }
            return roadPositionSystem.roadPoints[lastPtIndex + 1].position - roadPositionSystem.roadPoints[lastPtIndex].position;
        }
    }
}
