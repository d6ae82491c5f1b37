/*
 * Respawns a coin at a random spot whenever this one is touched. A player touch also adds a point
 * through the scene's GameController and plays a sound. Any other tagged object except enemies
 * only moves the coin.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinScript : MonoBehaviour
{
    public GameObject coin;
    public AudioClip pop;

    GameController gameController;
    // Start is called before the first frame update
    void Start()
    {
        GameObject gameControllerObject = GameObject.FindWithTag("GameController");

        if (gameControllerObject != null) {
            gameController = gameControllerObject.GetComponent<GameController>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.tag == "Player") {
            gameController.IncrementScore();
            // Integer Range excludes its maximum, so the new x falls between -7 and 7.
            Instantiate(coin, new Vector2(Random.Range(-7, 8), Random.Range(4, -5)), Quaternion.identity);
            AudioSource.PlayClipAtPoint(pop, Camera.main.transform.position);
            Destroy(gameObject);
        }
        else if(collision.tag != "Enemy" && collision.tag != "Untagged") {
            Instantiate(coin, new Vector2(Random.Range(-7, 8), Random.Range(4, -5)), Quaternion.identity);
            Destroy(gameObject);
        }
    
    }
}
