// The garage scene, CarSelection, and the seven car prefabs it shares with the race.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>The seven cars in EnumCarNames order; the garage and the race spawn these same
    /// prefabs, so paint set in the garage carries over to the race.</summary>
    public static RCC_CarControllerV3[] CarPrefabs;

    /// <summary>The cars' diamond prices; the first car is free.</summary>
    static readonly int[] CarDiamondPrices = { 0, 20, 40, 60, 80, 100, 120 };

    /// <summary>Each car: the controller with its speed and torque, the body mesh at child 0 of
    /// child 0 (starting White), a solid collider tagged PlayerCollider, four wheels and a
    /// switched-off lap timer and a position label.</summary>
    public static void BuildCarPrefabs()
    {
        var names = (EnumCarNames[])System.Enum.GetValues(typeof(EnumCarNames));
        CarPrefabs = new RCC_CarControllerV3[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            var car = Engine.Prefab(names[i].ToString(), typeof(RCC_CarControllerV3), typeof(Rigidbody), typeof(CarName),
                typeof(Velnotia.PositionSystem.CarHandler));
            car.tag = "Player";
            var controller = car.GetComponent<RCC_CarControllerV3>();
            controller.maxspeed = 200 + 10 * i;
            controller.engineTorque = 1800 + 200 * i;
            car.GetComponent<Velnotia.PositionSystem.CarHandler>().enabled = false;

            var carName = car.GetComponent<CarName>();
            carName.ECarNames = names[i];
            float speed = 100 + 50 * i, acceleration = 150 + 50 * i;
            carName.clsCarInfo = new CarInfo
            {
                LowSpeed = speed, MedSpeed = 2 * speed, HighSpeed = 3 * speed, MaxSpeed = 4 * speed,
                LowAcceleration = acceleration, MedAcceleration = 2 * acceleration,
                HighAcceleration = 3 * acceleration, MaxAcceleration = 4 * acceleration,
                CarBuyAmount = CarDiamondPrices[i],
                CarRotationSpeed = 0.5f,
            };

            var model = Layout.Obj("Model", car.transform);
            Layout.Obj("Body", model.transform, typeof(MeshFilter)).GetComponent<MeshFilter>().mesh = Layout.Mesh(names[i] + "_White");
            var collider = Layout.Obj("Collider", car.transform);
            collider.tag = "PlayerCollider";
            Layout.Box(collider, new Vector3(2, 1.5f, 4), false);
            PositionLabel(car);

            controller.FrontLeftWheelCollider = Wheel("Wheel_FL", car, new Vector3(-0.9f, 0, 1.4f));
            controller.FrontRightWheelCollider = Wheel("Wheel_FR", car, new Vector3(0.9f, 0, 1.4f));
            controller.RearLeftWheelCollider = Wheel("Wheel_RL", car, new Vector3(-0.9f, 0, -1.4f));
            controller.RearRightWheelCollider = Wheel("Wheel_RR", car, new Vector3(0.9f, 0, -1.4f));
            CarPrefabs[i] = controller;
        }
    }

    static RCC_WheelCollider Wheel(string name, GameObject car, Vector3 at)
    {
        var wheel = Layout.Obj(name, car.transform, typeof(RCC_WheelCollider));
        wheel.transform.localPosition = at;
        return wheel.GetComponent<RCC_WheelCollider>();
    }

    /// <summary>The garage: LevelInit for the managers, the garage controller with the car prefabs,
    /// the spawn point and the parent of the spawned cars, the selection camera, and under the
    /// garage canvas the main screen first, then the colour, upgrade and message panels.</summary>
    public static void CarSelection()
    {
        LevelInit();
        var garage = Layout.Obj("CarSelection").AddComponent<RCC_CarSelectionExample>();
        garage.spawnableVehicles = CarPrefabs;
        garage.spawnPosition = Layout.Obj("SpawnPosition").transform;
        garage.SpawnsCarParent = Layout.Obj("SpawnedCars");
        var camera = Layout.Obj("RCCCamera", null, typeof(Camera), typeof(RCC_Camera), typeof(RCC_CameraCarSelection));
        camera.transform.position = new Vector3(0, 2, -7);
        garage.RCCCamera = camera.GetComponent<RCC_Camera>();

        BodyMeshes(garage);

        var canvas = Layout.Obj("GarageCanvas", null, typeof(RectTransform), typeof(Canvas));
        var panels = garage._ClsPanels;
        panels._Canvas = canvas;
        panels.pnl_MainScreen = MainScreen(garage, canvas.transform);
        panels.pnl_ColorSelection = ColorPanel(garage, canvas.transform);
        panels.pnl_Upgrade = UpgradePanel(garage, canvas.transform);
        // The coin balance shows on the main screen, the colour panel and the upgrade panel.
        garage._ClsText.txt_CoinAmount = new[] { panels.pnl_MainScreen, panels.pnl_ColorSelection, panels.pnl_Upgrade }
            .Select(p => p.transform.Find("txt_Coins").GetComponent<TMP_Text>()).ToArray();

        panels.pnl_Message = Layout.Panel("pnl_Message", canvas.transform, false);
        Layout.Tmp("txt_Message", panels.pnl_Message.transform, "Not enough coins");
        // Any tap closes this panel (the controller's Update); this button takes the tap.
        Layout.Button("Btn_Message", panels.pnl_Message.transform, garage, "FncSoundClickButton");

        panels.pnl_PaintMessage = Layout.Panel("pnl_PaintMessage", canvas.transform, false);
        Layout.Tmp("txt_PaintMessage", panels.pnl_PaintMessage.transform, "Unlock this car to paint it");
        ClickButton("Btn_MessageOK", panels.pnl_PaintMessage.transform, garage, "FnButton", Layout.Self);

        panels.pnl_CarUnloked = Layout.Panel("pnl_CarUnloked", canvas.transform, false);
        Layout.Tmp("txt_UnlockQuestion", panels.pnl_CarUnloked.transform, "Unlock this car for diamonds?");
        // The diamond price shows on the main screen and on the unlock panel.
        garage._ClsText.CarPurchaseAmount = new[] { garage._ClsText.CarPurchaseAmount[0], Layout.Tmp("txt_UnlockPrice", panels.pnl_CarUnloked.transform) };
        garage._ClsButtons.btn_CarPurchaseOk = ClickButton("Btn_CarPurchaseOk", panels.pnl_CarUnloked.transform, garage, "FnButton", Layout.Self).gameObject;
        ClickButton("Btn_CarPurchaseCancel", panels.pnl_CarUnloked.transform, garage, "FnButton", Layout.Self);

        panels.pnl_ConfirmColorPurchase = Layout.Panel("pnl_ConfirmColorPurchase", canvas.transform, false);
        Layout.Tmp("txt_ColorQuestion", panels.pnl_ConfirmColorPurchase.transform, "Buy this colour for coins?");
        garage._ClsText.txtColorPurchaseAmount = Layout.Tmp("txtColorPurchaseAmount", panels.pnl_ConfirmColorPurchase.transform);
        garage._ClsButtons.btn_ColorPurchaseOK = ClickButton("Btn_PurchaseOk", panels.pnl_ConfirmColorPurchase.transform, garage, "FnButton", Layout.Self).gameObject;
        ClickButton("Btn_PurchaseCancel", panels.pnl_ConfirmColorPurchase.transform, garage, "FnButton", Layout.Self);
    }

    /// <summary>A button wired to the method and then to the click sound, as the garage's buttons are.</summary>
    static Button ClickButton(string name, Transform parent, Object target, string method, object argument = null)
    {
        var button = Layout.Button(name, parent, target, method, argument);
        Layout.Wire(button, target, "FncSoundClickButton");
        return button;
    }

    /// <summary>Car name, lock, diamond price, the buttons of an owned car (equip, upgrade) and of a
    /// locked one (unlock), browsing, paint, test drive, free diamonds, back, and the balances.</summary>
    static GameObject MainScreen(RCC_CarSelectionExample garage, Transform canvas)
    {
        var main = Layout.Panel("pnl_MainScreen", canvas);
        var text = garage._ClsText;
        var images = garage._ClsImages;
        var buttons = garage._ClsButtons;
        text.txtCarName = Layout.Tmp("txtCarName", main.transform);
        images.Img_Lock = Layout.Image("Img_Lock", main.transform, Layout.Sprite("lock"));
        images.Img_Diamand = Layout.Image("Img_Diamand", main.transform, Layout.Sprite("diamond"));
        text.CarPurchaseAmount = new[] { Layout.Tmp("txt_CarPrice", images.Img_Diamand.transform) };
        buttons.Btn_Equip = ClickButton("Btn_Equip", main.transform, garage, "FncSelectVehical").gameObject;
        buttons.btn_Upgrade = ClickButton("btn_Upgrade", main.transform, garage, "FnActivePnl_Upgrade", true).gameObject;
        buttons.btn_UnlockedCar = ClickButton("Btn_CarUnlocked", main.transform, garage, "FnButton", Layout.Self).gameObject;
        ClickButton("Btn_Next", main.transform, garage, "NextVehicle");
        ClickButton("Btn_Previous", main.transform, garage, "PreviousVehicle");
        ClickButton("Btn_ChooseColor", main.transform, garage, "FncOnClickChooseColor");
        ClickButton("Btn_TestDrive", main.transform, garage, "SelectVehicle");
        ClickButton("Btn_TestDriveEnd", main.transform, garage, "DeSelectVehicle");
        ClickButton("Btn_FreeDiamonds", main.transform, garage, "FncIncrementDiamand");
        ClickButton("Back_Btn_GarageMainMenu", main.transform, garage, "FnButton", Layout.Self);
        Layout.Tmp("txt_Coins", main.transform);
        text.txt_DiamandAmount = new[] { Layout.Tmp("txt_Diamonds", main.transform) };
        return main;
    }

    /// <summary>Colour prices in coins, in EnumCarColors order; the first colour is free.</summary>
    static readonly int[] ColorPrices = { 0, 100, 150, 200, 250, 300, 350 };

    /// <summary>The seven colour buttons, alone under one parent in EnumCarColors order, so the
    /// first is the free one. A locked colour's button is switched off; its lock image on top
    /// takes the tap and hands the colour button to FncChangeCarColor, to offer it for coins.</summary>
    static GameObject ColorPanel(RCC_CarSelectionExample garage, Transform canvas)
    {
        var panel = Layout.Panel("pnl_ColorSelection", canvas, false);
        var row = Layout.Obj("Colors", panel.transform, typeof(RectTransform));
        var colors = (EnumCarColors[])System.Enum.GetValues(typeof(EnumCarColors));
        for (int i = 0; i < colors.Length; i++)
        {
            var button = ClickButton("Btn_" + colors[i] + "Color", row.transform, garage, "FncChangeCarColor", Layout.Self);
            button.GetComponent<Image>().sprite = Layout.Sprite(colors[i].ToString());
            var handler = button.gameObject.AddComponent<ColorButtonHandler>();
            handler.carSelectionExampleScript = garage;
            handler.ECarColor = colors[i];
            handler.UnLockAmount = ColorPrices[i];
            handler.TicImage = Layout.Image("Img_Tick", button.transform, Layout.Sprite("tick"));
            var lockButton = ClickButton("Btn_" + colors[i] + "ColorLock", button.transform, garage, "FncChangeCarColor", button);
            lockButton.GetComponent<Image>().sprite = Layout.Sprite("lock");
            handler.LockImage = lockButton.GetComponent<Image>();
            Layout.Tmp("txt_Price", lockButton.transform, ColorPrices[i].ToString());
        }
        ClickButton("Btn_ColorBack", panel.transform, garage, "FnOnClickChooseColorback");
        Layout.Tmp("txt_Coins", panel.transform);
        return panel;
    }

    /// <summary>Speed and acceleration: bar, four tier pips, next price and buy button each, the
    /// hand hint, the acceleration message button and the close button.</summary>
    static GameObject UpgradePanel(RCC_CarSelectionExample garage, Transform canvas)
    {
        var panel = Layout.Panel("pnl_Upgrade", canvas, false);
        var images = garage._ClsImages;
        images.PowerUpgrade = Layout.Sprite("pip_on");
        images.PowerNotUpgrade = Layout.Sprite("pip_off");
        images.img_Speed_Silder = Layout.Image("img_Speed_Silder", panel.transform, Layout.Sprite("bar"));
        images.SpeedPowerBack = Pips("SpeedPip", panel.transform);
        garage._ClsText.txtSpeedUpgradeAmount = Layout.Tmp("txtSpeedUpgradeAmount", panel.transform);
        ClickButton("Btn_SpeedCoin", panel.transform, garage, "FnButton", Layout.Self);
        images.img_Acceleration_Silder = Layout.Image("img_Acceleration_Silder", panel.transform, Layout.Sprite("bar"));
        images.AccelerationPowerBack = Pips("AccelerationPip", panel.transform);
        garage._ClsText.txtAccelerationUpgradeAmount = Layout.Tmp("txtAccelerationUpgradeAmount", panel.transform);
        ClickButton("Btn_AccelerationCoin", panel.transform, garage, "FnButton", Layout.Self);
        ClickButton("Btn_AccelerationMessage", panel.transform, garage, "FnShowAccelerationMessagePanel");
        var hand = Layout.Image("HandHint", panel.transform, Layout.Sprite("hand"));
        garage.clsAnimator.HandAnim = hand.gameObject.AddComponent<Animator>();
        hand.gameObject.SetActive(false);
        ClickButton("Btn_UpgradeClose", panel.transform, garage, "FnActivePnl_Upgrade", false);
        Layout.Tmp("txt_Coins", panel.transform);
        return panel;
    }

    static Image[] Pips(string name, Transform parent)
    {
        var pips = new Image[4];
        for (int i = 0; i < pips.Length; i++) pips[i] = Layout.Image(name + (i + 1), parent, Layout.Sprite("pip_off"));
        return pips;
    }

    /// <summary>One placeholder body mesh per car and colour, named car_colour.</summary>
    static void BodyMeshes(RCC_CarSelectionExample garage)
    {
        object[] groups = { garage.cls_carDerbyMesh, garage.cls_carMuscleMesh, garage.cls_CarMuscleSportsMesh, garage.cls_CarRalleyMesh,
            garage.cls_CarStockMesh, garage.cls_CarStreetMesh, garage.cls_CarSuperSportsMesh };
        var names = (EnumCarNames[])System.Enum.GetValues(typeof(EnumCarNames));
        for (int i = 0; i < groups.Length; i++)
            foreach (EnumCarColors color in System.Enum.GetValues(typeof(EnumCarColors)))
                groups[i].GetType().GetField(color + "Color").SetValue(groups[i], Layout.Mesh(names[i] + "_" + color));
    }
}
