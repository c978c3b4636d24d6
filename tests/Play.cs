using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a new run of the game would start: the game's statics as they load, no
/// stored high score, and the start menu; what the player would see goes to screen.
/// </summary>
public abstract class Play
{
    protected StringWriter screen = new StringWriter();

    protected Play()
    {
        GameController.isGameOver = false;
        MobilePhone.answerTime = 10;
        EncryptedPlayerPrefs.DeleteAll();
        Console.SetOut(screen);
        Host.Start();
    }

    protected static Transform Car
    {
        get { return GameObject.Find("Reventon").transform; }
    }

    protected static MobilePhone Phone
    {
        get { return UnityEngine.Object.FindObjectsOfType<MobilePhone>()[0]; }
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    // The label's text while it is on screen, else null.
    protected static string Label(string name)
    {
        GameObject label = GameObject.Find(name);
        return label == null ? null : label.GetComponent<UILabel>().text;
    }

    // Puts the car further along, as the car asset would have driven it.
    protected static void Place(float z)
    {
        Car.position = new Vector3(Car.position.x, Car.position.y, z);
    }

    protected int Count(string line)
    {
        return screen.ToString().Split(Environment.NewLine).Count(shown => shown == line);
    }

    // Runs a frame at a time until the phone button shows a message; returns the frames it took.
    protected static int WaitForMessage()
    {
        int frames = 0;
        while (GameObject.Find("btnPhone") == null && frames < 20 * EngineLoop.framesPerSecond)
        {
            Run("wait 0");
            frames++;
        }
        return frames;
    }
}
