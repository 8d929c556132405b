// The race scene, GamePlay, with the seven track prefabs and their AI cars.
using System;
using UnityEngine;
using Velnotia.PositionSystem;

static partial class Scenes
{
    /// <summary>The seven tracks in EnumEnviromentName order.</summary>
    public static GameObject[] TrackPrefabs;
    /// <summary>Each track's AI cars, in EnumEnviromentName order.</summary>
    public static GameObject[][] AiCarPrefabs;

    /// <summary>Laps of each track, in EnumEnviromentName order.</summary>
    static readonly int[] TrackLaps = { 2, 1, 2, 3, 1, 2, 1 };

    /// <summary>Seconds of each track's intro camera flight; its end starts the countdown.</summary>
    const float IntroSeconds = 2f;

    /// <summary>The road's corners in driving order, seen from above (x, z): the finish point on
    /// the start straight, then Checkpoint1 to Checkpoint4. Every track shares this loop.</summary>
    static readonly Vector3 Finish = new Vector3(0, 0, 0);
    static readonly Vector3[] Corners = { new Vector3(0, 0, 24), new Vector3(30, 0, 24), new Vector3(30, 0, -42), new Vector3(0, 0, -42) };

    static GameObject roadWallPrefab;

    public static void BuildRacePrefabs()
    {
        roadWallPrefab = Engine.Prefab("RoadWall", typeof(RoadWall));
        Layout.Box(roadWallPrefab, new Vector3(10, 4, 1), true);
        var tracks = (EnumEnviromentName[])Enum.GetValues(typeof(EnumEnviromentName));
        TrackPrefabs = new GameObject[tracks.Length];
        AiCarPrefabs = new GameObject[tracks.Length][];
        for (int i = 0; i < tracks.Length; i++)
        {
            TrackPrefabs[i] = Track(tracks[i], TrackLaps[i], out var waypoints);
            AiCarPrefabs[i] = new GameObject[3];
            for (int a = 0; a < 3; a++) AiCarPrefabs[i][a] = AiCar(tracks[i], a + 1, waypoints);
        }
    }

    static Quaternion Facing(Vector3 direction) => Quaternion.LookRotation(direction);

    /// <summary>An object under the parent at a world point on the flat track.</summary>
    static GameObject Place(string name, Transform parent, Vector3 at, params Type[] components)
    {
        var g = Layout.Obj(name, parent, components);
        g.transform.position = at;
        return g;
    }

    static GameObject Trigger(string name, Transform parent, Vector3 at, Vector3 size, params Type[] components)
    {
        var g = Place(name, parent, at, components);
        Layout.Box(g, size, true);
        return g;
    }

    /// <summary>One track: the start grid behind the finish point, the checkpoints on the corners
    /// with their spawn points, the start and corner reset triggers, the road position system with
    /// its walls, the AI waypoints, the intro camera, the lap-timing board and the scenery.</summary>
    static GameObject Track(EnumEnviromentName name, int laps, out RCC_AIWaypointsContainer waypoints)
    {
        var root = Engine.Prefab(name.ToString());
        var env = root.AddComponent<EnviromentHandler>();
        env._enumEnviromentName = name;
        env.EnvLapsAmount = laps;
        var t = root.transform;
        Place("Scenery", t, Vector3.zero, typeof(MeshFilter)).GetComponent<MeshFilter>().mesh = Layout.Mesh("track_" + name);

        // The grid on the start straight, pole position first.
        env.StartPoints = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            env.StartPoints[i] = Place("StartPoint" + (i + 1), t, new Vector3(i % 2 == 0 ? -2 : 2, 0, -12 - 4 * i)).transform;
            env.StartPoints[i].rotation = Facing(Vector3.forward);
        }

        // Checkpoints on the corners, each with its trigger (switched on and off by the colliders
        // handler) and its spawn point; the first spawn point lies before its trigger, the others
        // after theirs.
        var checkpoints = Layout.Obj("Checkpoints", t);
        var colliders = checkpoints.AddComponent<CollidersHandler>();
        colliders.DetectColliders = new GameObject[Corners.Length];
        Vector3[] spawns = { new Vector3(0, 0, 14), new Vector3(30, 0, 14), new Vector3(18, 0, -42), new Vector3(0, 0, -31) };
        Vector3[] headings = { Vector3.forward, -Vector3.forward, -Vector3.right, Vector3.forward };
        for (int i = 0; i < Corners.Length; i++)
        {
            var checkpoint = Place("Checkpoint" + (i + 1), checkpoints.transform, Corners[i]);
            var trigger = Trigger("CheckpointTrigger" + (i + 1), checkpoint.transform, Corners[i], new Vector3(8, 4, 8), typeof(SpawnHandler));
            var spawn = Place("SpawnPoint" + (i + 1), checkpoint.transform, spawns[i]);
            spawn.transform.rotation = Facing(headings[i]);
            trigger.GetComponent<SpawnHandler>().ClsObjectsData.SpawnPoint = spawn.transform;
            colliders.DetectColliders[i] = trigger;
        }
        var last = colliders.DetectColliders[Corners.Length - 1].GetComponent<SpawnHandler>();
        var begin = Trigger("BeginCollider", checkpoints.transform, new Vector3(0, 0, -35), new Vector3(10, 4, 2), typeof(BeginCollider));
        begin.GetComponent<BeginCollider>().spawnScript = last;
        colliders.BeginColliderScript = begin.GetComponent<BeginCollider>();
        var corner = Trigger("CornerCollider", t, new Vector3(30, 0, -9), new Vector3(8, 4, 8), typeof(CornerCollider)).GetComponent<CornerCollider>();
        corner.DefalutResetTime = corner.ResetTimer = 2f;
        Trigger("FinishPoint", t, Finish, new Vector3(10, 4, 2), typeof(FinishPoint)).GetComponent<FinishPoint>().IsFinishPoint = true;

        // The road position system: its first wall (the lap line) just before the finish point,
        // the others on the corners, each facing back along the road.
        var rps = Layout.Obj("RoadPositionSystem", t).AddComponent<RoadPositionSystem>();
        var start = Place("RoadStart", rps.transform, new Vector3(0, 0, -28)).transform;
        rps.directionForTheStartCheckPoint = rps.directionForTheFinishCheckPoint = start;
        var road = new Vector3[Corners.Length + 1];
        road[0] = new Vector3(0, 0, -8);
        Corners.CopyTo(road, 1);
        rps.checkPoints = new GameObject[road.Length];
        for (int i = 0; i < road.Length; i++)
        {
            var point = Place("RoadPoint" + (i + 1), rps.transform, road[i]);
            Vector3 back = (road[(i + road.Length - 1) % road.Length] - road[i]).normalized;
            Vector3 ahead = (road[(i + 1) % road.Length] - road[i]).normalized;
            point.transform.rotation = Facing(back - ahead);
            rps.checkPoints[i] = point;
        }
        rps.colliderPrefab = roadWallPrefab;
        rps.isLap = true;
        rps.numbersOfLaps = laps;
        rps.positionLabels = new[] { Layout.Sprite("label_1st"), Layout.Sprite("label_2nd"), Layout.Sprite("label_3rd"), Layout.Sprite("label_4th") };

        // The AI cars' waypoints: the corners, then the finish point.
        waypoints = Layout.Obj("Waypoints", t).AddComponent<RCC_AIWaypointsContainer>();
        for (int i = 0; i <= Corners.Length; i++)
            waypoints.waypoints.Add(Place("Waypoint" + (i + 1), waypoints.transform, i < Corners.Length ? Corners[i] : Finish).transform);

        // The intro camera flies over the track; its clip's end starts the countdown.
        var intro = Place("IntroCamera", t, new Vector3(15, 30, -10), typeof(Camera), typeof(Animator), typeof(AnimEventHandler));
        intro.GetComponent<Animator>().clip = AnimationClip.WithEndEvent("intro_" + name, IntroSeconds, "FncStartGame");
        env.AnimatedCamera = intro.GetComponent<Camera>();

        // The lap-timing board beside the start line.
        var board = Place("LapTimer", t, new Vector3(-8, 3, 0), typeof(RectTransform), typeof(Canvas)).AddComponent<UIHandler>();
        board.currentTime = Layout.Text("txt_CurrentTime", board.transform);
        board.bestTime = Layout.Text("txt_BestTime", board.transform);
        board.totalTime = Layout.Text("txt_TotalTime", board.transform);
        board.numberOfCompletedLaps = Layout.Text("txt_CompletedLaps", board.transform);
        board.listOfRacingCars = Layout.Text("txt_RacingCars", board.transform);

        // Scenery: a cone on the road between the first two corners that the player's car pushes
        // away, and a helicopter over the infield.
        var cone = Place("Cone", t, new Vector3(15, 0, 24), typeof(MeshFilter), typeof(Rigidbody), typeof(PropsForce));
        cone.GetComponent<MeshFilter>().mesh = Layout.Mesh("traffic_cone");
        Layout.Box(cone, Vector3.one, true);
        cone.GetComponent<PropsForce>().rb = cone.GetComponent<Rigidbody>();
        var heli = Place("Helicopter", t, new Vector3(15, 10, -9), typeof(MeshFilter));
        heli.GetComponent<MeshFilter>().mesh = Layout.Mesh("helicopter");
        var rotor = Place("HeliRotor", heli.transform, new Vector3(15, 12, -9), typeof(MeshFilter), typeof(HeliRotate));
        rotor.GetComponent<MeshFilter>().mesh = Layout.Mesh("helicopter_rotor");
        rotor.GetComponent<HeliRotate>().Speed = 15f;
        return root;
    }

    /// <summary>An AI car of a track: its controller off until the race starts, a lap timer, its
    /// racer name, lap counting by the track's waypoints, a collider that is not the player's and
    /// a position label.
    /// The waypoints are the track prefab's own, which lie where the spawned track puts them.</summary>
    static GameObject AiCar(EnumEnviromentName track, int number, RCC_AIWaypointsContainer waypoints)
    {
        var car = Engine.Prefab("AiCar" + number, typeof(RCC_AICarController), typeof(Rigidbody), typeof(CarHandler),
            typeof(AiDataHandler), typeof(LapHandler));
        car.GetComponent<RCC_AICarController>().enabled = false;
        car.GetComponent<AiDataHandler>().AiPlayerName = track + " Rival " + number;
        var laps = car.GetComponent<LapHandler>();
        laps.waypointsContainer = waypoints;
        laps.nextWaypointPassRadius = 3;
        Layout.Obj("Body", car.transform, typeof(MeshFilter)).GetComponent<MeshFilter>().mesh = Layout.Mesh("ai_car_" + number);
        Layout.Box(Layout.Obj("Collider", car.transform), new Vector3(2, 1.5f, 4), false);
        PositionLabel(car);
        return car;
    }

    /// <summary>The race: the level's managers, the race controller with the tracks, the AI cars
    /// and the garage's cars, the race camera and its canvas (controls, lap and position panels,
    /// clock, mini-map), the race music and the frame-rate label.</summary>
    public static void GamePlay()
    {
        LevelInit();
        var sc = Layout.Obj("ScManager").AddComponent<ScManager>();
        sc.ClsSelectVehical.spawnableVehicles = CarPrefabs;
        var env = sc.ClsEnviroments;
        env.EnviromentPrefabs = TrackPrefabs;
        var objects = sc.ClsGameObjects;
        objects.CityAiCars = AiCarPrefabs[(int)EnumEnviromentName.RaceCity];
        objects.AirPlaneAiCars = AiCarPrefabs[(int)EnumEnviromentName.AirPlane];
        objects.PipeCityAiCars = AiCarPrefabs[(int)EnumEnviromentName.PipeCity];
        objects.CircleTrackAiCars = AiCarPrefabs[(int)EnumEnviromentName.CircleTrack];
        objects.DesertAiCars = AiCarPrefabs[(int)EnumEnviromentName.CircleDesert];
        objects.RaceTrackAiCars = AiCarPrefabs[(int)EnumEnviromentName.RaceTrack];
        objects.VillageAiCars = AiCarPrefabs[(int)EnumEnviromentName.Village];
        sc.ClsMyvariables.ResetTime = 3f;

        var camera = Layout.Obj("RCCCamera", null, typeof(Camera), typeof(RCC_Camera));
        sc.ClsRcc_Data.RccCameraScript = camera.GetComponent<RCC_Camera>();
        sc.ClsRcc_Data.RCC_Camera = camera.GetComponent<Camera>();
        var canvas = Layout.Obj("RCCCanvas", null, typeof(RectTransform), typeof(Canvas));
        sc.ClsRcc_Data.RCC_Canvas = canvas.GetComponent<Canvas>();
        var controls = Layout.Panel("ControllerButtons", canvas.transform);
        foreach (var control in new[] { "Img_SteerLeft", "Img_SteerRight", "Img_Gas", "Img_Brake" })
            Layout.Image(control, controls.transform, Layout.Sprite(control.Substring(4).ToLowerInvariant()));
        sc.ClsRcc_Data.ControllerButtons = controls;

        env.Img_LapCount = Layout.Image("Img_LapCount", canvas.transform, Layout.Sprite("lap_panel"));
        env.txt_lapCountAmount = Layout.Tmp("txt_lapCountAmount", env.Img_LapCount.transform);
        env.Img_LapCount.gameObject.SetActive(false);
        env.Img_PlayerPosition = Layout.Image("Img_PlayerPosition", canvas.transform, Layout.Sprite("position_panel"));
        env.txt_PlayerPosition = Layout.Tmp("txt_PlayerPosition", env.Img_PlayerPosition.transform);
        env.Img_PlayerPosition.gameObject.SetActive(false);
        env.TimeShow = Layout.Tmp("TimeShow", canvas.transform, "00:00");
        objects.MiniMap = Layout.Image("MiniMap", canvas.transform, Layout.Sprite("mini_map")).gameObject;

        objects._GamePlayMusic = Layout.Obj("GamePlayMusic", null, typeof(AudioSource)).GetComponent<AudioSource>();
        objects._GamePlayMusic.clip = Layout.Clip("race_music");
        Layout.Obj("FramePerSecond", null, typeof(FramePerSecond));
    }

    /// <summary>The sprite over a racing car that shows its rank.</summary>
    static void PositionLabel(GameObject car) =>
        Layout.Obj("PositionLabel", car.transform, typeof(PositionLabelController)).transform.localPosition = new Vector3(0, 3, 0);

    /// <summary>Puts the car's four wheels on the ground or lifts them off.</summary>
    public static void SetWheelsGrounded(GameObject car, bool grounded)
    {
        foreach (var wheel in car.GetComponentsInChildren<RCC_WheelCollider>(true)) wheel.isGrounded = grounded;
    }
}
