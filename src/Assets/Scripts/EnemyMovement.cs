/*
 * Walks an enemy sideways at a constant speed, turns it at walls and sends it back to a top corner
 * when it falls off the bottom or an energy ball hits it. The sign of EnemySpeed is the walking
 * direction, so every turn negates it and calls FlipSprite together; PlayerChaser changes the same
 * pair from outside.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public int EnemySpeed = 200;
    private bool facingRight;
    public AudioClip firecracker;

    // Start is called before the first frame update
    void Start()
    {
        // Enemies that start left of center walk left first; the others keep the positive speed
        // and walk right.
        if(gameObject.transform.position.x < 0) {
            EnemySpeed *= -1;
            facingRight = false;
            FlipSprite();
        } else {
            facingRight = true;
        }
    }

    void FixedUpdate() {
        if (transform.position.y <= -9)
            {
                PlaceEnemy();
            }
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so the horizontal speed stays
        // constant while the vertical velocity is left to gravity.
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(EnemySpeed * Time.deltaTime, gameObject.GetComponent<Rigidbody2D>().velocity.y);
    }

    public void FlipSprite() {
        facingRight = !facingRight;
        Vector3 enemyScale = transform.localScale;
        enemyScale.x *= -1;
        transform.localScale = enemyScale;
    }

    public void PlaceEnemy()
    {
        AudioSource.PlayClipAtPoint(firecracker, Camera.main.transform.position);
        // Integer Range(1, 3) returns 1 or 2, so each corner is picked with equal chance.
        int randomLocation = Random.Range(1, 3);
        switch (randomLocation)
        {
            case 1:
                transform.position = new Vector2(-6.71f, 6.32f);
                break;
            case 2:
                transform.position = new Vector2(6.71f, 6.32f);
                break;
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.tag == "Wall") {
            if(gameObject.transform.position.x > 0 && EnemySpeed > 0) {
                EnemySpeed *= -1;
                FlipSprite();
            }
            if(gameObject.transform.position.x < 0 && EnemySpeed < 0) {
                EnemySpeed *= -1;
                FlipSprite();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "EnergyBall")
        {
            PlaceEnemy();
            collision.gameObject.GetComponent<Animator>().SetBool("isActive", true);
        }
    }
}
