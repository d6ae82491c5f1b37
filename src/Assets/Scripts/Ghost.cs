/*
 * Moves a ghost straight toward the player at a fixed speed each frame. An energy ball touching it
 * removes the ghost and sets the ball's animator to its active state.
 */
using UnityEngine;

public class Ghost : MonoBehaviour
{
    public GameObject player;
    public float speed = 1f;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // Skipped once the player object no longer exists.
        if(player){
            Vector3 direction = player.transform.position - this.gameObject.transform.position;
            transform.position += direction.normalized * speed * Time.deltaTime;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "EnergyBall")
        {
            collision.gameObject.GetComponent<Animator>().SetBool("isActive", true);
            Destroy(this.gameObject);
        }
    }
}
