/*
 * Keeps the score and goal texts, and loads the next scene once the goal is reached. It also runs
 * the shield countdown and spawns ghosts outside Prototype_1. Coins call IncrementScore and the
 * player calls StartShieldTimer, and both find this object by its GameController tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class GameController : MonoBehaviour
{
    private int score;
    public int goal = 50;
    public Text goalText;
    public Text scoreText;
    public Text shieldTimer;
    public GameObject ghost;

    // Start is called before the first frame update
    void Start()
    {
        scoreText.text = "Score: " + score;
        goalText.text = "Goal: " + goal;

        if (SceneManager.GetActiveScene().name != "Prototype_1")
        {
            StartCoroutine(GhostSpawner());
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void IncrementScore() {
        score++;
        scoreText.text = "Score: " + score;

        // Reaching the goal in Prototype_2 loads Victory; from any other scene it loads
        // Prototype_2.
        if (score >= goal) {
            if (SceneManager.GetActiveScene().name == "Prototype_2")
            {
                SceneManager.LoadScene("Victory");
            }
            else
            {
                SceneManager.LoadScene("Prototype_2");
            }
        }
    }

    public void StartShieldTimer() {
        StartCoroutine(ShieldTimer());
    }

    IEnumerator ShieldTimer() {
        // Shows 5 down to 0, one number per second.
        for (int i = 5; i >= 0; i--)
        {
            // Display the time left
            shieldTimer.text = i.ToString();
            yield return new WaitForSeconds(1);
        }
    }

    IEnumerator GhostSpawner()
    {
        while(true)
        {
            Debug.Log("GhostSpawner");

        float xValue;
        // Range(1, 3) gives 1 or 2, so ghosts appear on either side at x of 10 or -10; y is an
        // integer from -5 to 5.
        if(UnityEngine.Random.Range(1,3) == 1)
        {
            xValue = 10f;   
        }
        else
        {
            xValue = -10f;
        }
        float yValue = UnityEngine.Random.Range(-5,6);
        Instantiate(ghost, new Vector2(xValue, yValue), Quaternion.identity);
            yield return new WaitForSeconds(7);
        }
    }
}
