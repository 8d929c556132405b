/*
 * Serializable group of scene name strings, one field per scene, such as car selection, gameplay
 * and loading.
 */
using UnityEngine;

[System.Serializable]
public class LoadSceneNames
{
    public string SceneCarSelection;
    public string SceneMainManu;
    public string SceneMissionSelection;    
    public string SceneGamePlay;
    public string SceneModeSelection;
    public string SceneLoadingScene;
    public string SceneStartScene;
    public string SceneLoadMainMenu;

}
