/*
 * Turns an enemy around when the player enters this object's trigger, which sits on a child of the
 * enemy. If the enemy is moving away from the player, the code negates its EnemySpeed and flips
 * its sprite, so it walks toward the player instead.
 */
using UnityEngine;

public class PlayerChaser : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.tag == "Player") {
            // Example: with the enemy at x=3 moving right and the player at x=1, the enemy is
            // walking away from the player, so it reverses.
            if((gameObject.transform.parent.position.x > collision.gameObject.transform.position.x) && (gameObject.transform.parent.GetComponent<Rigidbody2D>().velocity.x > 0)) {
                gameObject.transform.parent.GetComponent<EnemyMovement>().EnemySpeed = gameObject.transform.parent.GetComponent<EnemyMovement>().EnemySpeed * -1;
                gameObject.transform.parent.GetComponent<EnemyMovement>().FlipSprite();
            } else if((gameObject.transform.parent.position.x < collision.gameObject.transform.position.x) && (gameObject.transform.parent.GetComponent<Rigidbody2D>().velocity.x < 0)) {
                gameObject.transform.parent.GetComponent<EnemyMovement>().EnemySpeed = gameObject.transform.parent.GetComponent<EnemyMovement>().EnemySpeed * -1;
                gameObject.transform.parent.GetComponent<EnemyMovement>().FlipSprite();
            }
        }
    }
}
