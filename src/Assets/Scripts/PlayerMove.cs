/*
 * Reads keyboard input to walk, jump and raise a shield, and quits on Escape. A jump needs
 * grounded, which a collision sets and the jump clears. Pressing E outside Prototype_1 spawns an
 * energy ball that follows the player for two seconds and starts the GameController countdown. It
 * also blocks another shield until five seconds after useTime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMove : MonoBehaviour
{
    private int playerSpeed = 700;
    private bool facingRight = true;
    private float moveX;
    public int playerJumpPower = 1100;
    private bool grounded;
    public GameObject energyBall;
    GameController gameController;

    private float useTime;
    private bool canShield = true;
    // Start is called before the first frame update
    void Start()
    {
        GameObject gameControllerObject = GameObject.FindWithTag("GameController");
        gameController = gameControllerObject.GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Re-enables the shield five seconds after its last use; this check runs every frame.
        if (Time.time - useTime >= 5.0) {
            canShield = true;
        }

        PlayerMovement();

        if (Input.GetKeyDown(KeyCode.W) || Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (grounded)
            {
                Jump();
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if(Input.GetKeyDown(KeyCode.E) && canShield) {
            if(SceneManager.GetActiveScene().name != "Prototype_1") {
                GameObject ball = Instantiate(energyBall);
            ball.transform.position = gameObject.transform.position;
            // Parenting keeps the ball on the player as the player moves.
            ball.transform.parent = gameObject.transform;
            Destroy(ball, 2);
            useTime = Time.time;
            canShield = false;
            gameController.StartShieldTimer();
            }
        }
    }

    private void PlayerMovement()
    {
        moveX = Input.GetAxis("Horizontal");
        if(moveX > 0 && !facingRight) {
            FlipPlayer();
        } else if(moveX < 0 && facingRight) {
            FlipPlayer();
        }
        // Only the x velocity comes from input; y is kept so gravity and jumps still act.
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(moveX * playerSpeed * Time.deltaTime, gameObject.GetComponent<Rigidbody2D>().velocity.y);
    }

    void Jump() {
        GetComponent<Rigidbody2D>().AddForce(Vector2.up * playerJumpPower);
        grounded = false;
    }

    void OnCollisionEnter2D(Collision2D col) {
        // Any contact with an object whose origin is below the player's counts as landing,
        // including walls or enemies below it.
        if(col.gameObject.transform.position.y < gameObject.transform.position.y) {
            grounded = true;
        }
    }

    void FlipPlayer() {
        facingRight = !facingRight;
        Vector2 playerScale = gameObject.transform.localScale;
        playerScale.x *= -1;
        transform.localScale = playerScale;
    }
}
