// Does Unity's part: scene 0, the frame loop, and typed commands as button presses and clicks.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Example
{
    /// <summary>
    /// Replaced by each run of Scene0, so a reference taken earlier keeps the old round's object.
    /// </summary>
    public static Gameplay game;

    static void Main()
    {
        Load();
        // Stops at end of input or once quitting is set, as after "exit".
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Command(line));
        }
    }

    public static void Load()
    {
        SceneManager.scenes = [Scene0];
        // LoadScene empties GameObject.scene first, so no old objects remain.
        SceneManager.LoadScene(0);
    }

    // Scene 0, with the values its Inspector holds.
    static void Scene0()
    {
        // Replies list objects in creation order; (-2, -2.5) units prints as Start(200,50).
        Put("Start", -2, -2.5f);
        game = new Gameplay
        {
            restart = Put("Restart", 0, -2.5f),
            containers = [Put("Stakan", -2, 0.1f), Put("Stakan", 0, 0.1f), Put("Stakan", 2, 0.1f)],
            Coin = Put("Coin", 0, -0.4f),
            posup = new() { position = new(0, 1.5f, 0) },
            posdown = new() { position = new(0, -1.5f, 0) },
            pos1 = new(), pos2 = new(), conpos1 = new(), conpos2 = new(),
            Itog = new(),
            peremesh = 5, speed = 12
        };
        game.restart.SetActive(false);
        // Reflection reaches these non-public methods, called in Unity's Awake-then-Start order.
        Call("Awake");
        Call("Start");
    }

    static GameObject Put(string name, float x, float y) => new(name) { transform = { position = new(x, y, 0), tag = name } };

    static void Call(string method) => typeof(Gameplay).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, null);

    // Update, the coroutines that are due, then the clock.
    static void Frame()
    {
        Call("Update");
        game.RunCoroutines();
        // Time advances last, so a 1 s wait started at time 0 resumes on the 65th frame.
        Time.time += Time.deltaTime;
    }

    public static string Command(string line)
    {
        string[] word = line.Split(' ');
        switch (word[0])
        {
            // Buttons work only while shown; a new scene shows after a frame.
            case "start" when GameObject.Find("Start") != null:
                game.StartGame();
                break;
            case "restart" when game.restart.activeSelf:
                game.Restart();
                Frame();
                break;
            case "exit":
                game.Exit();
                break;
            case "click":
                Input.mousePosition = new(float.Parse(word[1]), float.Parse(word[2]), 0);
                // Pressed for exactly one frame, so GetMouseButtonDown sees one press; pixels map
                // to units as (x-400)/100.
                Input.leftClick = true;
                Frame();
                Input.leftClick = false;
                break;
            case "wait":
                // Whole frames until the clock reaches the end: "wait 3" runs 192 frames, a zero
                // or negative time none.
                for (float end = Time.time + float.Parse(word[1]); Time.time < end;)
                {
                    Frame();
                }
                break;
        }
        // The Itog text in quotes, then each active object with its unit position as pixels:
        // Stakan at y 0.1 prints 310.
        return $"\"{game.Itog.text}\"" + string.Concat(GameObject.scene.Where(o => o.activeSelf)
            .Select(o => $" {o.name}({400 + 100 * o.transform.position.x:0},{300 + 100 * o.transform.position.y:0})"));
    }
}
