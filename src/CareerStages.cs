/*
 * Singleton that shows each of three career stages' total star count in that stage's text field.
 * Each stage uses its own serializable class with the same three fields: total stars, gained stars
 * and the text that displays the total.
 */
using UnityEngine;
using TMPro;

public class CareerStages : GenericSingleton<CareerStages>
{
    #region PUBLIC_VARIABLES

    public _stage1 clsStage1;
    public _stage2 clsStage2;
    public _stage3 clsStage3;



    #endregion
    #region PRIVATE_VARIABLES



    #endregion
    #region UNITY_METHODS

    private void OnEnable()
    {
        // Runs on every enable, so changes to TotalStars show the next time the object is enabled.
        clsStage1.txt_GainStars.text = clsStage1.TotalStars.ToString();
        clsStage2.txt_GainStars.text = clsStage2.TotalStars.ToString();
        clsStage3.txt_GainStars.text = clsStage3.TotalStars.ToString();
    }

    #endregion

    public void FnCheckStarAmount()
    {
        if (clsStage1.GainStars <= clsStage1.TotalStars)
        {

        }
    }
}

[System.Serializable]
public class _stage1
{
    public int TotalStars;
    public int GainStars;
    public TMP_Text txt_GainStars;
}

[System.Serializable]
public class _stage2
{
    public int TotalStars;
    public int GainStars;
    public TMP_Text txt_GainStars;
}
[System.Serializable]
public class _stage3
{
    public int TotalStars;
    public int GainStars;
    public TMP_Text txt_GainStars;
}
