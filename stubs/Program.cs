// Stand-in for the Unity player and the game's two scenes (the .unity files and the art are not in this repository):
// it builds each scene's objects in code, loads level 0 and runs the frame loop on commands typed one a line.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the game from the console, in place of the Unity player. Start registers a builder for each
/// of the two scenes by name, resets the quit flag, clock, time scale and touches, and loads level
/// 0. Main then hands each input line to Command until input ends or the game quits. Command reads
/// every word after the first as a number and picks an action by the first word and the word count,
/// printing unknown command otherwise. Unlike the Unity player, which runs frames in real time, a
/// wait runs seconds divided by Time.fixedDeltaTime frames, rounded, so a key given no seconds
/// still gets its press frame and its release frame.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
            Command(line);
    }

    public static void Start()
    {
        Application.scenes["Intro"] = IntroScene;
        Application.scenes["Maduro Vs Uribe"] = FightScene;
        Application.quit = false;
        Time.time = 0;
        Time.timeScale = 1;
        Input.touches = new Touch[0];
        Application.LoadLevel(0);
    }

    // KEY [S], wait S, touch X Y [S], cancel X Y [S], drag X1 Y1 X2 Y2, send OBJECT METHOD.
    public static void Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n = new float[w.Length];
        bool numbers = w.Length > 0;
        for (int i = 1; i < w.Length; i++)
            numbers &= float.TryParse(w[i], out n[i]);
        if (numbers && w[0] == "wait" && w.Length == 2)
            Frames(n[1]);
        else if (numbers && (w[0] == "touch" || w[0] == "cancel") && (w.Length == 3 || w.Length == 4))
            Touch(n[1], n[2], n[1], n[2], TouchPhase.Stationary, w.Length == 4 ? n[3] : 0, w[0] == "cancel" ? TouchPhase.Canceled : TouchPhase.Ended);
        else if (numbers && w[0] == "drag" && w.Length == 5)
            Touch(n[1], n[2], n[3], n[4], TouchPhase.Moved, Time.fixedDeltaTime);
        else if (w.Length == 3 && w[0] == "send" && GameObject.Find(w[1]) != null)
            GameObject.Find(w[1]).SendMessage(w[2]);
        else if (numbers && w.Length <= 2 && Enum.GetNames<KeyCode>().Contains(w[0]))
            Key(Enum.Parse<KeyCode>(w[0]), w.Length == 2 ? n[1] : 0);
        else
            Console.WriteLine("unknown command: " + line);
    }

    static void Frames(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0 && !Application.quit; i--)
            Application.Frame();
    }

    // Pressed for one frame, held the seconds given, released for one frame.
    static void Key(KeyCode key, float seconds)
    {
        Input.held.Add(key);
        Input.down.Add(key);
        Frames(Time.fixedDeltaTime);
        Input.down.Clear();
        Frames(seconds);
        Input.held.Remove(key);
        Input.up.Add(key);
        Frames(Time.fixedDeltaTime);
        Input.up.Clear();
    }

    // One finger: put down (a mouse click too, as Unity's touch-as-mouse), then the middle phase, then lifted or cancelled.
    static void Touch(float x1, float y1, float x2, float y2, TouchPhase middle, float seconds, TouchPhase end = TouchPhase.Ended)
    {
        Input.down.Add(KeyCode.Mouse0);
        Finger(TouchPhase.Began, x1, y1, Time.fixedDeltaTime);
        Input.down.Clear();
        Finger(middle, x2, y2, seconds);
        Finger(end, x2, y2, Time.fixedDeltaTime);
        Input.touches = new Touch[0];
    }

    static void Finger(TouchPhase phase, float x, float y, float seconds)
    {
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
        Frames(seconds);
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        return o;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static AudioClip[] Clips(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => Clip(name + i)).ToArray();
    }

    // What both scenes have: the music and sounds, and the fade from black.
    static void Common()
    {
        GameObject audio = Make("Audio Source");
        audio.AddComponent<AudioSource>();
        AudioList list = audio.AddComponent<AudioList>();
        list.fightingClip = Clip("fighting");
        list.selectClip = Clip("select");
        list.curtainClip = Clip("curtain");
        list.audioClips = new[] { Clip("hit"), Clip("curtain close"), Clip("win"), Clip("lose") };
        list.maduroClips = Clips("maduro", 5);
        list.uribeClips = Clips("uribe", 3);
        GameObject fade = Make("Fade");
        fade.AddComponent<GUITexture>().color = Color.black;
        fade.AddComponent<SceneFade>();
    }

    static void IntroScene()
    {
        Make("GamePlay Intro").AddComponent<Intro>();
        Make("Get User Input").AddComponent<GetUserInputIntro>();
        Make("Telones").AddComponent<Animator>();
        GameObject intro = Make("Intro");
        intro.AddComponent<Animation>();
        Make("Maduro", intro);
        Make("Uribe", intro);
        Make("Play Game", Make("Texto")).AddComponent<GUIText>();
        Common();
    }

    static void FightScene()
    {
        GamePlay gamePlay = Make("GamePlay").AddComponent<GamePlay>();
        gamePlay.mMaduro = new Material { name = "Maduro" };
        gamePlay.mUribe = new Material { name = "Uribe" };
        Make("Get User Input").AddComponent<GetUserInput>();
        GameObject playerEnemy = Make("PlayerEnemy");
        playerEnemy.AddComponent<BrutalidadArtificial>();
        foreach (string fighter in new[] { "Player", "Enemy" })
        {
            GameObject o = Make(fighter, playerEnemy);
            o.tag = fighter;
            o.AddComponent<Animation>();
            o.AddComponent<Punch>();
            GameObject quads = Make("Quads", o);
            GameObject body = Make("quadBody", quads);
            body.AddComponent<Renderer>();
            GameObject head = Make("quadHead", quads);
            head.AddComponent<Renderer>();
            head.AddComponent<DontRotate>().target = body.transform;
        }
        Make("UribebarraDeVida");
        Make("MadurobarraDeVida");
        GameObject winOrLose = Make("WinOrLose", Make("Menu Again"));
        winOrLose.transform.parent.gameObject.AddComponent<Animation>();
        Make("Win", winOrLose).AddComponent<Renderer>();
        Make("Lose", winOrLose).AddComponent<Renderer>();
        Make("Menu Pausa").AddComponent<Animation>();
        Make("Telones").AddComponent<Animator>();
        Make("Battle Camp").AddComponent<Animator>();
        GameObject random = Make("RandomAudio");
        random.AddComponent<AudioSource>();
        random.AddComponent<RandomAudioPlayer>().clips = Clips("random", 10);
        Make("ScreenCamera").AddComponent<AudioListener>();
        Common();
    }
}
