/*
 * Component that stores the name of a previous panel as a string on its object.
 */
using UnityEngine;

public class previousPanel : MonoBehaviour
{
    public string Pre_PanelName;
}
