// The host's part of the game, which the engine would play: builds the scene that the scripts look
// up by tag, then takes typed commands as the player's input, each followed by its frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// builds the scene and drives it from the console; each accepted command plays frames through
/// Scene.play and then prints the state, while help and rejected input play nothing
/// </summary>
public static class Host
{
    //objects stand at the origin unless placed; the dream catcher's center is there too
    public static void buildScene()
    {
        // Scene.clear empties the objects, coroutines and contacts and puts the frame and
        // Time.time back to zero, so each call, as every test makes, starts a fresh scene
        Scene.clear();
        add("gameEngine").AddComponent<GameEngine>();

        GameObject dreamCatcher = add("dreamCatcher");
        dreamCatcher.AddComponent<DreamCatcher>();
        dreamCatcher.AddComponent<RotateDC>();
        // here Euler(0, 270, 0) gives the quaternion (0, 0.7071, 0, -0.7071): half of 270 degrees
        // is 135, whose sine is 0.7071 and cosine -0.7071
        dreamCatcher.transform.rotation = Quaternion.Euler(0, 270, 0);

        // a tag listed three times gives three separate objects under it, found in the order they
        // are added
        foreach (string tag in new[] { "plumeBleuReal", "plumeBleuReal", "plumeBleuReal", "crystalReal", "crystalReal", "crystalReal",
            "groupePlumesReal", "dreamCatcherPos", "button1", "button2", "button3" })
        {
            add(tag);
        }
        // the player stands at z -10 and the smoke at (5, 0, 10), sqrt(25 + 400), about 20.6,
        // apart
        add("playerPos").transform.position = new Vector3(0, 0, -10);
        add("spiritSavedText").AddComponent<Text>();
        add("instructions").AddComponent<Text>().text = "Cliquez sur le capteur de rêves pour sauver des esprits";

        //the enemy prefab stays out of the scene
        GameObject enemy = new GameObject("enemy");
        enemy.AddComponent<Enemy>();
        GameObject smoke = add("smoke");
        smoke.transform.position = new Vector3(5, 0, 10);
        EnemySpawner spawner = smoke.AddComponent<EnemySpawner>();
        spawner.enemyPrefab = enemy;
        spawner.enemySpawner = smoke.transform;
    }

    /// <summary>
    /// Scene.objects keeps the order of these calls, which is the order Start and Update run each
    /// frame and decides which object a tag lookup returns first
    /// </summary>
    static GameObject add(string tag)
    {
        GameObject gO = new GameObject(tag) { tag = tag };
        Scene.objects.Add(gO);
        return gO;
    }

    static void Main()
    {
        buildScene();
        Scene.play(1 / 60f);
        GameEngine ge = GameObject.FindGameObjectWithTag("gameEngine").GetComponent<GameEngine>();
        show(ge);

        GameObject dreamCatcher = GameObject.FindGameObjectWithTag("dreamCatcher");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // a blank line gives no words, so FirstOrDefault is null and the default case prints
            // the help without a frame
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds = 1 / 60f;
            switch (words.FirstOrDefault())
            {
                case "click":
                    dreamCatcher.SendMessage("OnMouseDown");
                    break;
                case "buy1":
                    press("button1", ge.buyPlume1);
                    break;
                case "buy2":
                    press("button2", ge.buyCrystal);
                    break;
                case "buy3":
                    press("button3", ge.buyGroupePlumesReal);
                    break;
                case "attirer":
                    dreamCatcher.SendMessage("attirerEnemy");
                    break;
                case "wait":
                    // the invariant culture reads a dot as the decimal point; NaN, infinity and
                    // negatives are refused, and Scene.play rounds to whole frames, so wait 4
                    // plays 240 and wait 0.001 plays none
                    if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)
                        || !float.IsFinite(seconds) || seconds < 0)
                    {
                        Console.WriteLine("wait takes a number of seconds, e.g. wait 4");
                        continue;
                    }
                    break;
                default:
                    Console.WriteLine("commands: click, buy1, buy2, buy3, attirer, wait SECONDS, quit");
                    continue;
            }
            Scene.play(seconds);
            show(ge);
        }
    }

    //a button can only be pressed while it is shown
    static void press(string button, Action buy)
    {
        // only active objects are found, so a hidden button's buy method is not called
        if (GameObject.FindGameObjectWithTag(button) == null)
        {
            Console.WriteLine(button + " is not shown");
        }
        else
        {
            buy();
        }
    }

    static void show(GameEngine ge)
    {
        Console.WriteLine("spirits saved: " + ge.spiritSavedText.text);
        Console.WriteLine("instructions: " + ge.instructions.text);
        Console.WriteLine("buttons shown: " + string.Join(" ", new[] { "button1", "button2", "button3" }.Where(b => GameObject.FindGameObjectWithTag(b) != null)));
        Console.WriteLine("feathers: " + GameObject.FindGameObjectsWithTag("plumeBleuReal").Length + ", crystals: "
            + GameObject.FindGameObjectsWithTag("crystalReal").Length + ", sacred item: " + GameObject.FindGameObjectsWithTag("groupePlumesReal").Length);
        Console.WriteLine("enemies: " + string.Join(" ", Scene.objects.Where(o => o.GetComponent<Enemy>() != null)
            .Select(o => $"({o.transform.position.x:0.##}, {o.transform.position.y:0.##}, {o.transform.position.z:0.##})")));
        Console.WriteLine("dream catcher rotation.y: " + ge.dc.transform.rotation.y.ToString("0.####"));
    }
}
