/*
 * Plays the CarSelection scene through the host with named clicks and waits, then checks the
 * screen text and PlayerPrefs. The areas covered are browsing, buying cars with diamonds, buying
 * and applying colours with coins, upgrade tiers, equipping, test drives, free diamonds and the
 * way back to the main menu. Garage writes balances and owned-car flags before booting, so each
 * test starts from a known save. Panel and Section cut one panel out of the screen text, so a name
 * seen elsewhere on screen cannot satisfy an assertion. The car order these tests rely on is
 * Derby, then Muscle Car on Next, with SuperSports Car before Derby on Previous.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The garage played through the host: browse, buy, paint, upgrade, choose and
/// test-drive cars, free diamonds and the way back, and the rules they rest on.
/// </summary>
public class GarageTests : HostTest
{
    /// <summary>Opens the garage with the given balances and cars already owned.</summary>
    static void Garage(int coins = 0, int diamonds = 0, params string[] owned)
    {
        // Every key is written before Boot, so whatever the scene reads at start-up sees these
        // values. An owned car is marked with the int 1 stored under its name.
        PlayerPrefs.SetInt("CoinsAmount", coins);
        PlayerPrefs.SetInt("DiamandAmount", diamonds);
        foreach (var car in owned) PlayerPrefs.SetInt(car, 1);
        PlayerPrefs.Save();
        Boot("CarSelection");
        // A short wait lets the booted scene run before any click is sent.
        Run("wait 0.1");
    }

    /// <summary>
    /// Single throws unless exactly one CarName sits under the spawn parent, so every call also
    /// checks that only one car is spawned.
    /// </summary>
    static GameObject ShownCar() =>
        Find<RCC_CarSelectionExample>().SpawnsCarParent.GetComponentsInChildren<CarName>().Single().gameObject;

    static string Panel(string name) => Section(Show(), "[panel] " + name);

    /// <summary>The lines of one panel in the screen text, up to the next panel.</summary>
    static string Section(string screen, string start)
    {
        // A missing start gives an empty string, so a Contains assertion on it fails and
        // DoesNotContain passes.
        int at = screen.IndexOf(start);
        if (at < 0) return "";
        // The section ends at the next line that begins with "[" in its first column, so indented
        // child lines stay inside it. For example, "[panel] A\n  x\n[panel] B" cut at "[panel] A"
        // gives "[panel] A\n  x".
        int end = screen.IndexOf("\n[", at + 1);
        return end < 0 ? screen.Substring(at) : screen.Substring(at, end - at);
    }

    [Fact]
    public void BrowseWrapsAndShowsNameLockAndPrice()
    {
        // This path comes from a full boot through the main menu, not from Garage, so the starting
        // car is whatever the default save selects.
        Boot();
        Run("wait 6", "click Btn_MainGarage");
        var screen = Show();
        Assert.Contains("scene: CarSelection", screen);
        Assert.Contains("txtCarName: Derby", screen);
        Assert.Contains("mesh=Derby_White", screen);
        Assert.DoesNotContain("Img_Lock", screen);

        // Previous from the first car wraps to the last one, which is locked and shows its price.
        Run("click Btn_Previous");
        screen = Show();
        Assert.Contains("txtCarName: SuperSports Car", screen);
        Assert.Contains("[image] Img_Lock", screen);
        Assert.Contains("txt_CarPrice: 120", screen);
        Assert.Contains("mesh=SuperSports_White", screen);

        // Two Next presses from SuperSports Car wrap past Derby to Muscle Car.
        Run("click Btn_Next", "click Btn_Next");
        screen = Show();
        Assert.Contains("txtCarName: Muscle Car", screen);
        Assert.Contains("txt_CarPrice: 20", screen);
        // Browsing must leave only one car with CarName active anywhere in the scene.
        Assert.Single(Engine.AllObjects(), g => g.GetComponent<CarName>() != null && g.activeInHierarchy);
    }

    [Fact]
    public void BuyCarWithDiamonds()
    {
        Garage(diamonds: 30);
        // Muscle Car costs 20 diamonds, so a balance of 30 is enough.
        Run("click Btn_Next", "click Btn_CarUnlocked");
        Assert.Contains("txt_UnlockPrice: 20", Panel("pnl_CarUnloked"));
        Run("click Btn_CarPurchaseOk");
        var screen = Show();
        Assert.DoesNotContain("pnl_CarUnloked", screen);
        Assert.DoesNotContain("Img_Lock", screen);
        Assert.Contains("[button] Btn_Equip", screen);
        // 30 − 20 leaves 10, and the screen text and the saved key must agree.
        Assert.Contains("txt_Diamonds: 10", screen);
        Assert.Equal(10, PlayerPrefs.GetInt("DiamandAmount"));
        Assert.Equal(1, PlayerPrefs.GetInt("Muscle"));
    }

    [Fact]
    public void PaintBuysColourWithCoinsAndSwapsBodyMesh()
    {
        Garage(coins: 500);
        // Red is locked for Derby and costs 100 coins.
        Run("click Btn_ChooseColor", "click Btn_RedColorLock");
        var confirm = Panel("pnl_ConfirmColorPurchase");
        Assert.Contains("txtColorPurchaseAmount: 100", confirm);
        // With 500 coins the offer's OK button can be pressed.
        Assert.DoesNotContain("(not interactable)", confirm);

        Run("click Btn_PurchaseOk");
        var screen = Show();
        // Buying a colour does not apply it, so the body keeps its white mesh.
        Assert.Contains("mesh=Derby_White", screen);
        Assert.DoesNotContain("Btn_RedColorLock", screen);
        Assert.Contains("txt_Coins: 400", screen);

        // Now owned, the colour is put on with no offer.
        Run("click Btn_RedColor");
        screen = Show();
        Assert.Contains("mesh=Derby_Red", screen);
        Assert.DoesNotContain("pnl_ConfirmColorPurchase", screen);
        // The prefab the race spawns is painted too.
        Assert.Equal("Derby_Red", Scenes.CarPrefabs[0].transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh.name);

        Run("click Btn_WhiteColor", "click Btn_ColorBack");
        screen = Show();
        Assert.Contains("mesh=Derby_White", screen);
        Assert.Contains("[panel] pnl_MainScreen", screen);
        // Going back through white leaves the balance at 500 − 100.
        Assert.Equal(400, PlayerPrefs.GetInt("CoinsAmount"));
    }

    [Fact]
    public void UpgradeTiersShowBarsPipsAndNextPrice()
    {
        Garage(coins: 1000);
        Run("click btn_Upgrade");
        var upgrade = Panel("pnl_Upgrade");
        // Derby: Low tiers are free, so the Med prices show with the first pips lit.
        Assert.Contains("img_Speed_Silder sprite=bar fill=0.40", upgrade);
        Assert.Contains("SpeedPip1 sprite=pip_on", upgrade);
        Assert.Contains("SpeedPip2 sprite=pip_off", upgrade);
        Assert.Contains("txtSpeedUpgradeAmount: 200", upgrade);
        Assert.Contains("txtAccelerationUpgradeAmount: 300", upgrade);
        Assert.Contains("[image] HandHint", upgrade);

        // 1000 − 200 − 300 leaves 500. Each bar and price moves up one tier: speed goes from 0.40
        // to 0.52 and 200 to 300, acceleration from 300 to 450.
        Run("click Btn_SpeedCoin", "click Btn_AccelerationCoin");
        upgrade = Panel("pnl_Upgrade");
        Assert.Contains("img_Speed_Silder sprite=bar fill=0.52", upgrade);
        Assert.Contains("SpeedPip2 sprite=pip_on", upgrade);
        Assert.Contains("txtSpeedUpgradeAmount: 300", upgrade);
        Assert.Contains("img_Acceleration_Silder sprite=bar fill=0.40", upgrade);
        Assert.Contains("AccelerationPip2 sprite=pip_on", upgrade);
        Assert.Contains("txtAccelerationUpgradeAmount: 450", upgrade);
        Assert.Contains("txt_Coins: 500", upgrade);
        Assert.DoesNotContain("HandHint", upgrade);
        // After the first upgrade the hand hint is hidden and HandIndicator is saved as 1, so the
        // hint stays hidden.
        Assert.Equal(1, PlayerPrefs.GetInt("HandIndicator"));

        Run("click Btn_UpgradeClose");
        Assert.Contains("[panel] pnl_MainScreen", Show());
    }

    [Fact]
    public void EquipAndTestDrive()
    {
        Garage(owned: "Muscle");
        Run("click Btn_Next", "click Btn_Equip");
        // Equipping saves the index of the shown car, and Muscle Car is index 1.
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehical"));

        var car = ShownCar();
        var controller = car.GetComponent<RCC_CarControllerV3>();
        var selection = Find<RCC_CameraCarSelection>();
        // Before the test drive the car cannot be driven.
        Run("drive RCCCamera");
        Assert.Equal(Vector3.zero, car.transform.position);
        Run("click Btn_TestDrive");
        // A test drive makes the shown car the player vehicle, gives it control and turns off the
        // selection camera.
        Assert.Same(controller, RCC.PlayerVehicle);
        Assert.True(controller.canControl);
        Assert.False(selection.enabled);

        Run("drive RCCCamera");
        Assert.NotEqual(Vector3.zero, car.transform.position);
        // Ending the drive undoes each of those steps and puts the car back at the origin.
        Run("click Btn_TestDriveEnd");
        Assert.Null(RCC.PlayerVehicle);
        Assert.False(controller.canControl);
        Assert.True(selection.enabled);
        Assert.Equal(Vector3.zero, car.transform.position);
    }

    [Fact]
    public void FreeDiamondsAddThree()
    {
        Garage(diamonds: 5);
        Run("click Btn_FreeDiamonds");
        // 5 + 3 = 8, both on screen and in the saved key.
        Assert.Contains("txt_Diamonds: 8", Show());
        Assert.Equal(8, PlayerPrefs.GetInt("DiamandAmount"));
    }

    [Fact]
    public void BackToMainMenu()
    {
        Boot();
        // The waits cover the loading scenes before the garage button exists.
        Run("wait 6", "click Btn_MainGarage", "click Back_Btn_GarageMainMenu", "wait 0.1");
        var screen = Show();
        Assert.Contains("scene: MainMenu", screen);
        Assert.Contains("[panel] pnl_MainManu", screen);
        Assert.Contains("[mesh] GarageCar", screen);
        // Both garage-return flags are used up by the main menu.
        Assert.Equal(0, PlayerPrefs.GetInt("GarageMainMenu"));
        Assert.Equal(0, PlayerPrefs.GetInt("GarageBackButton"));
    }

    [Fact]
    public void CarSpinsOnlyInCarSelection()
    {
        Garage();
        var car = ShownCar().transform;
        float before = car.eulerAngles.y;
        Run("wait 1");
        // 0.5 degrees a frame for 50 frames.
        Assert.InRange((car.eulerAngles.y - before + 360f) % 360f, 24f, 26f);

        // The same prefab spawned in the race stands still.
        PlayerPrefs.SetString("TrackName", "RaceCity");
        Run("scene GamePlay");
        car = Find<ScManager>().PlayerCarClone.transform;
        Assert.NotNull(car.GetComponent<CarName>());
        before = car.eulerAngles.y;
        Run("wait 1");
        // The race copy of the car must not turn at all.
        Assert.Equal(before, car.eulerAngles.y);
    }

    [Fact]
    public void FirstCarFirstColourAndFirstTiersAreFree()
    {
        // No coins are given, so anything owned here was granted for free, not bought.
        Garage(diamonds: 100, coins: 0);
        Assert.Equal(1, PlayerPrefs.GetInt("Derby"));
        Assert.Equal(1, PlayerPrefs.GetInt("DerbyLowSpeed"));
        Assert.Equal(1, PlayerPrefs.GetInt("DerbyLowAcceleration"));
        Run("click Btn_ChooseColor");
        Assert.Equal(1, PlayerPrefs.GetInt("DerbyWhite"));
        Assert.Equal(0, PlayerPrefs.GetInt("DerbyRed"));

        // A bought car gets its first colour free, but not its first tiers.
        Run("click Btn_ColorBack", "click Btn_Next", "click Btn_CarUnlocked", "click Btn_CarPurchaseOk", "click Btn_ChooseColor");
        var colours = Panel("pnl_ColorSelection");
        // Matching up to the line end means the white button carries no "Lock" suffix or "(not
        // interactable)" marker. The "\r" characters are removed so the check holds for either
        // line ending.
        Assert.Contains("[button] Btn_WhiteColor\n", colours.Replace("\r", ""));
        Assert.Contains("Btn_RedColorLock", colours);
        Assert.Equal(0, PlayerPrefs.GetInt("MuscleLowSpeed"));
        Run("click Btn_ColorBack", "click btn_Upgrade");
        // A bought car starts below its first tier, so the first offer is its Low price of 150 and
        // the first pip is off.
        Assert.Contains("txtSpeedUpgradeAmount: 150", Show());
        Assert.Contains("SpeedPip1 sprite=pip_off", Show());
    }

    [Fact]
    public void TiersAreBoughtInOrderUpToMax()
    {
        Garage(coins: 2000, owned: "Muscle");
        Run("click Btn_Next", "click btn_Upgrade");
        var controller = ShownCar().GetComponent<RCC_CarControllerV3>();
        // The four tiers cost 150 + 300 + 450 + 600 = 1500, so 500 of the 2000 coins remain. Each
        // purchase raises maxspeed to the matching value.
        int[] prices = { 150, 300, 450, 600 };
        float[] speeds = { 210, 270, 350, 450 };
        int coins = 2000;
        for (int tier = 0; tier < 4; tier++)
        {
            Assert.Contains("txtSpeedUpgradeAmount: " + prices[tier], Show());
            Run("click Btn_SpeedCoin");
            coins -= prices[tier];
            Assert.Equal(coins, PlayerPrefs.GetInt("CoinsAmount"));
            Assert.Equal(speeds[tier], controller.maxspeed);
        }
        var upgrade = Panel("pnl_Upgrade");
        // After the last tier the price text reads " Max" with a leading space, the last pip is
        // lit and the bar is full.
        Assert.Contains("txtSpeedUpgradeAmount:  Max", upgrade);
        Assert.Contains("SpeedPip4 sprite=pip_on", upgrade);
        Assert.Equal(1f, Find<RCC_CarSelectionExample>()._ClsImages.img_Speed_Silder.fillAmount);

        // Every tier owned: another press takes nothing.
        Run("click Btn_SpeedCoin");
        Assert.Equal(coins, PlayerPrefs.GetInt("CoinsAmount"));
        Assert.Equal(450f, controller.maxspeed);
    }

    [Fact]
    public void ShortBalanceTakesNothing()
    {
        Garage(coins: 50, diamonds: 10);
        // A car: the OK button cannot be pressed.
        Run("click Btn_Next", "click Btn_CarUnlocked");
        // Muscle Car costs 20 diamonds and only 10 are held, so OK is disabled and pressing it
        // buys nothing.
        Assert.Contains("[button] Btn_CarPurchaseOk (not interactable)", Show());
        Run("click Btn_CarPurchaseOk", "click Btn_CarPurchaseCancel");
        Assert.Equal(0, PlayerPrefs.GetInt("Muscle"));

        // A colour: the message shows instead of the offer, and the next tap closes it.
        Run("click Btn_Previous", "click Btn_ChooseColor", "click Btn_RedColorLock");
        var screen = Show();
        Assert.Contains("[panel] pnl_Message", screen);
        Assert.DoesNotContain("pnl_ConfirmColorPurchase", screen);
        Run("click Btn_Message");
        Assert.DoesNotContain("pnl_Message", Show());

        // A tier: the message shows.
        Run("click Btn_ColorBack", "click btn_Upgrade", "click Btn_SpeedCoin");
        Assert.Contains("[panel] pnl_Message", Show());
        Assert.Equal(0, PlayerPrefs.GetInt("DerbyMedSpeed"));
        Assert.Equal(50, PlayerPrefs.GetInt("CoinsAmount"));
        Assert.Equal(10, PlayerPrefs.GetInt("DiamandAmount"));
    }

    [Fact]
    public void LockedCarShowsPaintMessage()
    {
        Garage(coins: 1000);
        // Muscle Car is not owned, so choosing a colour opens the paint message instead of the
        // colour panel.
        Run("click Btn_Next", "click Btn_ChooseColor");
        var screen = Show();
        Assert.Contains("[panel] pnl_PaintMessage", screen);
        Assert.DoesNotContain("pnl_ColorSelection", screen);
        Run("click Btn_MessageOK");
        Assert.DoesNotContain("pnl_PaintMessage", Show());
    }
}
