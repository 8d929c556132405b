/*
 * Sets up an environment-selection button on every enable. It locks the button unless enough
 * missions are unlocked, and lights its star images from the saved star value for its environment.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnviromentName : MonoBehaviour
{
    public EnumEnviromentName _SelectedEnumEnviromentName;
    public _Imagess clsImagess;
    public Button my_Button;
    public int ButtonId;

    private void OnEnable()
    {

        FncheckLocking();
        FncheckStar();
    }

    void FncheckLocking()
    {
        // A missing MissionUnlocked key reads as 0; with a value of 2, buttons with ButtonId 0 to
        // 2 are open.
        if (PlayerPrefs.GetInt("MissionUnlocked") >= ButtonId)
        {
            clsImagess.LockImage.gameObject.SetActive(false);
            my_Button.enabled = true;
        }
        else
        {
            clsImagess.LockImage.gameObject.SetActive(true);
            my_Button.enabled = false;
        }
    }
    void FncheckStar()
    {
        // The key is the environment enum's name followed by StarID. A value of 1 lights every
        // star and 2 lights the first two, which needs at least two star images; 0 or a missing
        // key leaves the sprites unchanged.
        if (PlayerPrefs.GetInt(_SelectedEnumEnviromentName + "StarID") == 1)
        {

            for (int i = 0; i < clsImagess.Stars.Length; i++)
            {
                clsImagess.Stars[i].sprite = clsImagess.starShine;
            }

        }

        if (PlayerPrefs.GetInt(_SelectedEnumEnviromentName + "StarID") == 2)
        {

            for (int i = 0; i < clsImagess.Stars.Length; i++)
            {
                clsImagess.Stars[0].sprite = clsImagess.starShine;
                clsImagess.Stars[1].sprite = clsImagess.starShine;
            }

        }

        if (PlayerPrefs.GetInt(_SelectedEnumEnviromentName + "StarID") == 3)
        {

            for (int i = 0; i < clsImagess.Stars.Length; i++)
            {
                clsImagess.Stars[0].sprite = clsImagess.starShine;

            }

        }
    }
}
[System.Serializable]
public class _Imagess
{
    public Image[] Stars;
    public Sprite starShine;
    public Image LockImage;
}
