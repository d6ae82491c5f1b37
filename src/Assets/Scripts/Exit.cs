/*
 * Closes the application when QuitGame is called; the editor ignores this.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
    public void QuitGame() {
        Application.Quit();
    }
}
