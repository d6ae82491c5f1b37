// The start: Unity's part, on the stand-in in stubs/UnityEngine. The README gives its input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Loads the menu with one frame already run, then turns each console line into one Run call
    /// and prints the state after it. The loop ends when input ends or Application.Quit has set
    /// quitRequested. An unknown object name from Find is printed instead of ending the loop.
    /// </summary>
    public static void Main()
    {
        Load("MainMenu");
        Print();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
            }
            Print();
        }
    }

    public static void Load(string scene)
    {
        // Build has to be hooked before the load, because SceneManager.Apply calls sceneLoaded
        // with the new name when it swaps scenes.
        SceneManager.sceneLoaded = Build;
        SceneManager.LoadScene(scene);
        // LoadScene only records the name. This Step ends with Apply, which clears the objects and
        // runs Build, so the new objects first get Start on the following frame.
        Engine.Step();
    }

    // A line of input is one frame, but for wait.
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Action physics = null;
        // An empty line gives null and falls to default, so it runs a plain frame with no keys
        // down.
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Counts whole frames of Time.deltaTime: wait 1 runs round(1 / 0.02) = 50 steps.
                // The return skips the extra Step at the end of Run.
                for (int i = 0; i < Math.Round(float.Parse(words[1]) / Time.deltaTime); i++)
                {
                    Engine.Step();
                }
                return;
            case "click":
                GameObject button = Find(words[1]);
                // Runs inside the frame, between FixedUpdate and Update. Whichever of Play or Exit
                // the object has gets its call.
                physics = () =>
                {
                    button.GetComponent<Play>()?.StartGame();
                    button.GetComponent<Exit>()?.QuitGame();
                };
                break;
            case "trigger":
            case "collide":
                // Both names are looked up now, so a bad name throws before any frame runs.
                GameObject a = Find(words[1]), b = Find(words[2]);
                bool trigger = words[0] == "trigger";
                physics = () => a.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b.GetComponent<Collider2D>() : new Collision2D { gameObject = b });
                break;
            case "at":
                Transform moved = Find(words[1]).transform;
                physics = () => moved.position = new Vector2(float.Parse(words[2]), float.Parse(words[3]));
                break;
            default:
                // Every word counts as a key or button down for this one frame, since Step clears
                // them afterwards. For example "W left" sets W and left down and horizontal to -1,
                // and "left right" also gives -1 because left is tested first.
                Input.down.UnionWith(words);
                Input.horizontal = words.Contains("left") ? -1 : words.Contains("right") ? 1 : 0;
                break;
        }
        Engine.Step(physics);
    }

    /// <summary>
    /// LastOrDefault picks the newest object of that name, and the bool test skips destroyed ones,
    /// so after a coin is replaced the new coin is found.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.LastOrDefault(o => o.name == name && o) ?? throw new ArgumentException("no " + name + " in the scene");

    static void Print()
    {
        GameController controller = GameObject.FindWithTag("GameController")?.GetComponent<GameController>();
        // The HUD texts appear only in the Prototype scenes, the ones in which Build makes a
        // controller.
        Console.WriteLine(SceneManager.GetActiveScene().name + (controller == null ? "" : $": {controller.scoreText.text}, {controller.goalText.text}, shield {controller.shieldTimer.text}"));
        foreach (GameObject o in Engine.objects)
        {
            Rigidbody2D body = o.GetComponent<Rigidbody2D>();
            Animator animator = o.GetComponent<Animator>();
            Console.WriteLine("  " + o.name + Show(o.transform.position) + (body == null ? "" : " velocity" + Show(body.velocity))
                + (o.transform.localScale.x < 0 ? " flipped" : "") + (animator == null ? "" : " isActive " + animator.GetBool("isActive")));
        }
    }

    /// <summary>
    /// Shows up to two decimals, so -1.0200001 prints as -1.02.
    /// </summary>
    static string Show(Vector3 v) => $" ({v.x:0.##}, {v.y:0.##})";

    static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name, tag);
        o.transform.position = new Vector2(x, y);
        return o;
    }

    // The prefabs, kept out of the scene, then its objects at placeholder positions.
    static void Build(string scene)
    {
        GameObject coin = Make("Coin");
        CoinScript coinScript = coin.AddComponent<CoinScript>();
        coinScript.coin = coin;
        coinScript.pop = new AudioClip { name = "pop" };
        GameObject ghost = Make("Ghost");
        ghost.AddComponent<Ghost>();
        ghost.AddComponent<Collider2D>();
        GameObject energyBall = Make("EnergyBall", "EnergyBall");
        energyBall.AddComponent<EnergyBall>();
        energyBall.AddComponent<Animator>();
        energyBall.AddComponent<Collider2D>();
        Engine.objects.Clear();

        Make("Main Camera", "MainCamera").AddComponent<Camera>();
        if (scene == "MainMenu")
        {
            Make("Background").AddComponent<MainMenuScroller>();
            Make("Play").AddComponent<Play>();
        }
        // MainMenu, Victory or any other name not starting with Prototype ends with an Exit
        // button; Prototype scenes get the full level.
        if (!scene.StartsWith("Prototype"))
        {
            Make("Exit").AddComponent<Exit>();
            return;
        }
        GameController controller = Make("GameController", "GameController").AddComponent<GameController>();
        controller.scoreText = new Text();
        controller.goalText = new Text();
        controller.shieldTimer = new Text();
        controller.ghost = ghost;
        GameObject player = Make("Player", "Player", 0, -3);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<PlayerMove>().energyBall = energyBall;
        player.AddComponent<PlayerHealth>();
        MonoBehaviour.Instantiate(coin, new Vector2(3, -3), Quaternion.identity);
        GameObject enemy = Make("Enemy", "Enemy", 5, 2);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Collider2D>();
        enemy.AddComponent<EnemyMovement>().firecracker = new AudioClip { name = "firecracker" };
        Make("Chaser", "Untagged", 5, 2).AddComponent<PlayerChaser>().transform.parent = enemy.transform;
        Make("Ground", "Ground", 0, -4).AddComponent<Collider2D>();
        Make("Wall", "Wall", 9, 2).AddComponent<Collider2D>();
    }
}
