/*
 * Forwards a call to the UiManager singleton's FncPlayGame and holds no state of its own.
 */
using UnityEngine;

public class AnimEventHandler : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    #endregion
    #region PRIVATE_VARIABLES


    #endregion
    #region UNITY_METHODS
    #endregion

    public void FncStartGame()
    {
        GenericSingleton<UiManager>.Instance.FncPlayGame();
    }
}
