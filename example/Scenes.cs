/*
 * Builds every scene and prefab in code. The static constructor registers one builder per scene
 * name, and SceneManager.LoadScene runs the builder for the name it is given. The prefab fields
 * are created by static initializers, which run before the static constructor and therefore before
 * any scene is active, so they stay out of every scene and are copied into the game later by
 * Instantiate. Add attaches a component and writes its fields by name through reflection, so every
 * name given must match a field of that script exactly. Each button gets one combined delegate
 * that plays the click sound and then runs its action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part of the game: the build list, its scenes and the prefabs. Art and sound are blank named placeholders;
/// private [SerializeField] fields are set by name, as Unity's scene loading sets them.
/// </summary>
public static class Scenes
{
    private static readonly AudioClip Music = Clip("Music"), Click = Clip("Click"), Bark = Clip("Bark"), Roar = Clip("Roar");
    private static readonly AudioClip Boom = Clip("Boom"), Hurt = Clip("Hurt"), Grunt = Clip("Grunt"), Splash = Clip("Splash");
    /// <summary>
    /// Red at 0, yellow at 0.5, green at 1; for example Evaluate(0.25) gives RGBA(1, 0.5, 0, 1).
    /// </summary>
    private static readonly Gradient RedYellowGreen = new Gradient
    {
        colorKeys = new[] { new GradientColorKey(new Color(1f, 0f, 0f), 0f), new GradientColorKey(new Color(1f, 1f, 0f), 0.5f), new GradientColorKey(new Color(0f, 1f, 0f), 1f) }
    };

    //Prefabs: made before any scene is loaded, so they stay out of the scenes
    private static readonly ParticleSystem Burst = Explosion<DestroyAfterDelay>("Explosion");
    /// <summary>
    /// Static initializers run from top to bottom, so each prefab must come after every clip,
    /// particle prefab and gradient it uses; placed earlier, it would be handed null.
    /// </summary>
    private static readonly ParticleSystem UltBurst = Explosion<DelayExplosion>("Ult Explosion", ("explosionSound", Boom));
    private static readonly GameObject DogPrefab = Projectile<MoveForward>("Dog", "Dog_bullet", 0.5f, ("explosionParticle", Burst));
    private static readonly GameObject UltPrefab = Projectile<Ultimate>("Ultimate", "Ultimate", 1f, ("explosionParticle", UltBurst), ("roarSound", Roar));
    /// <summary>
    /// Arguments are name, height, mass, gravity, box size and the name of the bar field; e.g. the
    /// ghost hovers at y 1.1 without gravity inside a 3 × 1.5 × 3 box.
    /// </summary>
    public static readonly GameObject GhostPrefab = Enemy<MeatGhost>("Meat Ghost", 1.1f, 1f, false, 1.5f, "healthBar");
    public static readonly GameObject SandwichPrefab = Enemy<FlyingSandwich>("Flying Sandwich", 0.4f, 5f, false, 0.8f, "healthBar");
    /// <summary>
    /// The fish script's bar field is spelled "healthbar", unlike the other two, and it also gets a
    /// splash clip for its jump.
    /// </summary>
    public static readonly GameObject FishPrefab = Enemy<JumpingFish>("Jumping Fish", 2f, 2f, true, 1f, "healthbar", ("jumping", Splash));
    public static readonly GameObject ManaPrefab = PowerUp("Mana", "PowerUp");
    public static readonly GameObject HealPrefab = PowerUp("Heal", "HealUp");

    /// <summary>
    /// These names are the ones Load and LoadScene accept; the two intros share a builder, and the
    /// flag chooses which step the Next button runs.
    /// </summary>
    static Scenes()
    {
        SceneManager.AddToBuildList("Main Menu", MainMenuScene);
        SceneManager.AddToBuildList("Intro 1", () => IntroScene("Intro 1", true));
        SceneManager.AddToBuildList("Intro 2", () => IntroScene("Intro 2", false));
        SceneManager.AddToBuildList("Game", GameScene);
    }

    public static void Load(string name)
    {
        SceneManager.LoadScene(name);
    }

    private static void MainMenuScene()
    {
        GameObject canvas = Make("Main Menu");
        canvas.AddComponent<AudioSource>();
        MainMenu menu = Add<MainMenu>(canvas, ("buttonSound", Click));
        // Delegate.Combine calls in order, so the click sound plays before the menu action.
        MakeButton("Play", canvas, menu.ClickSound, menu.PlayGame);
        MakeButton("Quit", canvas, menu.ClickSound, menu.QuitGame);
    }

    private static void IntroScene(string name, bool first)
    {
        GameObject canvas = Make(name);
        canvas.AddComponent<AudioSource>();
        Intro intro = Add<Intro>(canvas, ("clickSound", Click));
        MakeButton("Next", canvas, intro.Sound, first ? intro.FirstIntro : intro.SecondIntro);
    }

    private static void GameScene()
    {
        GameObject manager = Make("Game Manager");
        // The manager's AudioSource is given the music clip, which the game manager's own scripts
        // can play.
        Add<AudioSource>(manager, ("clip", Music));
        GameObject canvas = Make("Canvas");
        TextMeshProUGUI score = Add<TextMeshProUGUI>(Make("Score", "Untagged", canvas.transform));
        // Both bars are children of the canvas, which has no Rigidbody, so Screen prints them on
        // their own lines.
        HealthBar health = Bar<HealthBar>("Health Bar", canvas.transform, new Vector3(0f, 0f, 0f));
        ManaBar mana = Bar<ManaBar>("Mana Bar", canvas.transform, new Vector3(0f, 0f, 0f));
        Add<GameManager>(manager, ("monsters", new List<GameObject> { GhostPrefab, SandwichPrefab, FishPrefab }),
            ("powerUps", new List<GameObject> { ManaPrefab, HealPrefab }), ("scoreText", score));

        // A default 1 × 1 × 1 box at y 0.5 puts the player's feet at y 0, level with the top of
        // the ground.
        GameObject player = Make("Player", "Player", null, new Vector3(0f, 0.5f, 0f));
        Add<Rigidbody>(player, ("mass", 50f), ("drag", 1f));
        player.AddComponent<Collider>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        // The spawners are children of the player, placed 1.2 and 2 units ahead of it at 0.7
        // height, so shots leave from in front of the body.
        Add<PlayerController>(player, ("hurtSound", Hurt), ("dogSound", Bark), ("dogPrefab", DogPrefab), ("ultPrefab", UltPrefab),
            ("dogSpawner", Make("Dog Spawner", "Untagged", player.transform, new Vector3(0f, 0.7f, 1.2f))),
            ("ultSpawner", Make("Ult Spawner", "Untagged", player.transform, new Vector3(0f, 0.7f, 2f))),
            ("healthBar", health), ("mana", mana));

        // High above and behind the field, looking at its centre.
        Make("Main Camera", "MainCamera", null, new Vector3(0f, 40f, -35f)).transform.LookAt(new Vector3(0f, 0f, 0f));
        // A 1-unit-thick slab centred at y -0.5, so its top is y 0 and it spans -31..31 on x and
        // z.
        Add<Collider>(Make("Ground", "Ground", null, new Vector3(0f, -0.5f, 0f)), ("size", new Vector3(62f, 1f, 62f)));
        foreach (float side in new[] { -30.5f, 30.5f })
        {
            // Walls centred at ±30.5 and 1 thick have inner faces at ±30, which bounds the
            // playable floor to -30..30; at 10 high they stand from y 0 to 10.
            Add<Collider>(Make("Wall", "Wall", null, new Vector3(side, 5f, 0f)), ("size", new Vector3(1f, 10f, 62f)));
            Add<Collider>(Make("Wall", "Wall", null, new Vector3(0f, 5f, side)), ("size", new Vector3(62f, 10f, 1f)));
        }

        GameObject gameOver = Make("Game Over", "Untagged", canvas.transform);
        TextMeshProUGUI finalScore = Add<TextMeshProUGUI>(Make("Final Score", "Untagged", gameOver.transform));
        // Inactive panels get no engine messages, and neither do their children, so the four pause
        // buttons' Update does not run while the pause menu is hidden.
        gameOver.SetActive(false);
        GameObject paused = Make("Paused Menu", "Untagged", canvas.transform);
        paused.SetActive(false);
        canvas.AddComponent<AudioSource>();
        Add<GameOver>(canvas, ("gameOver", gameOver), ("scoreText", score.gameObject), ("finalScore", finalScore));
        PausedMenu menu = Add<PausedMenu>(canvas, ("sound", Click), ("pausedMenu", paused));
        MakeButton("Resume", paused, menu.ClickSound, menu.Resume);
        MakeButton("Restart", paused, menu.ClickSound, menu.Restart);
        MakeButton("Menu", paused, menu.ClickSound, menu.Menu);
        MakeButton("Quit", paused, menu.ClickSound, menu.QuitGame);
    }

    /// <summary>
    /// Returns the ParticleSystem rather than the object, so the prefab fields hold components;
    /// Instantiate on one still copies the whole object.
    /// </summary>
    private static ParticleSystem Explosion<T>(string name, params (string, object)[] fields) where T : MonoBehaviour, new()
    {
        GameObject burst = Make(name);
        burst.AddComponent<AudioSource>();
        Add<T>(burst, fields);
        return burst.AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// Shots fly straight because gravity is off; the tag is what hit objects can check.
    /// </summary>
    private static GameObject Projectile<T>(string name, string tag, float size, params (string, object)[] fields) where T : MonoBehaviour, new()
    {
        GameObject shot = Make(name, tag);
        shot.AddComponent<AudioSource>();
        Add<Rigidbody>(shot, ("useGravity", false));
        Add<Collider>(shot, ("size", new Vector3(size, size, size)));
        Add<T>(shot, fields);
        return shot;
    }

    private static GameObject Enemy<T>(string name, float y, float mass, bool gravity, float size, string barField, params (string, object)[] fields) where T : MonoBehaviour, new()
    {
        GameObject enemy = Make(name, "Enemy", null, new Vector3(0f, y, 0f));
        Add<Rigidbody>(enemy, ("mass", mass), ("drag", 1f), ("useGravity", gravity));
        Add<Collider>(enemy, ("size", new Vector3(size * 2f, size, size * 2f)));
        enemy.AddComponent<AudioSource>();
        // The bar sits 3 units above the enemy, e.g. at y 4.1 for the ghost.
        HealthBar bar = Bar<HealthBar>("Health Bar", enemy.transform, new Vector3(0f, y + 3f, 0f));
        // Every enemy also gets the shared explosion prefab and the grunt clip, after any extra
        // fields of its own.
        Add<T>(enemy, fields.Append((barField, bar)).Append(("explosionParticle", Burst)).Append(("takeDamage", Grunt)).ToArray());
        return enemy;
    }

    private static GameObject PowerUp(string name, string tag)
    {
        GameObject powerUp = Make(name, tag, null, new Vector3(0f, 1f, 0f));
        Add<Collider>(powerUp, ("isTrigger", true));
        powerUp.AddComponent<HealOrManaScript>();
        return powerUp;
    }

    private static T Bar<T>(string name, Transform parent, Vector3 position) where T : MonoBehaviour, new()
    {
        GameObject bar = Make(name, "Untagged", parent, position);
        // The Slider and Image live on the bar's own object; Program's Bar prints the Image colour
        // as the fill.
        return Add<T>(bar, ("slider", bar.AddComponent<Slider>()), ("fill", bar.AddComponent<Image>()), ("gradient", RedYellowGreen));
    }

    private static void MakeButton(string name, GameObject parent, params Action[] calls)
    {
        Add<Button>(Make(name, "Untagged", parent.transform), ("onClick", (Action)Delegate.Combine(calls)));
    }

    private static GameObject Make(string name, string tag = "Untagged", Transform parent = null, Vector3 position = default)
    {
        // The new object registers itself with the active scene unless no scene is loaded yet;
        // position is set before the parent.
        var made = new GameObject(name) { tag = tag };
        made.transform.position = position;
        made.transform.SetParent(parent);
        return made;
    }

    private static T Add<T>(GameObject target, params (string name, object value)[] fields) where T : Component, new()
    {
        T component = target.AddComponent<T>();
        foreach ((string name, object value) in fields)
        {
            // NonPublic lets this reach private [SerializeField] fields, but only ones T itself
            // declares; a misspelt name makes GetField return null and SetValue then throws.
            typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }

    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
