// The host's part, which Unity plays for the scripts in src/: builds in code the two scenes that
// Unity would load, then drives the stand-in engine (stubs/) with typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Maps the first word of a contact command to the message Host.Contact sends to both objects,
    /// so "touch Player Enemy" delivers OnCollisionEnter2D to every script on each. A first word
    /// that is neither one of Run's cases nor a key here throws KeyNotFoundException, which Main
    /// prints.
    /// </summary>
    private static readonly Dictionary<string, string> contacts = new Dictionary<string, string>
    {
        { "touch", "OnCollisionEnter2D" },
        { "untouch", "OnCollisionExit2D" },
        { "enter", "OnTriggerEnter2D" },
        { "leave", "OnTriggerExit2D" }
    };

    public static void Main()
    {
        // The menu scene (index 0) is built and woken before the first command is read, so the
        // first line already finds its objects.
        Start();
        string line;
        // Stops at end of input or once Application.Quit has set Host.quit; a failing command is
        // reported and the loop goes on to the next line.
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot do \"" + line + "\": " + e.Message);
            }
        }
    }

    /// <summary>
    /// Registers the scenes by build index and loads the main menu.
    /// </summary>
    public static void Start()
    {
        // The array position is the build index: SceneManager.LoadScene(1) reaches Host.Load,
        // which calls BuildGame.
        Host.scenes = new Action[] { BuildMenu, BuildGame };
        SceneManager.LoadScene(0);
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, so a blank line yields an empty array,
        // FirstOrDefault returns null, and the command does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Seconds become whole frames of 0.02 s, so "wait 1.5" runs 75 frames and anything
                // under 0.01 rounds to 0 and runs none. The count ignores timeScale: at timeScale
                // 0 the frames still run but scaled time stands still. A dot is the decimal mark
                // whatever the machine's culture.
                for (int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.02); frames > 0; frames--)
                {
                    Host.Frame();
                }
                break;
            case "press":
                // The key name must match a KeyCode member exactly, as in "press Space";
                // Host.Press keeps it down for the one frame it runs.
                Host.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "hold":
            case "release":
                // Only changes which keys are held; no frame runs until a later wait or press.
                Host.Hold(Enum.Parse<KeyCode>(words[1]), words[0] == "hold");
                break;
            case "click":
                // words[2] is the method name, matched case-sensitively by reflection against the
                // object's scripts.
                Host.Click(Named(words[1]), words[2]);
                break;
            case "show":
                Show(words);
                break;
            default:
                string message = contacts[words[0]];
                Host.Contact(Named(words[1]), Named(words[2]), message);
                break;
        }
    }

    private static GameObject Named(string name)
    {
        // Searches every scene object outside prefabs, inactive ones included, and takes the first
        // match when names repeat; objects made by Instantiate carry a "(Clone)" suffix.
        return Host.Live().FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);
    }

    private static void Show(string[] words)
    {
        if (words.Length == 1)
        {
            Console.WriteLine("scene " + Host.scene + ", timeScale " + Time.timeScale + ": " + string.Join(", ", Host.Live().Select(o => o.name)));
            return;
        }
        GameObject shown = Named(words[1]);
        Console.WriteLine(shown.name + " at " + shown.transform.position + (shown.activeInHierarchy ? "" : ", inactive"));
        // Skips the Transform, which is always components[0] and whose position was printed above.
        foreach (Component component in shown.components.Skip(1))
        {
            // Lists each public instance field and property of the component's class chain,
            // leaving out gameObject, transform and name, which Component and Object declare;
            // enabled from Behaviour still shows.
            IEnumerable<string> values = component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => (m is FieldInfo || m is PropertyInfo) && m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object))
                .Select(m => m.Name + " " + Text(m is FieldInfo f ? f.GetValue(component) : ((PropertyInfo)m).GetValue(component)));
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", values));
        }
    }
    private static string Text(object value)
    {
        // A destroyed engine object converts to false, so it prints as null just like a real null
        // reference.
        if (value == null || value is UnityEngine.Object gone && !gone)
        {
            return "null";
        }
        if (value is Component component)
        {
            // A component reference prints as its object's name, so the manager's
            // playerSpawnPosition shows Spawn.
            return component.gameObject.name;
        }
        // Other engine objects, such as the AudioClips, print by name; everything else uses
        // invariant-culture conversion, so floats use a dot.
        return value is UnityEngine.Object named ? named.name : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    private static void BuildMenu()
    {
        GameObject menu = Make("Menu");
        menu.AddComponent<MainMenu>();
        menu.AddComponent<Menuscript>();
    }

    /// <summary>
    /// The game, with the values a designer sets in the inspector.
    /// </summary>
    private static void BuildGame()
    {
        // The player is a prefab whose bar and Feet are children, so each Instantiate copy gets
        // its own, and the copy's Health.HealthSlider is repointed to the copied bar.
        GameObject player = Prefab("Player", "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<test>();
        player.AddComponent<Health>().HealthSlider = Make("PlayerBar", player).AddComponent<Slider>();
        Make("Feet", player, tag: "Feet");

        GameObject managers = Make("managers");
        GameManager manager = managers.AddComponent<GameManager>();
        GameObject startCanvas = Make("StartCanvas");
        manager.gameStartCanvas = startCanvas.AddComponent<Canvas>();
        manager.startScene = startCanvas.AddComponent<StartScene>();
        manager.gameOverCanvas = Make("GameOverCanvas").AddComponent<Canvas>();
        manager.numberLives = Make("LivesText").AddComponent<TMP_Text>();
        manager.playerSpawnPosition = Make("Spawn").transform;
        manager._spawner = Make("Spawner", x: 110, y: 10);
        manager.playerPrefab = player;
        manager.timeToStart = 3;
        manager._lives = 3;
        PauseMenu pause = managers.AddComponent<PauseMenu>();
        pause.pauseCanvas = Make("PauseCanvas").AddComponent<Canvas>();
        pause.pauseKey = KeyCode.Escape;
        Make("Ground", tag: "Ground");
        Make("QSand", tag: "QSand");
        Damage spikes = Make("Spikes").AddComponent<Damage>();
        spikes.DamagePoints = 2500;
        spikes.coolDown = 1;

        GameObject enemy = Make("Enemy", x: 10);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Animation>();
        enemy.AddComponent<SpriteRenderer>();
        EnemyControl patrol = enemy.AddComponent<EnemyControl>();
        patrol.pointA = Make("PointA", x: 8);
        patrol.pointB = Make("PointB", x: 12);
        patrol.speed = 2;
        enemy.AddComponent<EnemyHealth>().HealthSlider = Make("EnemyBar", enemy).AddComponent<Slider>();
        JumpOnHeadToHurt head = Make("Head", enemy).AddComponent<JumpOnHeadToHurt>();
        head.delayTime = 0.5f;
        // Puff is a child of Head and is deactivated, so Find and FindObjectsOfType skip it until
        // something activates it.
        head.particleEffectPrefab = Make("Puff", head.gameObject);
        head.particleEffectPrefab.SetActive(false);
        EnemyDamage saw = Make("Saw").AddComponent<EnemyDamage>();
        saw.DamagePoints = 2500;
        saw.coolDown = 1;

        GameObject bullet = Prefab("Bullet");
        bullet.AddComponent<Rigidbody2D>();
        Projectile projectile = bullet.AddComponent<Projectile>();
        projectile.ProjectilePoints = 25;
        projectile._force = 200;
        Make("Turret", x: 20).AddComponent<ShootThing>().bulletPrefab = bullet;
        Make("Heart").AddComponent<HealingCollectible>().HealingPoint = 20;
        Make("Crate").AddComponent<DieOnTouch>();

        GameObject door = Make("Door");
        TeleportP1 teleport = door.AddComponent<TeleportP1>();
        teleport.windowTime = 3;
        teleport.levelCanvas = Make("LevelCanvas").AddComponent<Canvas>();
        teleport.levelText = Make("LevelText").AddComponent<TMP_Text>();
        teleport.numberLives = Make("LevelLives").AddComponent<TMP_Text>();
        teleport.levelPos = Make("Level2", x: 100).transform;
        teleport.aud = door.AddComponent<AudioSource>();
        teleport.gameMusic = new AudioClip { name = "GameMusic" };
        teleport.bossMusic = new AudioClip { name = "BossMusic" };
        teleport.levelName = "World 1 BOSS";

        GameObject boss = Make("Boss", x: 110, tag: "Boss");
        boss.AddComponent<Rigidbody2D>();
        BossControl control = boss.AddComponent<BossControl>();
        // Each boss stage is a separate prefab with its own bar child, so a copy of either stage
        // brings its own slider.
        control.bossPrefab1 = BossStage("Boss1");
        control.bossPrefab2 = BossStage("Boss2");
        control.maxBossHealth = 125;
        control.bossSpeed = 1;
        control.bossOffset = 8;
        control.attackRange = 3;
        control.rockSpeed = 6;
        control.rockPrefab = Prefab("Rock", "Boulder");
        control.rockPrefab.AddComponent<Rigidbody2D>();
        control.rockPrefab.AddComponent<ThrowBoulder>();

        BucketSpawner spawner = manager._spawner.AddComponent<BucketSpawner>();
        spawner.bucketPrefab = Prefab("Bucket");
        spawner.bucketPrefab.AddComponent<Rigidbody2D>();
        spawner.bucketPrefab.AddComponent<BucketController>();
        spawner.bucketDamage = 15;
        spawner.spawnInterval = 5;
        Make("Floor").AddComponent<BottomFloor>();
        Make("Wall").AddComponent<BoulderControl>();
    }

    /// <summary>
    /// An object at (x, y), from its parent's position where it has one.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        // The parent is set before the position, so x and y end up relative to it: Make("Head",
        // enemy) lands at the enemy's (10, 0, 0), while Make("PointA", x: 8) with no parent sits
        // at (8, 0, 0).
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }
    /// <summary>
    /// A template kept out of the scene, only copied by Instantiate.
    /// </summary>
    private static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject prefab = Make(name, tag: tag);
        // Make has already registered the object with the host, so this flag is what keeps it, and
        // through inPrefab all its children, out of Live and every lookup.
        prefab.isPrefab = true;
        return prefab;
    }
    private static GameObject BossStage(string name)
    {
        GameObject stage = Prefab(name);
        Make(name + "Bar", stage).AddComponent<Slider>();
        return stage;
    }
}
