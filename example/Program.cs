// The host: does the part the Unity engine and its editor do for the game. It builds the scenes
// "Menu" and "MainScene" and the prefabs in code, runs frames and takes typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main calls Start, then hands each console line to Run until input ends or Engine.HasQuit turns
/// true. Start clears the engine, registers prefabs and placeholder assets, registers the two scene
/// builders and asks for Menu, though no scene object exists until a Frame builds it. Run turns
/// each command into a direct call on a scene object found by name, so it relies on the names
/// BuildMenu and BuildMainScene give. fingerDown, shared by Drag and Release, turns drags into the
/// pointer-down, drag and pointer-up sequence the joystick receives. Only wait moves time; other
/// commands act at once and their effects show in later frames.
/// </summary>
public static class Host
{
    /// <summary>
    /// Printed for an unknown command, and for a command whose argument fails to parse or whose
    /// object is missing.
    /// </summary>
    const string Commands = "commands: nick TEXT | click NAME | drag X Y | release | axis H V | key K | wait S | show";

    /// <summary>
    /// True from the first drag until a release; Start clears it so each run's first drag is a
    /// pointer-down.
    /// </summary>
    static bool fingerDown;

    public static void Main()
    {
        Start();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null) Run(line);
    }

    // Begins afresh at the menu: one frame loads it, the next starts it.
    public static void Start()
    {
        // Must come first: Restart also clears the assets and scenes registered just after it.
        Engine.Restart();
        fingerDown = false;
        // Assets go in before any scene is built, since BuildMenu loads Sound/Music and
        // BuildMainScene loads the atlas.
        RegisterAssets();
        Engine.AddScene("Menu", BuildMenu);
        Engine.AddScene("MainScene", BuildMainScene);
        SceneManager.LoadScene("Menu");
        Wait(0.04f);
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds / 0.02, rounded half to even: "wait 1" runs 50 frames, "wait
        // 0.01" gives 0.5 and runs none, and a negative time runs none. The loop stops early once
        // the game quits.
        for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0 && !Engine.HasQuit; frame--) Engine.Frame();
    }

    // Runs one typed command; false once the game has quit.
    public static bool Run(string line)
    {
        // At most two parts, the command word and everything after it; an empty line gives an
        // empty word and falls to the default.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                // MainScene has no "Nick" object, so Find gives null there and the caught
                // NullReferenceException prints the command list.
                case "nick": GameObject.Find("Nick").GetComponent<InputField>().text = rest; break;
                // Runs the button's listeners directly; "click Start", for example, calls the
                // MenuController.StartGame wired in BuildMenu.
                case "click": GameObject.Find(rest).GetComponent<Button>().onClick.Invoke(); break;
                case "drag": Drag(Numbers(rest)); break;
                case "release": Release(); break;
                case "axis":
                    float[] axes = Numbers(rest);
                    // Values are clamped, so "axis 3 -0.5" sets 1 and -0.5. They stay in force for
                    // later frames until the next axis command, because Frame clears only keys.
                    Engine.SetAxis("Horizontal", Math.Clamp(axes[0], -1f, 1f));
                    Engine.SetAxis("Vertical", Math.Clamp(axes[1], -1f, 1f));
                    break;
                // Case-insensitive, so "key m" gives KeyCode.M. The press is seen only during the
                // next frame, which clears it, so a wait must follow.
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(rest, true)); break;
                case "wait": Wait(Numbers(rest)[0]); break;
                case "show": Show(); break;
                default: Console.WriteLine(Commands); break;
            }
        }
        catch (Exception exception) when (exception is FormatException || exception is ArgumentException || exception is IndexOutOfRangeException || exception is NullReferenceException)
        {
            // Only these four exception types are caught; any other ends Main.
            Console.WriteLine(Commands);
        }
        return !Engine.HasQuit;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under every locale; a non-number throws
    /// FormatException, which Run catches.
    /// </summary>
    static float[] Numbers(string text) =>
        text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();

    // The first touch after a release is a pointer-down, as the event system sends it; then drags.
    static void Drag(float[] point)
    {
        GameObject joystick = GameObject.Find("Joystick");
        var pointer = new PointerEventData { position = new Vector2(point[0], point[1]) };
        // Positions are screen points. The joystick built in BuildMainScene covers (0, 0) to (200,
        // 200), so (100, 100) is the middle of its area. Fewer than two numbers throw
        // IndexOutOfRangeException, which Run catches.
        if (fingerDown) joystick.GetComponent<IDragHandler>().OnDrag(pointer);
        else joystick.GetComponent<IPointerDownHandler>().OnPointerDown(pointer);
        fingerDown = true;
    }

    static void Release()
    {
        if (fingerDown) GameObject.Find("Joystick").GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
        fingerDown = false;
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.Scene);
        // The menu holds only the nick; every lookup below needs objects that MainScene builds.
        if (Engine.Scene == "Menu")
        {
            Console.WriteLine("nick: " + GameObject.Find("Nick").GetComponent<InputField>().text);
            return;
        }
        foreach (GameObject blob in GameObject.FindGameObjectsWithTag("Player"))
        {
            var player = blob.GetComponent<PlayerControll>();
            Console.WriteLine($"blob {blob.name} Size {player.Size:0.00} at {(Vector2)blob.transform.position}, ready to merge: {(player.rdytostuck ? "yes" : "no")}");
        }
        GameObject camera = GameObject.Find("Main Camera");
        Console.WriteLine($"target at {(Vector2)GameObject.Find("target").transform.position}, camera size {camera.GetComponent<Camera>().orthographicSize:0.00}");
        // Takes the first live Player-tagged object; when none is left, the trail line is skipped.
        GameObject hero = GameObject.FindGameObjectWithTag("Player");
        if (hero != null) Console.WriteLine($"trail time {hero.transform.Find("TM").GetComponent<TrailRenderer>().time:0.00}");
        for (int place = 1; place <= 5; place++) Console.WriteLine($"Number{place}: " + GameObject.Find("Number" + place).GetComponent<Text>().text);
        Console.WriteLine($"food {Count("Food")}, shots {Count("FoodShoot")}, bots {Count("Enemy")}, dead planets {Count("DeadPlanet")}");
        foreach (GameObject bot in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            // This child path matches the one RegisterAssets gives the Bot prefab, and clones copy
            // it.
            string nick = bot.transform.Find("BotNickName/NickString").GetComponent<Text>().text;
            Console.WriteLine($"bot {nick} Size {bot.GetComponent<AIController>().Size:0.00} at {(Vector2)bot.transform.position}");
        }
        foreach (GameObject planet in GameObject.FindGameObjectsWithTag("DeadPlanet")) Console.WriteLine($"dead planet at {(Vector2)planet.transform.position}");
        // Starts as "SoundOn", the atlas entry at index 23 that BuildMainScene sets.
        Console.WriteLine("Sound icon " + GameObject.Find("Sound").GetComponent<Image>().sprite.name);
        // MainSource is made in the menu scene, so it is found here only if it was kept through
        // the scene load. If not, Find gives null and Run prints the command list after the lines
        // already written.
        foreach (string source in new[] { "MainSource", "EatSource", "NonoSource", "FuckSource" })
        {
            Console.WriteLine(source + (GameObject.Find(source).GetComponent<AudioSource>().mute ? " muted" : " not muted"));
        }
    }

    /// <summary>
    /// Counts only live, active objects. One destroyed this frame still counts until the frame
    /// ends, and an inactive one never counts.
    /// </summary>
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var made = new GameObject(name, components);
        made.transform.SetParent(parent, false);
        return made;
    }

    static GameObject Prefab(string name, string tag, float scale, bool isTrigger, params Type[] components)
    {
        GameObject prefab = Make(name, null, components);
        prefab.tag = tag;
        prefab.transform.localScale = new Vector3(scale, scale, scale);
        // The collider's radius is 0.5, so its contact reach is 0.5 times scale: 0.15 for food, 2
        // for a planet.
        prefab.AddComponent<CircleCollider2D>().isTrigger = isTrigger;
        return prefab;
    }

    // Missing art and sound are blank placeholders: assets with only a name.
    static void RegisterAssets()
    {
        // AddAsset takes each prefab tree out of the live list, so the prefab serves only as a
        // template for Instantiate.
        Engine.AddAsset("Food/Food", Prefab("Food", "Food", 0.3f, true));
        GameObject shot = Prefab("FoodShoot", "Untagged", 0.4f, true, typeof(FoodShootController), typeof(Rigidbody2D));
        // With drag 3, a shot keeps 1 / (1 + 3 × 0.02), about 94%, of its speed each frame.
        shot.GetComponent<Rigidbody2D>().drag = 3f;
        Engine.AddAsset("Food/FoodShoot", shot);
        GameObject bot = Prefab("Bot", "Enemy", 1f, false, typeof(AIController));
        Make("NickString", Make("BotNickName", bot.transform).transform, typeof(Text));
        Make("Light", bot.transform);
        Engine.AddAsset("Enemy/Bot", bot);
        Engine.AddAsset("DeadPlanet/Planet", Prefab("Planet", "DeadPlanet", 4f, true));
        for (int index = 0; index < 24; index++)
        {
            // LoadAll returns these in registration order, so indexes 22 and 23 are "SoundOff" and
            // "SoundOn", and the rest run from "Cosmos0" to "Cosmos21".
            string name = index == 22 ? "SoundOff" : index == 23 ? "SoundOn" : "Cosmos" + index;
            Engine.AddAsset("Cosmos/AgarCosmoNewAtlas", new Sprite { name = name });
        }
        foreach (string clip in new[] { "Eating", "nono", "Fuck", "Music" }) Engine.AddAsset("Sound/" + clip, new AudioClip { name = clip });
    }

    static Button MakeButton(string name) => Make(name, null, typeof(Image), typeof(Button)).GetComponent<Button>();

    static void BuildMenu()
    {
        Make("Main Camera", null, typeof(Camera));
        var music = Make("MainSource", null, typeof(AudioSource), typeof(DDMusic)).GetComponent<AudioSource>();
        music.clip = Resources.Load<AudioClip>("Sound/Music");
        music.Play();
        Make("Nick", null, typeof(InputField));
        var menu = Make("Menu", null, typeof(MenuController), typeof(GASendHit)).GetComponent<MenuController>();
        MakeButton("Start").onClick.AddListener(menu.StartGame);
        MakeButton("Exit").onClick.AddListener(menu.Exit);
    }

    static void BuildMainScene()
    {
        GameObject player = Make("Player", null, typeof(PlayerControll), typeof(Rigidbody2D), typeof(CircleCollider2D));
        player.tag = "Player";
        player.GetComponent<Rigidbody2D>().drag = 3f;
        Make("Light", player.transform);
        Make("TM", player.transform, typeof(TrailRenderer));
        Make("NickString", Make("NickName", player.transform).transform, typeof(Text));

        GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(FollowCamera));
        camera.GetComponent<FollowCamera>().target = player;
        Make("target", camera.transform, typeof(Target)).tag = "target";

        GameObject board = Make("LeaderBoard", null, typeof(ScoreManager));
        for (int place = 1; place <= 5; place++) Make("Number" + place, board.transform, typeof(Text));

        // Joystick: at screen point (0, 0), 200 x 200, pivot (0, 0); child 0 is the knob.
        GameObject joystick = Make("Joystick", null, typeof(RectTransform), typeof(Image), typeof(Joystick));
        // The cast holds because the GameObject constructor makes the listed RectTransform the
        // object's transform.
        var area = (RectTransform)joystick.transform;
        area.sizeDelta = new Vector2(200f, 200f);
        area.pivot = Vector2.zero;
        Make("Knob", joystick.transform, typeof(RectTransform), typeof(Image));

        MakeButton("ButtonShoot");
        MakeButton("ButtonDouble");
        Button sound = MakeButton("Sound");
        sound.image.sprite = Resources.LoadAll<Sprite>("Cosmos/AgarCosmoNewAtlas")[23];
        sound.onClick.AddListener(sound.gameObject.AddComponent<MuteControll>().InputMute);
        foreach (string source in new[] { "EatSource", "NonoSource", "FuckSource" }) Make(source, null, typeof(AudioSource));

        // The whole scene is built at the end of a frame, so these scripts awake and start on the
        // next frame, after every scene object exists.
        Make("Pools", null, typeof(PoolingEat), typeof(EnemyPool), typeof(DeadPlanetPool), typeof(HeroManager));
    }
}
