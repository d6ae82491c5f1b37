using UnityEngine;
using UnityEngine.UI;

public class MainMenuScroller : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * Time.deltaTime);
        // After scrolling down one unit per second, it wraps back to the top for an endless loop.
        if(transform.position.y < -9.91) {
            transform.position = new Vector3(transform.position.x, 10.18f, 0);
        }
    }
}
