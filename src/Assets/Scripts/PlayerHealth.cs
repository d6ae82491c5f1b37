using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Falling out of the level or touching an enemy reloads the current scene, which also
        // resets the score.
        if(transform.position.y < -9) {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.tag == "Enemy") {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
