// The host's part of Unity: builds each scene's objects with the values that its scene file would hold.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Letter values by alphabet position, from A at 0 to Z at 25; each is copied into that tile's
    /// value below.
    /// </summary>
    static readonly float[] values = { 1, 3, 3, 2, 1, 4, 2, 4, 1, 8, 5, 1, 3, 1, 1, 3, 10, 1, 1, 1, 1, 4, 4, 8, 4, 10 };

    /// <summary>
    /// SceneManager.Apply runs a builder once the previous scene's objects are gone. Registering
    /// again just replaces the same four entries.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["MainMenu"] = MainMenuScene;
        SceneManager.builders["Game"] = GameScene;
        SceneManager.builders["GameOver"] = GameOverScene;
        SceneManager.builders["Credits"] = () => new GameObject("Explosion").AddComponent<ExplosionEffect>();
    }

    static void MainMenuScene()
    {
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.otherUIElements = new[] { Label("Title", "TEKTAK"), Button("Play"), SoundButton() };
        menu.loadingScreen = Label("Loading", "Loading...", false);
        menu.music = Sound("music");
        menu.music.Play();
        menu.buttonFX = Sound("buttonFX");
    }

    static void GameOverScene()
    {
        var over = new GameObject("GameOver").AddComponent<GameOver>();
        over.otherUIElements = new[] { Label("Title", "GAME OVER"), Button("Replay") };
        over.loading = Label("Loading", "Loading...", false);
        over.buttonFX = Sound("buttonFX");
        over.music = Sound("music");
        over.music.Play();
    }

    static void GameScene()
    {
        var audio = new GameObject("AudioManager") { tag = "AudioManager" }.AddComponent<AudioManager>();
        // Every public AudioSource field of AudioManager gets its own object named after the
        // field, so a new sound field needs no change here.
        foreach (var field in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            field.SetValue(audio, Sound(field.Name));
        }
        audio.fightmusic1.Play();

        // The MainCamera tag lets Camera.main find it. At x 1.5 it centres columns 0 to 3, and
        // with the stub's size 5 and 540 by 960 pixels it spans x about -1.3 to 4.3 and y -1 to 9,
        // taking in the fighters at y 5.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(1.5f, 4, -10);
        camera.AddComponent<Camera>();

        var player = Fighter<PlayerScript>(new GameObject("Player") { tag = "Player" }, 0.25f);
        player.anim = player.GetComponent<Animator>();
        player.healthBar = player.GetComponent<Slider>();
        player.healthText = player.GetComponent<Text>();
        player.maxHp = 100;
        player.magicText = Label("Magic", "0").GetComponent<Text>();
        var heal = Button("Heal");
        player.healButton = heal.GetComponent<Button>();
        player.healCost = Cost(heal, "Heal costs 100 magic");
        var scramble = Button("Scramble");
        player.scrambleButton = scramble.GetComponent<Button>();
        player.scrambleCost = Cost(scramble, "Scramble costs 20 magic");
        var attack = Button("Attack");
        // The attack button starts grey; the console and the tests read readiness from this
        // colour.
        attack.GetComponent<Image>().color = Color.gray;
        player.attackCost = Cost(attack, "Spell a word to attack");

        // Enemies are built last to first because each needs its successor: the slime leads to the
        // orc, and the orc to the dragon, which has none. Only the slime enters the scene's object
        // list; the other two are prefabs.
        var boss = Enemy(GameObject.Prefab("Dragon"), 120, 20, null);
        var orc = Enemy(GameObject.Prefab("Orc"), 90, 10, boss);
        player.enemy = Enemy(new GameObject("Slime"), 50, 5, orc).GetComponent<EnemyScript>();

        var generator = new GameObject("LetterGenerator").AddComponent<LetterGenerator>();
        generator.attackButton = attack.GetComponent<Button>();
        generator.player = player;
        generator.letter = new GameObject[26];
        // There are 26 tile prefabs, one per letter, kept off the scene list. Each has a
        // Collider2D so that board copies can be clicked, and isVowel is true only for A, E, I, O
        // and U.
        for (int i = 0; i < 26; i++)
        {
            var tile = GameObject.Prefab(((char)('A' + i)).ToString());
            var script = tile.AddComponent<LetterScript>();
            script.letter = tile.name;
            script.value = values[i];
            script.isVowel = "AEIOU".Contains(tile.name);
            tile.AddComponent<Collider2D>();
            generator.letter[i] = tile;
        }
        player.letterGenerator = generator;
        SoundButton();
    }

    /// <summary>
    /// Sets the fighter at height 5 and adds the Animator, Slider and Text that callers wire into
    /// the script's fields. The script is added last and returned.
    /// </summary>
    static T Fighter<T>(GameObject fighter, float x) where T : MonoBehaviour
    {
        fighter.transform.position = new Vector3(x, 5, 0);
        fighter.AddComponent<Animator>();
        fighter.AddComponent<Slider>();
        fighter.AddComponent<Text>();
        return fighter.AddComponent<T>();
    }

    static GameObject Enemy(GameObject enemy, float maxHp, float damage, GameObject next)
    {
        var script = Fighter<EnemyScript>(enemy, 3.75f);
        script.anim = enemy.GetComponent<Animator>();
        script.healthBar = enemy.GetComponent<Slider>();
        script.healthText = enemy.GetComponent<Text>();
        script.maxHp = maxHp;
        script.damage = damage;
        script.nextEnemy = next;
        return enemy;
    }

    /// <summary>
    /// Inactive labels, such as Loading and the cost messages, are skipped by FindObjectsOfType
    /// until they are switched on.
    /// </summary>
    static GameObject Label(string name, string text, bool active = true)
    {
        var label = new GameObject(name);
        label.AddComponent<Text>().text = text;
        label.SetActive(active);
        return label;
    }

    static GameObject Button(string name)
    {
        var button = Label(name, name);
        button.AddComponent<Button>();
        // The Image holds the colour that marks the button grey or ready.
        button.AddComponent<Image>();
        return button;
    }

    static GameObject SoundButton()
    {
        var button = Button("Sound");
        button.AddComponent<SoundButton>();
        return button;
    }

    static TextScript Cost(GameObject button, string text)
    {
        var cost = button.AddComponent<TextScript>();
        // The message object is the button's name plus Cost and starts hidden.
        cost.costText = Label(button.name + "Cost", text, false);
        return cost;
    }

    static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();
}
