// The start: it plays the host's part. It builds the two scenes that Unity's scene files would
// hold, runs the frames, and takes a player's clicks and steering as typed commands.
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Shows the menu scene first, then runs each line read from standard input as one command
    /// until input ends and ReadLine gives null.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// The builders go into the scene table by name before LoadLevel looks them up there. The
    /// indexer overwrites an existing entry, so calling Start again, as each test does, does not
    /// throw. LoadLevel destroys every object, so the menu is built from nothing. The frame then
    /// runs the menu scripts' Awake and Start.
    /// </summary>
    public static void Start()
    {
        EngineLoop.scenes["Menu"] = BuildMenu;
        EngineLoop.scenes["Game"] = BuildGame;
        Application.LoadLevel("Menu");
        EngineLoop.Frame();
    }

    // One command, then one frame, then what is on screen.
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        // Only a command of exactly two words can carry a number. It is parsed with a point as the
        // decimal sign whatever the machine's culture, so "wait 1.5" and "steer -3" work while
        // "wait 1 2" falls to the help text.
        bool numbered = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        if (words.Length > 1 && words[0] == "click")
        {
            for (int i = 1; i < words.Length; i++)
            {
                Click(words[i]);
            }
        }
        else if (numbered && words[0] == "wait")
        {
            Wait(number);
        }
        else if (numbered && words[0] == "steer")
        {
            Steer(number);
        }
        else
        {
            Console.WriteLine("commands: click NAME..., wait SECONDS, steer X");
            return;
        }
        // Every accepted command is followed by one frame, so "wait 0" still moves the game on by
        // exactly one frame and "wait 3" by 181.
        EngineLoop.Frame();
        Show();
    }

    public static void Click(string name)
    {
        GameObject button = GameObject.Find(name);
        UIEventListener listener = button == null ? null : button.GetComponent<UIEventListener>();
        if (listener == null)
        {
            Console.WriteLine("no button " + name + " on screen");
            return;
        }
        listener.onClick(button);
    }

    public static void Wait(float seconds)
    {
        // Seconds become frames at 60 a second, with a part frame counting as a whole one: 1.5
        // gives 90 frames, 0.01 gives one (0.6), and 0 or less gives none. The loop stops at once
        // when the game is over.
        for (int frame = 0; frame < seconds * EngineLoop.framesPerSecond && !GameController.isGameOver; frame++)
        {
            EngineLoop.Frame();
        }
    }

    public static void Steer(float x)
    {
        // Find gives null while the controllers object or a parent is inactive, so steering is
        // refused then. Otherwise only the car's x is set, with y and z kept, so it jumps sideways
        // at once rather than over frames.
        if (GameObject.Find("controllers") == null)
        {
            Console.WriteLine("the controls are hidden");
            return;
        }
        Transform car = GameObject.Find("Reventon").transform;
        car.position = new Vector3(x, car.position.y, car.position.z);
    }

    /// <summary>
    /// FindObjectsOfType keeps only objects whose whole parent chain is active, so the labels and
    /// sprites of a hidden screen drop out of what is printed.
    /// </summary>
    static void Show()
    {
        foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
        {
            Console.WriteLine(label.gameObject.name + ": " + label.text);
        }
        foreach (UISprite sprite in Object.FindObjectsOfType<UISprite>())
        {
            Console.WriteLine(sprite.gameObject.name + ": " + sprite.spriteName);
        }
        GameObject player = GameObject.Find("Reventon");
        foreach (TrafficCar car in Object.FindObjectsOfType<TrafficCar>())
        {
            // Traffic is listed only from the player's z up to 150 ahead, rounded to whole units:
            // a car at z 412.4 with the player at 300 prints "112 ahead".
            float ahead = car.transform.position.z - player.transform.position.z;
            if (ahead >= 0 && ahead <= 150)
            {
                Console.WriteLine("car: x " + car.transform.position.x.ToString(CultureInfo.InvariantCulture) + ", " + Math.Round(ahead) + " ahead");
            }
        }
    }

    static void BuildMenu()
    {
        StartMEnu menu = new GameObject("menu").AddComponent<StartMEnu>();
        menu.btnPlay = new GameObject("btnPlay");
        menu.btnRate = new GameObject("btnRate");
        menu.btnMore = new GameObject("btnMore");
        menu.btnObdato = new GameObject("btnObdato");
        menu.loading = new GameObject("loading");
    }

    static void BuildGame()
    {
        // The player car starts at x 3 with a box 4 long. Its scripts all sit on this one object,
        // so each collision of that box is offered to every one of them, the hit detector
        // included.
        GameObject car = Box("Reventon", 3, 4);
        car.tag = "car";
        CarHitDetector detector = car.AddComponent<CarHitDetector>();
        detector.crashSource = car.AddComponent<AudioSource>();
        detector.highCrashClip = new AudioClip { name = "highCrash" };
        detector.lowCrashClip = new AudioClip { name = "lowCrash" };
        WheelTurning wheels = car.AddComponent<WheelTurning>();
        for (int i = 0; i < 4; i++)
        {
            wheels.wheels.Add(Child("wheel" + i, car));
        }

        GameController game = new GameObject("gameController").AddComponent<GameController>();
        game.playerCar = car;
        game.controllers = new GameObject("controllers");
        // The driver holds the same controllers object as the game controller, so the car moves
        // forward only while that object is itself active.
        car.AddComponent<CarDrive>().controllers = game.controllers;
        game.gameOverScreen = new GameObject("gameOverScreen");
        game.btnRestart = Child("btnRestart", game.gameOverScreen);
        game.txtGoScore = Child("txtGoScore", game.gameOverScreen).AddComponent<UILabel>();
        game.txtHighscore = Child("txtHighscore", game.gameOverScreen).AddComponent<UILabel>();
        game.txtGoText = Child("txtGoText", game.gameOverScreen).AddComponent<UILabel>();
        game.distanceBG = new GameObject("distanceBG");
        game.txtScore = Child("txtScore", game.distanceBG).AddComponent<UILabel>();

        MobilePhone phone = new GameObject("mobilePhone").AddComponent<MobilePhone>();
        phone.phoneScreen = new GameObject("phoneScreen");
        foreach (char letter in "qwertyuiopasdfghjklzxcvbnm")
        {
            // Reflection fills the phone's public field named for each of the 26 letters with a
            // child of phoneScreen of that name, so "click q" presses the q key.
            typeof(MobilePhone).GetField(letter.ToString()).SetValue(phone, Child(letter.ToString(), phone.phoneScreen));
        }
        phone.btnBackspace = Child("btnBackspace", phone.phoneScreen);
        phone.btnSend = Child("btnSend", phone.phoneScreen);
        phone.txtChatText = Child("txtChatText", phone.phoneScreen).AddComponent<UILabel>();
        phone.txtReploy = Child("txtReploy", phone.phoneScreen).AddComponent<UILabel>();
        phone.imgMessage = Child("imgMessage", phone.phoneScreen).AddComponent<UISprite>();
        phone.imgMessage.spriteName = "transparent";
        phone.btnPhone = new GameObject("btnPhone");
        phone.btnPhone.SetActive(false);
        phone.txtAnswerTime = new GameObject("txtAnswerTime").AddComponent<UILabel>();
        phone.smsSource = phone.gameObject.AddComponent<AudioSource>();
        phone.sendSource = phone.gameObject.AddComponent<AudioSource>();
        phone.keyboardSource = phone.gameObject.AddComponent<AudioSource>();
        phone.smsClip = new AudioClip { name = "sms" };
        phone.sendClip = new AudioClip { name = "send" };
        phone.keyboardClip = new AudioClip { name = "keyboard" };

        SpawnCars traffic = new GameObject("carSpawner").AddComponent<SpawnCars>();
        traffic.transform.position = new Vector3(0, 0, 300);
        for (int i = 0; i < 7; i++)
        {
            traffic.cars.Add(Prefab(Box("trafficCar" + i, 0, 4)));
        }
        SpawnGround road = new GameObject("roadSpawner").AddComponent<SpawnGround>();
        road.grounds.Add(Prefab(new GameObject("road0")));
        road.grounds.Add(Prefab(new GameObject("road1")));
        new GameObject("ground0");
        new GameObject("skyDome").AddComponent<SkyDomeFollow>();
        // The barriers stand at x -13 and 13 and are a billion units long, centred at z 0. They
        // overlap a 2-wide car box at any z it reaches once the x values differ by less than 2, so
        // the player car touches the right barrier when its x is above 11.
        Box("barrierLeft", -13, 1e9f).tag = "barrier";
        Box("barrierRight", 13, 1e9f).tag = "barrier";
    }

    // An object at x on the road with a box collider 2 wide and the given length.
    static GameObject Box(string name, float x, float length)
    {
        GameObject box = new GameObject(name);
        box.transform.position = new Vector3(x, 0, 0);
        // Every box is 2 wide and 1 high at y 0, so two boxes always overlap in y. They touch when
        // their x differ by less than 2 and their z by less than half their summed lengths.
        box.AddComponent<BoxCollider>().size = new Vector3(2, 1, length);
        return box;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // A prefab is an asset, not part of the running scene.
    static GameObject Prefab(GameObject asset)
    {
        // Taken out of the engine's object list, the prefab is never found, updated, collided with
        // or destroyed by a scene change. The spawner's list still holds it for Instantiate to
        // copy.
        EngineLoop.objects.Remove(asset);
        return asset;
    }
}

/// <summary>
/// Stands in for the car asset: drives the car forward at 80 units a second, the spawner's speed,
/// while the controls are shown.
/// </summary>
public class CarDrive : MonoBehaviour
{
    public GameObject controllers;

    /// <summary>
    /// At 60 frames a second, each frame moves the car about 1.33 units (80/60) along its own
    /// forward. Only the controllers object's own active flag is checked, not its parents'.
    /// </summary>
    void Update()
    {
        if (controllers.activeSelf)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 80);
        }
    }
}
