/*
 * Loads the Bunk or Menu scene by name, replacing the current scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class SceneManaging : MonoBehaviour {
    public void LoadBunkScene() {
        SceneManager.LoadScene("Bunk");
    }
    public void LoadMenu() {
        SceneManager.LoadScene("Menu");
    }
}
