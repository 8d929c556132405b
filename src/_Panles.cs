/*
 * Serializable group of UI references: the canvas, the main camera, and panel objects for the
 * menus, mode and mission selection, results, pause, settings and quit, plus a garage car object.
 */
using UnityEngine;

[System.Serializable]
public class _Panles
{
    public Canvas myCanvas;
    public Camera MainCamera;
    public GameObject pnl_text;
    public GameObject pnl_result;
    public GameObject pnl_MainManu;
    public GameObject pnl_ModeSelection;
    public GameObject pnl_MissionSelection;
    public GameObject pnl_Message;
    public GameObject pnl_ShowTimeTrailResult;
    public GameObject pnl_ShowCarrerResult;
    public GameObject pnl_Paused;
    public GameObject pnl_Setting;
    public GameObject pnl_Quit;
    public GameObject GarageCar;

}
