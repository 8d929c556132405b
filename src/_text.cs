/*
 * Serializable group of TextMeshPro texts and a legacy InputField: countdown, name entry, times,
 * best score, coin and diamond amount arrays and rewarded coins, plus track details split into
 * single race and time trial sections.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class _text
{
    public TMP_Text txt_CounDown;
    public TMP_Text txt_EnterName;
    public TMP_Text txt_TimeComplete;
    public TMP_Text txt_BestScore;
    public TMP_Text[] txtCoinsAmounts;
    public TMP_Text[] txtDiamandAmounts;
    public TMP_Text txt_CoinsRewarded;
    public InputField UserInput;

    [Header("Single Race")]
    public TMP_Text txt_CountryName;
    public TMP_Text txt_TrackType;
    public TMP_Text txt_TrackLenght;


    [Header("TimeTrail Race")]
    public TMP_Text txt_TimeCountryName;
    public TMP_Text txt_TimeTrackType;
    public TMP_Text txt_TimeTrackLenght;


}
