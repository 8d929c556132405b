/*
 * Drives a loading animator through its IsLoad bool, which is cleared every time the object is
 * enabled and set by FncActiveAnimator.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarLoadingImage : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    public Animator LoadingAnim;

    #endregion
    #region PRIVATE_VARIABLES



    #endregion
    #region UNITY_METHODS

    private void OnEnable()
    {
        LoadingAnim.SetBool("IsLoad", false);
    }

    #endregion

    public void FncActiveAnimator()
    {
        LoadingAnim.SetBool("IsLoad", true);
    }
}
