/*
 * Loads the scene whose name is passed in, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    public void ChangeToScene(string scenetochangeto)
    {
        Application.LoadLevel(scenetochangeto);
    }

}
