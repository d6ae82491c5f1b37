/*
 * Loads the Prototype_1 scene when StartGame is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Play : MonoBehaviour
{
    public void StartGame() {
        SceneManager.LoadScene("Prototype_1");
    }
}
