/*
 * Ranks racing cars along a track of checkpoints and shows each car's rank. Start builds
 * roadPoints as the start direction, then the checkpoints, then the finish direction. It replaces
 * each checkpoint with an instantiated collider prefab whose RoadWall gets its index, and puts a
 * FinishLine on the first collider in lap mode or on the last otherwise. While the game is
 * started, Update sorts cars with CompareCarPos and then updates the player position and the label
 * sprites. GetPositionsList reads the same sorted array.
 */
using UnityEngine;
using System;

namespace Velnotia.PositionSystem
{

    public class RoadPositionSystem : MonoBehaviour
    {

        [Space(10)]
        [Header("Checkpoints")]
        public Transform directionForTheStartCheckPoint;
        /// <summary>
        /// After Start, these entries are the instantiated colliders rather than the objects
        /// assigned in the Inspector.
        /// </summary>
        public GameObject[] checkPoints;
        public Transform directionForTheFinishCheckPoint;
        /// <summary>
        /// Start fills this with every CarHandler in the scene; once sorted, its order is the
        /// ranking.
        /// </summary>
        public CarHandler[] cars;
        [Header("Collider prefab")]
        [Space(10)]
        public GameObject colliderPrefab;
        [Space(10)]
        [Header("Lap Mode Configuration")]
        public bool isLap = false;
        public int numbersOfLaps = 0;
        [Header("Postion labels source")]
        [Space(10)]
        public Sprite[] positionLabels;

        private string[] positions;
        private float checkPointGizmoRadius = 0.5f;
        public Transform[] roadPoints;

        void Start()
        {


            if (!isLap)
            {
                // Outside lap mode the lap count is forced to 0.
                numbersOfLaps = 0;
            }


            cars = FindObjectsOfType<CarHandler>();

            // Two extra slots hold the start and finish direction markers, so every checkpoint has
            // a previous and a next point. For example, 3 checkpoints give 5 road points.
            roadPoints = new Transform[checkPoints.Length + 2];
            roadPoints[0] = directionForTheStartCheckPoint;
            roadPoints[roadPoints.Length - 1] = directionForTheFinishCheckPoint;

            for (int i = 1; i < roadPoints.Length - 1; i++)
            {
                roadPoints[i] = checkPoints[i - 1].transform;
            }

            for (int i = 1; i < roadPoints.Length - 1; i++)
            {
                GameObject go = GameObject.Instantiate(colliderPrefab);
                go.transform.position = roadPoints[i].position;
                Vector3 forwardVector = roadPoints[i + 1].position - roadPoints[i].position;
                Vector3 rightVectorToPointPrevoiusRoadPoint = roadPoints[i - 1].position - roadPoints[i].position;
                go.transform.right = forwardVector;
                float angle = Vector3.Angle(forwardVector, rightVectorToPointPrevoiusRoadPoint);
                Vector3 euleration = go.transform.rotation.eulerAngles;
                euleration.y -= angle / 2;
                // The collider ends up with the checkpoint's own rotation, so the checkpoint's
                // forward axis decides which side RoadWall treats as crossed.
                go.transform.rotation = roadPoints[i].rotation;

                RoadWall wall = go.GetComponent<RoadWall>();
                // Walls are numbered from 1, matching their road point index.
                wall.setWallIndex(i);

                // The collider replaces the checkpoint entry, so FinishLine, the gizmos and the
                // checkpoint count all work on colliders.
                this.checkPoints[i - 1] = go;
                Debug.DrawLine(go.transform.position, go.transform.position + go.transform.forward.normalized * 50.0f, Color.blue);
            }



            if (checkPoints.Length != 0)
            {
                // In lap mode the first collider is the finish line and is given the lap count.
                // Otherwise the last collider is, and it keeps its default settings.
                if (isLap)
                {
                    var finishLine = checkPoints[0].AddComponent<FinishLine>();
                    finishLine.numbersOfLaps = this.numbersOfLaps;
                    finishLine.isLap = true;
                }
                else {
                    checkPoints[checkPoints.Length - 1].AddComponent<FinishLine>();
                }
            }

        }

        // Update is called once per frame
        void Update()
        {
            if (GenericSingleton<UiManager>.Instance.ClsBooleans.IsGameStart)
            {
                // The comparison returns -1 for the car ahead, so the leading car ends up at index
                // 0.
                Array.Sort(cars, CompareCarPos);
                updatePositionLabels();
            }
        }

        void OnDrawGizmos()
        {
            if (roadPoints.Length > 1)
            {
                for (int i = 0; i < checkPoints.Length; i++)
                {
                    Gizmos.color = Color.white;
                    Gizmos.DrawWireSphere(checkPoints[i].transform.position, checkPointGizmoRadius);
                    // A name that does not end in a digit gets its 1-based index appended, e.g.
                    // "CheckPoint" at index 2 becomes "CheckPoint3".
                    char m = checkPoints[i].name[checkPoints[i].name.Length - 1];
                    if (m < '0' || m > '9')
                    {
                        checkPoints[i].name += (i + 1);
                    }
                    if (i > 0)
                    {
                        Gizmos.color = Color.red;
                        Gizmos.DrawLine(checkPoints[i - 1].transform.position, checkPoints[i].transform.position);
                    }
                }
            }
        }

        public int getNumbersOfCheckPoints()
        {
            return checkPoints.Length;
        }

        public string[] GetPositionsList()
        {
            if (positions == null)
            {
                // The array is created once, sized to cars on the first call, and then reused, so
                // every caller receives the same array.
                positions = new string[cars.Length];
            }

            for (int i = 0; i < cars.Length; i++)
            {
                positions[i] = cars[i].name;
            }

            return positions;
        }

        private void updatePositionLabels()
        {
            // Labels are only set when there is a sprite for every rank; otherwise an error is
            // logged every frame.
            if (cars.Length <= positionLabels.Length)
            {
                for (int i = 0; i < cars.Length; i++)
                {
                    // A car carrying CarName reports its rank index to ScManager, with 0 meaning
                    // the leader.
                    if (cars[i].GetComponent<CarName>())
                        GenericSingleton<ScManager>.Instance.FncGetPlayerPosition(i);
                    // A car carrying a position label shows the sprite of its rank.
                    if (cars[i].GetComponentInChildren<PositionLabelController>())
                        cars[i].GetComponentInChildren<PositionLabelController>().setNewSprite(positionLabels[i]);
                }
            }
            else
            {
                Debug.LogError("Road Position System: please attach more position lables");
            }
        }

        /// <summary>
        /// Orders cars first by more laps, then by a higher last checkpoint index, then by which
        /// car is further along a's road direction.
        /// </summary>
        private int CompareCarPos(CarHandler a, CarHandler b)
        {
            if (a.currentLap < b.currentLap)
                return 1;
            else if (a.currentLap > b.currentLap)
                return -1;
            else if (a.getLastPtIndex() < b.getLastPtIndex())
                return 1;
            else if (a.getLastPtIndex() > b.getLastPtIndex())
                return -1;
            else if (a.getLastPtIndex() == b.getLastPtIndex())
            {

                Vector3 myDir = a.getRoadDirection();
                // aDir points from b to a. A positive dot product with a's road direction means a
                // is in front, so -1 puts a first.
                Vector3 aDir = a.gameObject.transform.position - b.gameObject.transform.position;
                float dir = Vector3.Dot(myDir, aDir);
                if (dir < 0)
                    return 1;
                else if (dir > 0)
                    return -1;
                else if (Mathf.Approximately(dir, 0))
                    return 0;
            }
            // Reached only when the dot product passes none of the tests above, as with NaN.
            Debug.Log("Default return");  
            return 1;
        }
    }
}
