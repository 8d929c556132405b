/*
 * Lap timer for one car. While it is on, updateTimer adds the frame time to both the current lap
 * and the total. setNextLap stores the finished lap's time, resets the lap clock to zero and
 * counts the lap. getBestTime returns the smallest stored lap time.
 */
using System.Collections;

namespace Velnotia.PositionSystem {
    public class Timer {
        public ArrayList timeLaps;
        private float currentLapTime;
        private bool isTimerOn;
        private float totalTime;
        private int numberOfCompletedLaps;

        public Timer() {
            this.timeLaps = new ArrayList();
        }

        public void updateTimer() {
            if (isTimerOn)
            {
                currentLapTime += UnityEngine.Time.deltaTime;
                totalTime += UnityEngine.Time.deltaTime;
            }

        }

        public void TurnOn()
        {
            isTimerOn = true;
        }

        public void TurnOff()
        {
            isTimerOn = false;
        }

        public float getCurretLapTime() {
            return currentLapTime;
        }

        public void setNextLap()
        {
            timeLaps.Add(this.currentLapTime);
            currentLapTime = 0;
            numberOfCompletedLaps++;
        }

        public float getTotalTime()
        {
            return totalTime;
        }

        public int getCompletedLaps()
        {
            return numberOfCompletedLaps;
        }

        public float getBestTime()
        {
            if (timeLaps.Capacity > 0)
            {
                // Sorting reorders timeLaps in place, so after any call the list is ascending
                // rather than in lap order.
                timeLaps.Sort();
                return (float)timeLaps[0];
            }

            return 0;
        }
    }
}
