/*
 * Controls one car-color button. A PlayerPrefs key made from the selected car's name plus this
 * color's name stores 1 once the color is unlocked. On enable the key is built and the lock icon,
 * tick icon and button are set from it. FncBuyColor spends coins to unlock the color, and
 * FncColorPurchasePanel prepares the purchase dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorButtonHandler : MonoBehaviour
{
    #region PUBLIC_VARIABLES
    public RCC_CarSelectionExample carSelectionExampleScript;
    public EnumCarColors ECarColor = EnumCarColors.White;
    public Image LockImage;
    public Image TicImage;
    public int UnLockAmount;
    public Button _myButton;
    #endregion
    #region PRIVATE_VARIABLES

    string SelectedCar;
    string SelectedColor;
    #endregion
    #region UNITY_METHODS


    private void OnEnable()
    {
        _myButton = GetComponent<Button>();
        // Both names are read only on enable, so the key follows the car that was selected when
        // the button was last enabled.
        SelectedCar = carSelectionExampleScript.ECurrentCarName.ToString();
        SelectedColor = ECarColor.ToString();
        FnCheckOnEnableStatus();
    }
    #endregion
    void FnCheckOnEnableStatus()
    {
        // The first color under the parent is always marked unlocked, so every car has one free
        // color.
        if (transform.GetSiblingIndex() == 0)
        {
            PlayerPrefs.SetInt(SelectedCar + SelectedColor, 1);
        }

        if (PlayerPrefs.GetInt(SelectedCar + SelectedColor) == 1)
        {
            LockImage.gameObject.SetActive(false);
            TicImage.gameObject.SetActive(true);
            _myButton.enabled = true;
        }
        else
        {
            LockImage.gameObject.SetActive(true);
            TicImage.gameObject.SetActive(false);
            _myButton.enabled = false;
        }

    }

    public void FncBuyColor()
    {
        // A missing key reads as 0, so a color that was never bought is locked. Example: 500 coins
        // and UnLockAmount 200 leave 300, and exactly 200 coins is still enough.
        if (PlayerPrefs.GetInt(SelectedCar + SelectedColor) == 0)
        {
            if (PlayerPrefs.GetInt("CoinsAmount") >= UnLockAmount)
            {
                int NewCoinAmount = PlayerPrefs.GetInt("CoinsAmount") - UnLockAmount;
                PlayerPrefs.SetInt("CoinsAmount", NewCoinAmount);

                for (int i = 0; i < carSelectionExampleScript._ClsText.txt_CoinAmount.Length; i++)
                {
                    carSelectionExampleScript._ClsText.txt_CoinAmount[i].text = PlayerPrefs.GetInt("CoinsAmount").ToString();
                }

                PlayerPrefs.SetInt(SelectedCar + SelectedColor, 1);
                FnCheckOnEnableStatus();
            }

        }
    }

    public void FncColorPurchasePanel(_CarSelectionPanels clsPanels, _CarSelectionText clstext, Button btn, _CarSelectionButtons clsbuttons)
    {
        if (PlayerPrefs.GetInt(SelectedCar + SelectedColor) == 0)
        {
            clsPanels.pnl_ConfirmColorPurchase.SetActive(true);
        }

        // The lock check uses this handler's key, while the price is read from btn's handler.
        clstext.txtColorPurchaseAmount.text = btn.GetComponent<ColorButtonHandler>().UnLockAmount.ToString();

        if (PlayerPrefs.GetInt("CoinsAmount") < btn.GetComponent<ColorButtonHandler>().UnLockAmount)
        {
            clsbuttons.btn_ColorPurchaseOK.GetComponent<Button>().interactable = false;
        }
        else
        {
            clsbuttons.btn_ColorPurchaseOK.GetComponent<Button>().interactable = true;
        }

    }

}
