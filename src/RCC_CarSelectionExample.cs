/*
 * Runs a garage screen: cars are spawned once and shown one at a time, bought with diamonds,
 * repainted, and upgraded with coins, while ownership and upgrade levels live in PlayerPrefs under
 * keys built from the car's enum name, such as DerbyMedSpeed. Start spawns every car inactive and
 * shows the one at selectedIndex. NextVehicle and PreviousVehicle swap the car and refresh
 * CurrentCar and ECurrentCarName, which the buy and upgrade methods read. Buttons reach the class
 * through FnButton, which dispatches on the button's GameObject name, and through public handlers.
 * Speed and acceleration each climb four levels, one per press.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class RCC_CarSelectionExample : MonoBehaviour
{
    /// <summary>
    /// Prefabs to spawn. Their order fixes each car's index, and _spawnedVehicles keeps the same
    /// order, so FncChangeCarColor can use selectedIndex to address both arrays.
    /// </summary>
    public RCC_CarControllerV3[] spawnableVehicles;
    public Transform spawnPosition;
    /// <summary>
    /// Index into _spawnedVehicles of the car on show. Its inspector value picks the first car and
    /// must be below the number of prefabs, or CreateVehicles throws when it indexes the list.
    /// NextVehicle and PreviousVehicle wrap it at both ends.
    /// </summary>
    public int selectedIndex;
    /// <summary>
    /// Start searches the scene for it when left empty. Its RCC_CameraCarSelection component, if
    /// present, is switched on while browsing and off while a car is selected for driving.
    /// </summary>
    public RCC_Camera RCCCamera;
    [Space]
    public _CarDerbyMesh cls_carDerbyMesh;
    [Space]
    public _CarMuscleMesh cls_carMuscleMesh;
    [Space]
    public _CarMuscleSportsMesh cls_CarMuscleSportsMesh;
    [Space]
    public _CarRalleyMesh cls_CarRalleyMesh;
    [Space]
    public _CarStockMesh cls_CarStockMesh;
    [Space]
    public _CarStreetMesh cls_CarStreetMesh;
    [Space]
    public _CarSuperSportsMesh cls_CarSuperSportsMesh;
    [Space]
    public _CarSelectionPanels _ClsPanels;
    [Space]
    public _CarSelectionButtons _ClsButtons;
    [Space]
    public _CarSelctionImages _ClsImages;
    [Space]
    public _CarSelectionText _ClsText;
    [Space]
    public _Animator clsAnimator;

    [Space]
    public bool IsTestMode;
    [Space]
    GameObject CurrentCar;

    [Space]
    public EnumCarNames ECurrentCarName;
    [Space]
    public GameObject SpawnsCarParent;

    /// <summary>
    /// Spawned instances, one per prefab in the same order. The car shown is the one at
    /// selectedIndex.
    /// </summary>
    List<RCC_CarControllerV3> _spawnedVehicles = new List<RCC_CarControllerV3>();


    /// <summary>
    /// Fills every coin and diamond label from PlayerPrefs, spawns the cars, leaves only the
    /// canvas's first panel active and hides the colour purchase confirmation.
    /// </summary>
    void Start()
    {
        // GetInt returns 0 for a key that was never saved, so a first run shows 0 coins and 0
        // diamonds.
        for (int i = 0; i < _ClsText.txt_CoinAmount.Length; i++)
        {
            _ClsText.txt_CoinAmount[i].text = PlayerPrefs.GetInt("CoinsAmount").ToString();
        }
        for (int i = 0; i < _ClsText.txt_DiamandAmount.Length; i++)
        {
            _ClsText.txt_DiamandAmount[i].text = PlayerPrefs.GetInt("DiamandAmount").ToString();
        }
        // Unity's implicit bool test treats an unassigned or destroyed camera as false, so the
        // scene search fills it.
        if (!RCCCamera) RCCCamera = FindObjectOfType<RCC_Camera>();

        CreateVehicles();

        FnStartPanels();

        _ClsPanels.pnl_ConfirmColorPurchase.SetActive(false);
    }
    /// <summary>
    /// Closes the shared message panel on any left mouse press while it is open. Every
    /// not-enough-funds or info message is therefore dismissed by the next click anywhere.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && _ClsPanels.pnl_Message.activeInHierarchy)
        {
            _ClsPanels.pnl_Message.SetActive(false);
        }
    }
    /// <summary>
    /// Spawns one instance of every prefab at spawnPosition, hidden and parented under
    /// SpawnsCarParent, then shows the one at selectedIndex and loads its ownership, upgrade bars
    /// and name. An empty spawnableVehicles or an out-of-range selectedIndex makes the list index
    /// throw. Every prefab needs a CarName component, because the chosen car's component is read at
    /// once.
    /// </summary>
    void CreateVehicles()
    {
        for (int i = 0; i < spawnableVehicles.Length; i++)
        {
            RCC_CarControllerV3 spawnedVehicle = RCC.SpawnRCC(spawnableVehicles[i], spawnPosition.position, spawnPosition.rotation, false, false, false);
            // Each car starts inactive so only the chosen one is visible. All instances share the
            // same spawn pose.
            spawnedVehicle.gameObject.SetActive(false);
            _spawnedVehicles.Add(spawnedVehicle);
            // Parenting appends the car as the last child. If SpawnsCarParent starts empty, the
            // first prefab ends at sibling index 0, which FncCheckCarBuy and the upgrade methods
            // treat as owned from the start.
            spawnedVehicle.transform.SetParent(SpawnsCarParent.transform);
        }
        _spawnedVehicles[selectedIndex].gameObject.SetActive(true);
        // CurrentCar and ECurrentCarName are set before the calls below because FncCheckCarBuy and
        // both upgrade methods read them to build keys and prices.
        CurrentCar = _spawnedVehicles[selectedIndex].gameObject;
        ECurrentCarName = _spawnedVehicles[selectedIndex].gameObject.GetComponent<CarName>().ECarNames;
        FncCheckCarBuy(_spawnedVehicles[selectedIndex].gameObject);
        FncCarSpeedUpgrade();
        FncCarAccelarationUpgrade();
        // The label for the first car is the bare enum name; NextVehicle and PreviousVehicle add a
        // " Car" suffix.
        _ClsText.txtCarName.text = _spawnedVehicles[selectedIndex].GetComponent<CarName>().ECarNames.ToString();
        // Turns on the camera's selection behaviour for browsing; SelectVehicle turns it off.
        if (RCCCamera && RCCCamera.GetComponent<RCC_CameraCarSelection>()) RCCCamera.GetComponent<RCC_CameraCarSelection>().enabled = true;
    }

    /// <summary>
    /// Moves to the following car and wraps to the first: with three cars, index 2 becomes 3 and
    /// then 0. Every car is hidden before the new one is shown, so exactly one stays active. The
    /// upgrade bars and buy state are then redrawn for it.
    /// </summary>
    public void NextVehicle()
    {
        selectedIndex++;

        if (selectedIndex > _spawnedVehicles.Count - 1)
            selectedIndex = 0;

        for (int i = 0; i < _spawnedVehicles.Count; i++)
            _spawnedVehicles[i].gameObject.SetActive(false);

        _spawnedVehicles[selectedIndex].gameObject.SetActive(true);
        CurrentCar = _spawnedVehicles[selectedIndex].gameObject;
        // The name is read before the upgrade calls because they build PlayerPrefs keys from
        // ECurrentCarName. In the reverse order the bars would show the previous car's levels.
        ECurrentCarName = CurrentCar.GetComponent<CarName>().ECarNames;
        FncCarSpeedUpgrade();
        FncCarAccelarationUpgrade();

        _ClsText.txtCarName.text = ECurrentCarName.ToString() + " Car";
        FncCheckCarBuy(_spawnedVehicles[selectedIndex].gameObject);
    }

    /// <summary>
    /// Mirror of NextVehicle that wraps backwards: with three cars, index 0 becomes -1 and then 2.
    /// The same order of field updates before the redraw applies.
    /// </summary>
    public void PreviousVehicle()
    {
        selectedIndex--;

        if (selectedIndex < 0)
            selectedIndex = _spawnedVehicles.Count - 1;

        for (int i = 0; i < _spawnedVehicles.Count; i++)
            _spawnedVehicles[i].gameObject.SetActive(false);

        _spawnedVehicles[selectedIndex].gameObject.SetActive(true);
        CurrentCar = _spawnedVehicles[selectedIndex].gameObject;
        ECurrentCarName = CurrentCar.GetComponent<CarName>().ECarNames;
        FncCarSpeedUpgrade();
        FncCarAccelarationUpgrade();

        _ClsText.txtCarName.text = ECurrentCarName.ToString() + " Car";
        FncCheckCarBuy(_spawnedVehicles[selectedIndex].gameObject);
    }

    /// <summary>
    /// Hands the car on show to RCC as the player vehicle, starts its engine, gives it input and
    /// turns off the camera's selection behaviour. DeSelectVehicle reverses these steps and puts
    /// the car back at the spawn pose.
    /// </summary>
    public void SelectVehicle()
    {
        RCC.RegisterPlayerVehicle(_spawnedVehicles[selectedIndex]);

        _spawnedVehicles[selectedIndex].StartEngine();
        _spawnedVehicles[selectedIndex].SetCanControl(true);

        if (RCCCamera && RCCCamera.GetComponent<RCC_CameraCarSelection>()) RCCCamera.GetComponent<RCC_CameraCarSelection>().enabled = false;
    }

    /// <summary>
    /// Releases the player vehicle and returns the car on show to spawnPosition with its engine off
    /// and input blocked. Its rigidbody's velocity, spin and inertia tensor are reset, so it sits
    /// still where it was spawned.
    /// </summary>
    public void DeSelectVehicle()
    {
        RCC.DeRegisterPlayerVehicle();

        // Acts on the car at selectedIndex, so this call expects selectedIndex to be unchanged
        // since SelectVehicle.
        _spawnedVehicles[selectedIndex].transform.position = spawnPosition.position;
        _spawnedVehicles[selectedIndex].transform.rotation = spawnPosition.rotation;
        _spawnedVehicles[selectedIndex].KillEngine();
        _spawnedVehicles[selectedIndex].SetCanControl(false);
        _spawnedVehicles[selectedIndex].GetComponent<Rigidbody>().ResetInertiaTensor();
        _spawnedVehicles[selectedIndex].GetComponent<Rigidbody>().velocity = Vector3.zero;
        _spawnedVehicles[selectedIndex].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        if (RCCCamera && RCCCamera.GetComponent<RCC_CameraCarSelection>()) RCCCamera.GetComponent<RCC_CameraCarSelection>().enabled = true;
    }

    /// <summary>
    /// Refreshes everything tied to owning the car on show. It marks the car at sibling index 0 as
    /// owned, toggles the lock, diamond and action controls by the saved flag, and writes the car's
    /// diamond price into every price label. It then enables the purchase OK button only when the
    /// balance covers the price. The parameter shadows the CurrentCar field, but the key still
    /// comes from ECurrentCarName, so both must refer to the same car.
    /// </summary>
    private void FncCheckCarBuy(GameObject CurrentCar)
    {
        string selectedcar = ECurrentCarName.ToString();
        // The car at sibling index 0 under its parent is free. Its ownership flag is written as 1
        // on every visit, so it never shows as locked.
        if (CurrentCar.transform.GetSiblingIndex() == 0)
        {
            PlayerPrefs.SetInt(selectedcar, 1);
        }

        FncCheckBuyStatus(selectedcar);

        for (int i = 0; i < _ClsText.CarPurchaseAmount.Length; i++)
            _ClsText.CarPurchaseAmount[i].text = CurrentCar.GetComponent<CarName>().clsCarInfo.CarBuyAmount.ToString();
        FncBuyCar(CurrentCar);
    }

    void FnStartPanels()  //to set active first child only
    {
        // Child 0 is switched off on the first pass and back on in every pass, so after the loop
        // it is the only active child. With three children the states end as on, off, off. With no
        // children nothing changes.
        for (int i = 0; i < _ClsPanels._Canvas.transform.childCount; i++)
        {
            _ClsPanels._Canvas.transform.GetChild(i).gameObject.SetActive(false);
            _ClsPanels._Canvas.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sets the purchase OK button's interactable state. It is on when the saved diamond balance is
    /// at least the car's CarBuyAmount (500 diamonds against a price of 500 counts) and off
    /// otherwise. btn_CarPurchaseOk needs a Button component.
    /// </summary>
    void FncBuyCar(GameObject _SelectedCar)
    {
        if (PlayerPrefs.GetInt("DiamandAmount") >= _SelectedCar.GetComponent<CarName>().clsCarInfo.CarBuyAmount)
            _ClsButtons.btn_CarPurchaseOk.GetComponent<Button>().interactable = true;
        else _ClsButtons.btn_CarPurchaseOk.GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// Buys the car on show with diamonds, but only when it is not owned yet and the balance covers
    /// its price, so an owned car is never charged. Example: 800 diamonds and a price of 500 leave
    /// 300, which is saved and written into every diamond label before the ownership flag is set to
    /// 1. FnButton calls this and redraws the lock state afterwards.
    /// </summary>
    private void FncBuyCarOk()
    {
        string selectedcar = ECurrentCarName.ToString();
        // Both conditions are read again from PlayerPrefs here, so the purchase does not depend on
        // the OK button's interactable state set by FncBuyCar.
        if (PlayerPrefs.GetInt(selectedcar) == 0 && PlayerPrefs.GetInt("DiamandAmount") >= CurrentCar.GetComponent<CarName>().clsCarInfo.CarBuyAmount)
        {
            int DiamondMinus = PlayerPrefs.GetInt("DiamandAmount") - CurrentCar.GetComponent<CarName>().clsCarInfo.CarBuyAmount;
            PlayerPrefs.SetInt("DiamandAmount", DiamondMinus);
            for (int i = 0; i < _ClsText.txt_DiamandAmount.Length; i++)
            {
                _ClsText.txt_DiamandAmount[i].text = PlayerPrefs.GetInt("DiamandAmount").ToString();
            }
            PlayerPrefs.SetInt(selectedcar, 1);
        }
    }

    /// <summary>
    /// When the flag is 1, shows the owned layout: equip and upgrade buttons, no lock or diamond
    /// icon. When the flag is 0, shows the locked layout with the unlock button. A missing key
    /// reads as 0, and any other stored value leaves the controls as they were.
    /// </summary>
    private void FncCheckBuyStatus(string selectedcar)
    {
        if (PlayerPrefs.GetInt(selectedcar) == 1)
        {
            _ClsImages.Img_Lock.gameObject.SetActive(false);
            _ClsButtons.Btn_Equip.SetActive(true);
            _ClsButtons.btn_Upgrade.SetActive(true);
            _ClsButtons.btn_UnlockedCar.SetActive(false);
            _ClsImages.Img_Diamand.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt(selectedcar) == 0)
        {
            _ClsImages.Img_Lock.gameObject.SetActive(true);
            _ClsButtons.Btn_Equip.SetActive(false);
            _ClsButtons.btn_Upgrade.SetActive(false);
            _ClsButtons.btn_UnlockedCar.SetActive(true);
            _ClsImages.Img_Diamand.gameObject.SetActive(true);
        }
    }

    

    /// <summary>
    /// Opens colour selection only for an owned car, closing the upgrade and main panels if they
    /// are open. For a car whose flag is 0 it shows the paint message instead, which Btn_MessageOK
    /// in FnButton closes.
    /// </summary>
    public void FncOnClickChooseColor()
    {
        string selectedcar = ECurrentCarName.ToString();
        if (PlayerPrefs.GetInt(selectedcar) == 1)
        {
            _ClsPanels.pnl_ColorSelection.SetActive(true);
            if (_ClsPanels.pnl_Upgrade.activeInHierarchy) _ClsPanels.pnl_Upgrade.SetActive(false);
            if (_ClsPanels.pnl_MainScreen.activeInHierarchy) _ClsPanels.pnl_MainScreen.SetActive(false);
        }
        if (PlayerPrefs.GetInt(selectedcar) == 0 && !_ClsPanels.pnl_PaintMessage.activeInHierarchy) _ClsPanels.pnl_PaintMessage.SetActive(true);

    }
    /// <summary>
    /// Leaves colour selection for the main screen. Each step is guarded, so calling it when
    /// already back changes nothing.
    /// </summary>
    public void FnOnClickChooseColorback()
    {
        if (_ClsPanels.pnl_ColorSelection.activeInHierarchy) _ClsPanels.pnl_ColorSelection.SetActive(false);
        if (!_ClsPanels.pnl_MainScreen.activeInHierarchy) _ClsPanels.pnl_MainScreen.SetActive(true);
    }
    /// <summary>
    /// Handles a colour button. It stores the button's ColorButtonHandler in _ClsButtons, then
    /// opens the purchase dialog through it when the saved coins reach its UnLockAmount, or shows
    /// the message panel otherwise. It then swaps the body mesh. The mesh set is picked by the
    /// car's enum name and the mesh by the button's GameObject name, so both must match the case
    /// labels exactly; an unmatched name changes nothing.
    /// </summary>
    public void FncChangeCarColor(Button btn)
    {
        // The car name comes from the spawned instance at selectedIndex rather than from
        // ECurrentCarName. After any browse, both name the same car.
        string selectedCar = _spawnedVehicles[selectedIndex].gameObject.GetComponent<CarName>().ECarNames.ToString();
        // Stored before the coin check so that Btn_PurchaseOk in FnButton later calls FncBuyColor
        // on this same handler. The pressed button must carry this component.
        _ClsButtons.ColorButtonHandler = btn.GetComponent<ColorButtonHandler>();
        if (PlayerPrefs.GetInt("CoinsAmount") >= btn.GetComponent<ColorButtonHandler>().UnLockAmount)
        {
            _ClsButtons.ColorButtonHandler.FncColorPurchasePanel(_ClsPanels, _ClsText, btn, _ClsButtons);
        }
        else
        {
            _ClsPanels.pnl_Message.SetActive(true);
        }
        // Each case below swaps the mesh only while the pressed Button component is enabled.
        switch (selectedCar)
        {
            case "Derby":
                switch (btn.name)
                {
                    case "Btn_WhiteColor":
                        if (btn.enabled)
                        {
                            // The body mesh sits on the first child of the car's first child. The
                            // same mesh is assigned to the prefab at the same index in
                            // spawnableVehicles, which relies on both arrays sharing one order.
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.WhiteColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.WhiteColor;
                        }
                        break;
                    case "Btn_RedColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.RedColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.RedColor;
                        }
                        break;
                    case "Btn_BlackColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.BlackColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.BlackColor;
                        }
                        break;
                    case "Btn_BlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.BlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.BlueColor;
                        }
                        break;
                    case "Btn_GreenColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.GreenColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.GreenColor;
                        }
                        break;
                    case "Btn_LightBlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.LightBlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.LightBlueColor;
                        }
                        break;
                    case "Btn_YellowColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.YellowColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carDerbyMesh.YellowColor;
                        }
                        break;
                }
                break;
            // The remaining car cases repeat the Derby pattern with their own mesh set. A new car
            // type needs its own case here and a matching mesh field.
            case "Muscle":
                switch (btn.name)
                {
                    case "Btn_WhiteColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.WhiteColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.WhiteColor;
                        }
                        break;
                    case "Btn_RedColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.RedColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.RedColor;
                        }
                        break;
                    case "Btn_BlackColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.BlackColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.BlackColor;
                        }
                        break;
                    case "Btn_BlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.BlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.BlueColor;
                        }
                        break;
                    case "Btn_GreenColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.GreenColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.GreenColor;
                        }
                        break;
                    case "Btn_LightBlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.LightBlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.LightBlueColor;
                        }
                        break;
                    case "Btn_YellowColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.YellowColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_carMuscleMesh.YellowColor;
                        }
                        break;
                }
                break;
            case "MuscleSports":
                switch (btn.name)
                {
                    case "Btn_WhiteColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.WhiteColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.WhiteColor;
                        }
                        break;
                    case "Btn_RedColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.RedColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.RedColor;
                        }
                        break;
                    case "Btn_BlackColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.BlackColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.BlackColor;
                        }
                        break;
                    case "Btn_BlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.BlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.BlueColor;
                        }
                        break;
                    case "Btn_GreenColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.GreenColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.GreenColor;
                        }
                        break;
                    case "Btn_LightBlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.LightBlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.LightBlueColor;
                        }
                        break;
                    case "Btn_YellowColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.YellowColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarMuscleSportsMesh.YellowColor;
                        }
                        break;
                }
                break;
            case "Ralley":
                switch (btn.name)
                {
                    case "Btn_WhiteColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.WhiteColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.WhiteColor;
                        }
                        break;
                    case "Btn_RedColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.RedColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.RedColor;
                        }
                        break;
                    case "Btn_BlackColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.BlackColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.BlackColor;
                        }
                        break;
                    case "Btn_BlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.BlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.BlueColor;
                        }
                        break;
                    case "Btn_GreenColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.GreenColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.GreenColor;
                        }
                        break;
                    case "Btn_LightBlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.LightBlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.LightBlueColor;
                        }
                        break;
                    case "Btn_YellowColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.YellowColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarRalleyMesh.YellowColor;
                        }
                        break;
                }
                break;
            case "Stock":
                switch (btn.name)
                {
                    case "Btn_WhiteColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.WhiteColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.WhiteColor;
                        }
                        break;
                    case "Btn_RedColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.RedColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.RedColor;
                        }
                        break;
                    case "Btn_BlackColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.BlackColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.BlackColor;
                        }
                        break;
                    case "Btn_BlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.BlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.BlueColor;
                        }
                        break;
                    case "Btn_GreenColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.GreenColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.GreenColor;
                        }
                        break;
                    case "Btn_LightBlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.LightBlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.LightBlueColor;
                        }
                        break;
                    case "Btn_YellowColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.YellowColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStockMesh.YellowColor;
                        }
                        break;
                }
                break;
            case "Street":
                switch (btn.name)
                {
                    case "Btn_WhiteColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.WhiteColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.WhiteColor;
                        }
                        break;
                    case "Btn_RedColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.RedColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.RedColor;
                        }
                        break;
                    case "Btn_BlackColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.BlackColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.BlackColor;
                        }
                        break;
                    case "Btn_BlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.BlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.BlueColor;
                        }
                        break;
                    case "Btn_GreenColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.GreenColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.GreenColor;
                        }
                        break;
                    case "Btn_LightBlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.LightBlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.LightBlueColor;
                        }
                        break;
                    case "Btn_YellowColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.YellowColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarStreetMesh.YellowColor;
                        }
                        break;
                }
                break;
            case "SuperSports":
                switch (btn.name)
                {
                    case "Btn_WhiteColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.WhiteColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.WhiteColor;
                        }
                        break;
                    case "Btn_RedColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.RedColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.RedColor;
                        }
                        break;
                    case "Btn_BlackColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.BlackColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.BlackColor;
                        }
                        break;
                    case "Btn_BlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.BlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.BlueColor;
                        }
                        break;
                    case "Btn_GreenColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.GreenColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.GreenColor;
                        }
                        break;
                    case "Btn_LightBlueColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.LightBlueColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.LightBlueColor;
                        }
                        break;
                    case "Btn_YellowColor":
                        if (btn.enabled)
                        {
                            _spawnedVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.YellowColor;
                            spawnableVehicles[selectedIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = cls_CarSuperSportsMesh.YellowColor;
                        }
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Saves the index of the car on show under SelectedVehical. The value is a position in
    /// spawnableVehicles, so reordering that array changes which car a saved index names.
    /// </summary>
    public void FncSelectVehical()
    {
        PlayerPrefs.SetInt("SelectedVehical", selectedIndex);
    }

    /// <summary>
    /// Passing true refreshes both bars for the car on show, swaps the main screen for the upgrade
    /// panel, and shows the hand hint while HandIndicator is still 0. Passing false hides the
    /// upgrade panel with its hint and any open colour panel, then shows the main screen. The two
    /// branches are separate ifs, but a bool selects exactly one of them.
    /// </summary>
    public void FnActivePnl_Upgrade(bool isActive)
    {
        if (isActive)
        {
            FncCarSpeedUpgrade();
            FncCarAccelarationUpgrade();
            _ClsPanels.pnl_Upgrade.SetActive(true);
            _ClsPanels.pnl_MainScreen.SetActive(false);
            if(PlayerPrefs.GetInt("HandIndicator") == 0) clsAnimator.HandAnim.gameObject.SetActive(true);
        }

        if (!isActive)
        {
            if (_ClsPanels.pnl_Upgrade.activeInHierarchy)
            {
                _ClsPanels.pnl_Upgrade.SetActive(false);
                clsAnimator.HandAnim.gameObject.SetActive(false);
            }
            if (_ClsPanels.pnl_ColorSelection.activeInHierarchy)
            {
                _ClsPanels.pnl_ColorSelection.SetActive(false);
            }

            _ClsPanels.pnl_MainScreen.SetActive(true);
        }
    }
    /// <summary>
    /// Single click handler that dispatches on the button's GameObject name. Renaming a button in
    /// the scene detaches it from its case, and names without a case do nothing.
    /// </summary>
    public void FnButton(Button btn)
    {
        switch (btn.name)
        {
            // The first press of the speed button hides the hand hint and stores HandIndicator as
            // 1, whether or not the purchase succeeds. FnActivePnl_Upgrade then no longer shows
            // the hint.
            case "Btn_SpeedCoin":
                FncCarSpeedUpgradeBuy();
                clsAnimator.HandAnim.gameObject.SetActive(false);
                PlayerPrefs.SetInt("HandIndicator", 1);
                break;
            case "Btn_AccelerationCoin":
                FncCarAccelerationUpgradeBuy();
                break;
            case "Btn_PurchaseCancel":
                _ClsPanels.pnl_ConfirmColorPurchase.SetActive(false);
                break;
            case "Btn_PurchaseOk":
                // Uses the handler stored by the most recent FncChangeCarColor call. Until a
                // colour button has been pressed, it is whatever the inspector holds.
                _ClsButtons.ColorButtonHandler.FncBuyColor();
                _ClsPanels.pnl_ConfirmColorPurchase.SetActive(false);
                break;
            case "Btn_CarUnlocked":
                _ClsPanels.pnl_CarUnloked.SetActive(true);
                break;
            case "Btn_CarPurchaseCancel":
                _ClsPanels.pnl_CarUnloked.SetActive(false);
                break;
            // The purchase runs before the lock redraw, so a successful purchase unlocks the
            // controls at once. A failed purchase leaves the flag at 0, and the locked layout
            // stays.
            case "Btn_CarPurchaseOk":
                FncBuyCarOk();
                FncCheckBuyStatus(ECurrentCarName.ToString());
                _ClsPanels.pnl_CarUnloked.SetActive(false);
                break;
            // The flag is written to PlayerPrefs before the asynchronous load starts, so it is
            // already set when MainMenu begins.
            case "Back_Btn_GarageMainMenu":
                PlayerPrefs.SetInt("GarageBackButton",1);
                SceneManager.LoadSceneAsync("MainMenu");
                break;
            case "Btn_MessageOK":
                if(_ClsPanels.pnl_PaintMessage.activeInHierarchy) _ClsPanels.pnl_PaintMessage.SetActive(false);
                break;
        }
    }

    public void FncSoundClickButton()
    {
        GenericSingleton<AudioHandler>.Instance.FnSoundButtonClick();
    }

    /// <summary>
    /// Opens the message panel when the car on show owns at least one acceleration level; with all
    /// four keys at 0 it does nothing. The branches differ only in the key tested, so their order
    /// does not change the result.
    /// </summary>
    public void FnShowAccelerationMessagePanel()
    {
        string selectedCar = ECurrentCarName.ToString();
        if (PlayerPrefs.GetInt(selectedCar + "LowAcceleration") == 1)
        {
            _ClsPanels.pnl_Message.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(selectedCar + "MedAcceleration") == 1)
        {
            _ClsPanels.pnl_Message.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(selectedCar + "HighAcceleration") == 1)
        {
            _ClsPanels.pnl_Message.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(selectedCar + "MaxAcceleration") == 1)
        {
            _ClsPanels.pnl_Message.SetActive(true);
        }
    }

    public void FncIncrementDiamand()
    {
        GenericSingleton<UiManager>.Instance.FncIncreaseMoneyInBank();
    }
    /// <summary>
    /// Redraws the speed bar and level pips for the car on show. The car at sibling index 0 gets
    /// its LowSpeed level free on every visit, the same rule FncCheckCarBuy applies to ownership.
    /// </summary>
    public void FncCarSpeedUpgrade()
    {
        string selectedcar = ECurrentCarName.ToString();
        if (CurrentCar.transform.GetSiblingIndex() == 0)
        {
            PlayerPrefs.SetInt(selectedcar + "LowSpeed", 1);
        }
        FncCheckCarSpeedUpgrade(selectedcar);
    }
    /// <summary>
    /// Buys the lowest speed level the car on show still lacks, one per call, trying Low, Med, High
    /// and Max in order; when every flag is set nothing happens. Each step checks the saved coins
    /// against that level's price from clsCarInfo, and a short balance only opens the message
    /// panel. Paid Med, High and Max steps raise the live controller's maxspeed by 60, 80 and 100,
    /// and Low adds nothing. Only the level flags and the coins are saved.
    /// </summary>
    public void FncCarSpeedUpgradeBuy()
    {
        string selectedcar = ECurrentCarName.ToString();
        if (PlayerPrefs.GetInt(selectedcar + "LowSpeed") == 0)
        {
            if (PlayerPrefs.GetInt("CoinsAmount") >= CurrentCar.GetComponent<CarName>().clsCarInfo.LowSpeed)
            {
                // Example: with 1000 coins and a LowSpeed price of 300, the flag becomes 1 and 700
                // is saved and shown in every coin label.
                PlayerPrefs.SetInt(selectedcar + "LowSpeed", 1);
                int Coins = (int)(PlayerPrefs.GetInt("CoinsAmount") - CurrentCar.GetComponent<CarName>().clsCarInfo.LowSpeed);
                PlayerPrefs.SetInt("CoinsAmount", Coins);
                for (int i = 0; i < _ClsText.txt_CoinAmount.Length; i++)
                {
                    _ClsText.txt_CoinAmount[i].text = PlayerPrefs.GetInt("CoinsAmount").ToString();
                }
                FncCheckCarSpeedUpgrade(selectedcar);

            }
            else
            {
                _ClsPanels.pnl_Message.SetActive(true);
            }
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MedSpeed") == 0)
        {
            if (PlayerPrefs.GetInt("CoinsAmount") >= CurrentCar.GetComponent<CarName>().clsCarInfo.MedSpeed)
            {
                PlayerPrefs.SetInt(selectedcar + "MedSpeed", 1);
                int Coins = (int)(PlayerPrefs.GetInt("CoinsAmount") - CurrentCar.GetComponent<CarName>().clsCarInfo.MedSpeed);
                PlayerPrefs.SetInt("CoinsAmount", Coins);
                for (int i = 0; i < _ClsText.txt_CoinAmount.Length; i++)
                {
                    _ClsText.txt_CoinAmount[i].text = PlayerPrefs.GetInt("CoinsAmount").ToString();
                }
                // Example: a Med purchase on a car with maxspeed 240 leaves 300, and the redraw
                // then fills 300 / 100 * 0.2 = 0.6 of the bar.
                CurrentCar.GetComponent<RCC_CarControllerV3>().maxspeed += 60;
                FncCheckCarSpeedUpgrade(selectedcar);
            }
            else
            {
                _ClsPanels.pnl_Message.SetActive(true);
            }
        }

        else if (PlayerPrefs.GetInt(selectedcar + "HighSpeed") == 0)
        {
            if (PlayerPrefs.GetInt("CoinsAmount") >= CurrentCar.GetComponent<CarName>().clsCarInfo.HighSpeed)
            {
                PlayerPrefs.SetInt(selectedcar + "HighSpeed", 1);
                int Coins = (int)(PlayerPrefs.GetInt("CoinsAmount") - CurrentCar.GetComponent<CarName>().clsCarInfo.HighSpeed);
                PlayerPrefs.SetInt("CoinsAmount", Coins);
                for (int i = 0; i < _ClsText.txt_CoinAmount.Length; i++)
                {
                    _ClsText.txt_CoinAmount[i].text = PlayerPrefs.GetInt("CoinsAmount").ToString();
                }
                CurrentCar.GetComponent<RCC_CarControllerV3>().maxspeed += 80;
                FncCheckCarSpeedUpgrade(selectedcar);
            }
            else
            {
                _ClsPanels.pnl_Message.SetActive(true);
            }
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MaxSpeed") == 0)
        {
            // Max is the last level. Once it is bought every flag is 1, and further calls change
            // nothing.
            if (PlayerPrefs.GetInt("CoinsAmount") >= CurrentCar.GetComponent<CarName>().clsCarInfo.MaxSpeed)
            {
                PlayerPrefs.SetInt(selectedcar + "MaxSpeed", 1);
                int Coins = (int)(PlayerPrefs.GetInt("CoinsAmount") - CurrentCar.GetComponent<CarName>().clsCarInfo.MaxSpeed);
                PlayerPrefs.SetInt("CoinsAmount", Coins);
                for (int i = 0; i < _ClsText.txt_CoinAmount.Length; i++)
                {
                    _ClsText.txt_CoinAmount[i].text = PlayerPrefs.GetInt("CoinsAmount").ToString();
                }
                CurrentCar.GetComponent<RCC_CarControllerV3>().maxspeed += 100;
                FncCheckCarSpeedUpgrade(selectedcar);
            }
            else
            {
                _ClsPanels.pnl_Message.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Maps the four saved speed flags to the bar fill, the lit pips and the next price, testing
    /// the levels in buying order. With Low unset, every pip is cleared and the Low price is shown.
    /// Low alone lights pip 0 and shows the Med price. Low and Med light pips 0 and 1 and show the
    /// High price. Three levels light three pips and show the Max price, and all four light every
    /// pip and show Max. Mixed states that fit none of these, such as Low and High without Med,
    /// only update the price text.
    /// </summary>
    public void FncCheckCarSpeedUpgrade(string selectedcar)
    {
        if (PlayerPrefs.GetInt(selectedcar + "LowSpeed") == 0)
        {
            for (int i = 0; i < _ClsImages.SpeedPowerBack.Length; i++)
            {
                _ClsImages.SpeedPowerBack[i].sprite = _ClsImages.PowerNotUpgrade;
            }
            _ClsText.txtSpeedUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.LowSpeed.ToString();
            // fillAmount is maxspeed / 100 * 0.2, so 200 fills 0.4 of the bar. Image clamps the
            // value to 0..1, so 500 or more fills the whole bar.
            float Speed = (CurrentCar.GetComponent<RCC_CarControllerV3>().maxspeed / 100 * 0.2f);
            _ClsImages.img_Speed_Silder.fillAmount = Speed;
        }

        else if (PlayerPrefs.GetInt(selectedcar + "LowSpeed") == 1 && PlayerPrefs.GetInt(selectedcar + "MedSpeed") == 0 && PlayerPrefs.GetInt(selectedcar + "HighSpeed") == 0 && PlayerPrefs.GetInt(selectedcar + "MaxSpeed") == 0)
        {
            for (int i = 0; i < _ClsImages.SpeedPowerBack.Length; i++)
            {
                _ClsImages.SpeedPowerBack[i].sprite = _ClsImages.PowerNotUpgrade;
            }
            float Speed = (CurrentCar.GetComponent<RCC_CarControllerV3>().maxspeed / 100 * 0.2f);
            _ClsImages.img_Speed_Silder.fillAmount = Speed;
            // SpeedPowerBack needs at least four entries, since the pips are indexed 0 to 3
            // directly.
            _ClsImages.SpeedPowerBack[0].sprite = _ClsImages.PowerUpgrade;
            _ClsText.txtSpeedUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.MedSpeed.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MedSpeed") == 0)
        {
            _ClsText.txtSpeedUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.MedSpeed.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MedSpeed") == 1 && PlayerPrefs.GetInt(selectedcar + "LowSpeed") == 1 && PlayerPrefs.GetInt(selectedcar + "HighSpeed") == 0 && PlayerPrefs.GetInt(selectedcar + "MaxSpeed") == 0)
        {
            for (int i = 0; i < _ClsImages.SpeedPowerBack.Length; i++)
            {
                _ClsImages.SpeedPowerBack[i].sprite = _ClsImages.PowerNotUpgrade;
            }
            float Speed = (CurrentCar.GetComponent<RCC_CarControllerV3>().maxspeed / 100 * 0.2f);
            _ClsImages.img_Speed_Silder.fillAmount = Speed;
            _ClsImages.SpeedPowerBack[0].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.SpeedPowerBack[1].sprite = _ClsImages.PowerUpgrade;
            _ClsText.txtSpeedUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.HighSpeed.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "HighSpeed") == 0)
        {
            _ClsText.txtSpeedUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.HighSpeed.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "HighSpeed") == 1 && PlayerPrefs.GetInt(selectedcar + "MedSpeed") == 1 && PlayerPrefs.GetInt(selectedcar + "LowSpeed") == 1 && PlayerPrefs.GetInt(selectedcar + "MaxSpeed") == 0)
        {
            for (int i = 0; i < _ClsImages.SpeedPowerBack.Length; i++)
            {
                _ClsImages.SpeedPowerBack[i].sprite = _ClsImages.PowerNotUpgrade;
            }
            float Speed = (CurrentCar.GetComponent<RCC_CarControllerV3>().maxspeed / 100 * 0.2f);
            _ClsImages.img_Speed_Silder.fillAmount = Speed;
            _ClsImages.SpeedPowerBack[0].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.SpeedPowerBack[1].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.SpeedPowerBack[2].sprite = _ClsImages.PowerUpgrade;
            _ClsText.txtSpeedUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.MaxSpeed.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MaxSpeed") == 0)
        {
            _ClsText.txtSpeedUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.MaxSpeed.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MaxSpeed") == 1 && PlayerPrefs.GetInt(selectedcar + "HighSpeed") == 1 && PlayerPrefs.GetInt(selectedcar + "MedSpeed") == 1 && PlayerPrefs.GetInt(selectedcar + "LowSpeed") == 1)
        {
            float Speed = (CurrentCar.GetComponent<RCC_CarControllerV3>().maxspeed / 100 * 0.2f);
            // At Max the fill is raised to 1 when it is below that, so the bar shows full whatever
            // maxspeed the car has.
            if (Speed < 1f) Speed = 1;
            _ClsImages.img_Speed_Silder.fillAmount = Speed;
            _ClsImages.SpeedPowerBack[0].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.SpeedPowerBack[1].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.SpeedPowerBack[2].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.SpeedPowerBack[3].sprite = _ClsImages.PowerUpgrade;
            _ClsText.txtSpeedUpgradeAmount.text = " Max";
        }
    }
    /// <summary>
    /// Redraws the acceleration bar and pips. The car at sibling index 0 gets LowAcceleration free
    /// on every visit, matching the speed and ownership rules.
    /// </summary>
    public void FncCarAccelarationUpgrade()
    {
        string selectedcar = ECurrentCarName.ToString();
        if (CurrentCar.transform.GetSiblingIndex() == 0)
        {
            PlayerPrefs.SetInt(selectedcar + "LowAcceleration", 1);
        }
        FncCheckCarAccelerationUpgrade(selectedcar);
    }
    /// <summary>
    /// Uses the same flag-to-display mapping as FncCheckCarSpeedUpgrade, with the acceleration
    /// keys, the AccelerationPowerBack pips and a fill of engineTorque / 1200 * 0.2.
    /// </summary>
    public void FncCheckCarAccelerationUpgrade(string selectedcar)
    {
        if (PlayerPrefs.GetInt(selectedcar + "LowAcceleration") == 0)
        {
            for (int i = 0; i < _ClsImages.AccelerationPowerBack.Length; i++)
            {
                _ClsImages.AccelerationPowerBack[i].sprite = _ClsImages.PowerNotUpgrade;
            }
            // Example: an engineTorque of 1200 fills 0.2 of the bar, and 6000 or more fills it
            // all.
            float Acceleration = (CurrentCar.GetComponent<RCC_CarControllerV3>().engineTorque / 1200 * 0.2f);
            _ClsImages.img_Acceleration_Silder.fillAmount = Acceleration;
            _ClsText.txtAccelerationUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.LowAcceleration.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "LowAcceleration") == 1 && PlayerPrefs.GetInt(selectedcar + "MedAcceleration") == 0 && PlayerPrefs.GetInt(selectedcar + "HighAcceleration") == 0 && PlayerPrefs.GetInt(selectedcar + "MaxAcceleration") == 0)
        {
            for (int i = 0; i < _ClsImages.AccelerationPowerBack.Length; i++)
            {
                _ClsImages.AccelerationPowerBack[i].sprite = _ClsImages.PowerNotUpgrade;
            }
            float Acceleration = (CurrentCar.GetComponent<RCC_CarControllerV3>().engineTorque / 1200 * 0.2f);
            _ClsImages.img_Acceleration_Silder.fillAmount = Acceleration;
            _ClsImages.AccelerationPowerBack[0].sprite = _ClsImages.PowerUpgrade;
            _ClsText.txtAccelerationUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.MedAcceleration.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MedAcceleration") == 0)
        {
            _ClsText.txtAccelerationUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.MedAcceleration.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MedAcceleration") == 1 && PlayerPrefs.GetInt(selectedcar + "LowAcceleration") == 1 && PlayerPrefs.GetInt(selectedcar + "HighAcceleration") == 0 && PlayerPrefs.GetInt(selectedcar + "MaxAcceleration") == 0)
        {
            for (int i = 0; i < _ClsImages.AccelerationPowerBack.Length; i++)
            {
                _ClsImages.AccelerationPowerBack[i].sprite = _ClsImages.PowerNotUpgrade;
            }
            float Acceleration = (CurrentCar.GetComponent<RCC_CarControllerV3>().engineTorque / 1200 * 0.2f);
            _ClsImages.img_Acceleration_Silder.fillAmount = Acceleration;
            _ClsImages.AccelerationPowerBack[0].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.AccelerationPowerBack[1].sprite = _ClsImages.PowerUpgrade;
            _ClsText.txtAccelerationUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.HighAcceleration.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "HighAcceleration") == 0)
        {
            _ClsText.txtAccelerationUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.HighAcceleration.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "HighAcceleration") == 1 && PlayerPrefs.GetInt(selectedcar + "MedAcceleration") == 1 && PlayerPrefs.GetInt(selectedcar + "LowAcceleration") == 1 && PlayerPrefs.GetInt(selectedcar + "MaxAcceleration") == 0)
        {
            for (int i = 0; i < _ClsImages.AccelerationPowerBack.Length; i++)
            {
                _ClsImages.AccelerationPowerBack[i].sprite = _ClsImages.PowerNotUpgrade;
            }
            float Acceleration = (CurrentCar.GetComponent<RCC_CarControllerV3>().engineTorque / 1200 * 0.2f);
            _ClsImages.img_Acceleration_Silder.fillAmount = Acceleration;
            _ClsImages.AccelerationPowerBack[0].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.AccelerationPowerBack[1].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.AccelerationPowerBack[2].sprite = _ClsImages.PowerUpgrade;
            _ClsText.txtAccelerationUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.MaxAcceleration.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MaxAcceleration") == 0)
        {
            _ClsText.txtAccelerationUpgradeAmount.text = CurrentCar.GetComponent<CarName>().clsCarInfo.MaxAcceleration.ToString();
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MaxAcceleration") == 1 && PlayerPrefs.GetInt(selectedcar + "HighAcceleration") == 1 && PlayerPrefs.GetInt(selectedcar + "MedAcceleration") == 1 && PlayerPrefs.GetInt(selectedcar + "LowAcceleration") == 1)
        {
            float Acceleration = (CurrentCar.GetComponent<RCC_CarControllerV3>().engineTorque / 1200 * 0.2f);
            // Once every level is owned, the bar is forced to full.
            if (Acceleration < 1f) Acceleration = 1;
            _ClsImages.img_Acceleration_Silder.fillAmount = Acceleration;
            _ClsImages.AccelerationPowerBack[0].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.AccelerationPowerBack[1].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.AccelerationPowerBack[2].sprite = _ClsImages.PowerUpgrade;
            _ClsImages.AccelerationPowerBack[3].sprite = _ClsImages.PowerUpgrade;
            _ClsText.txtAccelerationUpgradeAmount.text = " Max";
        }
    }
    /// <summary>
    /// Buys the next missing acceleration level, Low to Max, one per call, with the same coin
    /// check, deduction and message fallback as the speed purchase. Unlike speed, every level
    /// including Low raises the live engineTorque: by 200, 600, 1200 and 1500, 3500 in all once Max
    /// is bought.
    /// </summary>
    public void FncCarAccelerationUpgradeBuy()
    {
        string selectedcar = ECurrentCarName.ToString();
        // Levels are tested lowest first, so while Low is missing no higher level can be bought.
        if (PlayerPrefs.GetInt(selectedcar + "LowAcceleration") == 0)
        {
            if (PlayerPrefs.GetInt("CoinsAmount") >= CurrentCar.GetComponent<CarName>().clsCarInfo.LowAcceleration)
            {
                PlayerPrefs.SetInt(selectedcar + "LowAcceleration", 1);
                int Coins = (int)(PlayerPrefs.GetInt("CoinsAmount") - CurrentCar.GetComponent<CarName>().clsCarInfo.LowAcceleration);
                PlayerPrefs.SetInt("CoinsAmount", Coins);
                for (int i = 0; i < _ClsText.txt_CoinAmount.Length; i++)
                {
                    _ClsText.txt_CoinAmount[i].text = PlayerPrefs.GetInt("CoinsAmount").ToString();
                }
                CurrentCar.GetComponent<RCC_CarControllerV3>().engineTorque += 200;
                FncCheckCarAccelerationUpgrade(selectedcar);
            }
            else
            {
                _ClsPanels.pnl_Message.SetActive(true);
            }
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MedAcceleration") == 0)
        {
            if (PlayerPrefs.GetInt("CoinsAmount") >= CurrentCar.GetComponent<CarName>().clsCarInfo.MedAcceleration)
            {
                PlayerPrefs.SetInt(selectedcar + "MedAcceleration", 1);
                int Coins = (int)(PlayerPrefs.GetInt("CoinsAmount") - CurrentCar.GetComponent<CarName>().clsCarInfo.MedAcceleration);
                PlayerPrefs.SetInt("CoinsAmount", Coins);
                for (int i = 0; i < _ClsText.txt_CoinAmount.Length; i++)
                {
                    _ClsText.txt_CoinAmount[i].text = PlayerPrefs.GetInt("CoinsAmount").ToString();
                }
                CurrentCar.GetComponent<RCC_CarControllerV3>().engineTorque += 600;
                FncCheckCarAccelerationUpgrade(selectedcar);
            }
            else
            {
                _ClsPanels.pnl_Message.SetActive(true);
            }
        }

        else if (PlayerPrefs.GetInt(selectedcar + "HighAcceleration") == 0)
        {
            if (PlayerPrefs.GetInt("CoinsAmount") >= CurrentCar.GetComponent<CarName>().clsCarInfo.HighAcceleration)
            {
                PlayerPrefs.SetInt(selectedcar + "HighAcceleration", 1);
                int Coins = (int)(PlayerPrefs.GetInt("CoinsAmount") - CurrentCar.GetComponent<CarName>().clsCarInfo.HighAcceleration);
                PlayerPrefs.SetInt("CoinsAmount", Coins);
                for (int i = 0; i < _ClsText.txt_CoinAmount.Length; i++)
                {
                    _ClsText.txt_CoinAmount[i].text = PlayerPrefs.GetInt("CoinsAmount").ToString();
                }
                // Example: a car at 2400 torque reaches 3600 after High, and the redraw fills 3600
                // / 1200 * 0.2 = 0.6 of the bar.
                CurrentCar.GetComponent<RCC_CarControllerV3>().engineTorque += 1200;
                FncCheckCarAccelerationUpgrade(selectedcar);
            }
            else
            {
                _ClsPanels.pnl_Message.SetActive(true);
            }
        }

        else if (PlayerPrefs.GetInt(selectedcar + "MaxAcceleration") == 0)
        {
            if (PlayerPrefs.GetInt("CoinsAmount") >= CurrentCar.GetComponent<CarName>().clsCarInfo.MaxAcceleration)
            {
                PlayerPrefs.SetInt(selectedcar + "MaxAcceleration", 1);
                int Coins = (int)(PlayerPrefs.GetInt("CoinsAmount") - CurrentCar.GetComponent<CarName>().clsCarInfo.MaxAcceleration);
                PlayerPrefs.SetInt("CoinsAmount", Coins);
                for (int i = 0; i < _ClsText.txt_CoinAmount.Length; i++)
                {
                    _ClsText.txt_CoinAmount[i].text = PlayerPrefs.GetInt("CoinsAmount").ToString();
                }
                CurrentCar.GetComponent<RCC_CarControllerV3>().engineTorque += 1500;
                FncCheckCarAccelerationUpgrade(selectedcar);
            }
            else
            {
                _ClsPanels.pnl_Message.SetActive(true);
            }
        }
    }
}

/// <summary>
/// Body meshes of one car, one per paint colour; each car keeps its own group type.
/// </summary>
[System.Serializable]
public class _CarColorMeshes
{
    /// <summary>
    /// FncChangeCarColor picks one of these fields by the pressed button's name; Btn_RedColor, for
    /// example, selects RedColor.
    /// </summary>
    public Mesh WhiteColor;
    public Mesh RedColor;
    public Mesh BlackColor;
    public Mesh BlueColor;
    public Mesh GreenColor;
    public Mesh LightBlueColor;
    public Mesh YellowColor;
}

/// <summary>
/// The seven subclasses add no members. Each gives one car type its own inspector field on
/// RCC_CarSelectionExample.
/// </summary>
[System.Serializable]
public class _CarDerbyMesh : _CarColorMeshes { }
[System.Serializable]
public class _CarMuscleMesh : _CarColorMeshes { }
[System.Serializable]
public class _CarMuscleSportsMesh : _CarColorMeshes { }
[System.Serializable]
public class _CarRalleyMesh : _CarColorMeshes { }
[System.Serializable]
public class _CarStockMesh : _CarColorMeshes { }
[System.Serializable]
public class _CarStreetMesh : _CarColorMeshes { }
[System.Serializable]
public class _CarSuperSportsMesh : _CarColorMeshes { }

/// <summary>
/// Garage panels; the first child of _Canvas is the screen shown on start.
/// </summary>
[System.Serializable]
public class _CarSelectionPanels
{
    /// <summary>
    /// FnStartPanels toggles only the direct children of this object; deeper objects keep their own
    /// active state.
    /// </summary>
    public GameObject _Canvas;
    public GameObject pnl_MainScreen;
    public GameObject pnl_ColorSelection;
    public GameObject pnl_Upgrade;
    /// <summary>
    /// Shared message panel. Failed purchases and FnShowAccelerationMessagePanel open it, and
    /// Update closes it on the next left click.
    /// </summary>
    public GameObject pnl_Message;
    /// <summary>
    /// Shown when paint is chosen for a locked car; Btn_MessageOK closes it.
    /// </summary>
    public GameObject pnl_PaintMessage;
    /// <summary>
    /// Car purchase dialog. Btn_CarUnlocked opens it, and the cancel and OK cases in FnButton close
    /// it.
    /// </summary>
    public GameObject pnl_CarUnloked;
    /// <summary>
    /// Colour purchase confirmation. Start hides it, and both colour purchase buttons in FnButton
    /// close it.
    /// </summary>
    public GameObject pnl_ConfirmColorPurchase;
}

[System.Serializable]
public class _CarSelectionButtons
{
    /// <summary>
    /// FncCheckBuyStatus shows this and btn_Upgrade for owned cars; btn_UnlockedCar takes their
    /// place for locked cars.
    /// </summary>
    public GameObject Btn_Equip;
    public GameObject btn_Upgrade;
    public GameObject btn_UnlockedCar;
    /// <summary>
    /// Needs a Button component. FncBuyCar sets its interactable state from the diamond balance.
    /// </summary>
    public GameObject btn_CarPurchaseOk;
    public GameObject btn_ColorPurchaseOK;
    /// <summary>
    /// The colour button last pressed, set by FncChangeCarColor.
    /// </summary>
    public ColorButtonHandler ColorButtonHandler;
}

[System.Serializable]
public class _CarSelctionImages
{
    public Image Img_Lock;
    public Image Img_Diamand;
    /// <summary>
    /// Filled images whose fillAmount shows maxspeed and engineTorque as computed in the check
    /// methods.
    /// </summary>
    public Image img_Speed_Silder;
    public Image img_Acceleration_Silder;
    /// <summary>
    /// Four level pips each. The code indexes 0 to 3 directly, so each array needs at least four
    /// entries.
    /// </summary>
    public Image[] SpeedPowerBack;
    public Image[] AccelerationPowerBack;
    /// <summary>
    /// Sprites swapped onto the pips for owned and not-yet-owned levels.
    /// </summary>
    public Sprite PowerUpgrade;
    public Sprite PowerNotUpgrade;
}

[System.Serializable]
public class _CarSelectionText
{
    public TMP_Text txtCarName;
    /// <summary>
    /// Every label in an array gets the same value: the car price, the coin balance or the diamond
    /// balance.
    /// </summary>
    public TMP_Text[] CarPurchaseAmount;
    public TMP_Text txtSpeedUpgradeAmount;
    public TMP_Text txtAccelerationUpgradeAmount;
    public TMP_Text txtColorPurchaseAmount;
    public TMP_Text[] txt_CoinAmount;
    public TMP_Text[] txt_DiamandAmount;
}

[System.Serializable]
public class _Animator
{
    /// <summary>
    /// Only its GameObject is switched: FnActivePnl_Upgrade shows it, and both
    /// FnActivePnl_Upgrade(false) and the speed button case in FnButton hide it.
    /// </summary>
    public Animator HandAnim;
}
