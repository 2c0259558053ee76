// A console player that does the engine's part. It builds the objects the scripts look
// up, runs the frame loop at 60 frames a second of game time, and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Commands are handled through Run, which captures console output. Game time moves only through
/// EngineLoop.Step calls made in whole FrameTime steps, so every wait or tap covers a multiple of
/// 1/60 s of game time.
/// </summary>
public sealed class Player
{
    /// <summary>
    /// One frame of game time, about 0.0167 s. For example, "wait 1" runs Math.Round(1 / FrameTime)
    /// = 60 frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// Cache for Blank, keyed by sprite name. Every object that asks for the same name shares one
    /// Sprite instance.
    /// </summary>
    readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    /// <summary>
    /// The scene object that Build returns. Find paths and a bare "look" both start here.
    /// </summary>
    readonly GameObject root;

    /// <summary>
    /// EngineLoop.Reset runs first, before seeding and building. When a seed is given, it is set
    /// before Build and the first step, so random numbers drawn from then on repeat for that seed.
    /// </summary>
    public Player(int? seed = null)
    {
        EngineLoop.Reset();
        if (seed.HasValue)
            UnityEngine.Random.InitState(seed.Value);
        root = Build();
        // One frame runs right after building, so the scene has had a frame before the first
        // command arrives.
        EngineLoop.Step(FrameTime);
    }

    public static void Main(string[] args)
    {
        // Only the exact form "--seed N" is read. Any other arguments start an unseeded game, and
        // a non-integer N makes int.Parse throw.
        int? seed = args.Length == 2 && args[0] == "--seed" ? int.Parse(args[1]) : (int?)null;
        var player = new Player(seed);
        string line;
        // Reads until end of input. Each reply is written and flushed at once, so a program piping
        // commands in sees it before sending the next command.
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(player.Run(line));
            Console.Out.Flush();
        }
    }

    /// <summary>Runs one command and returns all it printed.</summary>
    public string Run(string command)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Console.Out is swapped for a StringWriter so that everything Execute and the scripts
        // print during the command is returned. The finally block puts the real writer back even
        // when a command throws, and the exception still reaches the caller.
        Console.SetOut(output);
        try
        {
            // Extra spaces between words are dropped, and a blank line gives no words, so it
            // prints nothing.
            Execute(command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    void Execute(string[] words)
    {
        if (words.Length == 0)
            return;
        // Everything after the command word, rejoined with single spaces, so a path through names
        // containing spaces, such as "Main Camera", still works. For "tap MainMenu/Play", arg is
        // "MainMenu/Play". It is null when only the command word was given.
        string arg = words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : null;
        switch (words[0])
        {
            case "tap":
                // Find returns null for a bad path, and ?. turns that into a null button. A bare
                // "tap" looks at the root, which has no Button, so it also reports "no button at".
                Button button = Find(arg)?.GetComponent<Button>();
                if (button == null)
                    Console.WriteLine("no button at " + arg);
                else if (!button.gameObject.activeInHierarchy)
                    Console.WriteLine(arg + " is hidden");
                else
                {
                    // The click handlers run first, then one frame passes so their effects are in
                    // place before the reply.
                    button.onClick.Invoke();
                    Frames(1);
                    Console.WriteLine("tapped " + arg);
                }
                break;
            case "press":
            case "move":
                // press and move behave the same: both set the pointer and hold button 0 down for
                // one frame, and only the echoed word differs. Coordinates are parsed with the
                // invariant culture, so "1.5" reads the same on any system locale.
                if (words.Length != 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                    || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                {
                    Console.WriteLine("usage: " + words[0] + " X Y");
                    break;
                }
                Input.mousePosition = new Vector3(x, y, 0);
                Input.SetMouseButton(0, true);
                Frames(1);
                Console.WriteLine(words[0] + " at " + x + " " + y);
                break;
            case "release":
                // The mouse position is left where the last press or move put it.
                Input.SetMouseButton(0, false);
                Frames(1);
                Console.WriteLine("released");
                break;
            case "wait":
                if (arg == null || !float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    Console.WriteLine("usage: wait S");
                    break;
                }
                // Seconds become whole frames by rounding. "wait 0.5" gives 0.5 / (1/60) = 30
                // frames. "wait 0.01" gives 0.6, which rounds to 1 frame. "wait 0" or a negative
                // value runs no frames.
                Frames((int)Math.Round(seconds / FrameTime));
                Console.WriteLine("waited " + arg + " s");
                break;
            case "look":
                // A bare "look" lists the whole scene, with paths relative to the root. With a
                // path, every line starts with that path exactly as typed.
                GameObject at = arg == null ? root : Find(arg);
                // A missing or inactive object, or one that yields no lines, ends in the "nothing
                // is shown" message. For a bare look, that message ends with an empty path.
                string screen = at == null || !at.activeInHierarchy ? string.Empty : Look(at.transform, arg ?? string.Empty);
                Console.Write(screen.Length > 0 ? screen : "nothing is shown at " + arg + "\n");
                break;
            default:
                Console.WriteLine("commands: tap PATH, press X Y, move X Y, release, wait S, look [PATH]");
                break;
        }
    }

    /// <summary>
    /// A count of zero or less steps nothing.
    /// </summary>
    void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Step(FrameTime);
    }

    /// <summary>Names from the scene root joined by '/'; a number picks a child by index.</summary>
    public GameObject Find(string path)
    {
        // Each part is read as a child index when it parses as an integer, and otherwise as a name
        // passed to Transform.Find. "Canvas/PlayHud/Score" walks three names, while "Canvas/0"
        // takes the first child of Canvas. An unknown name or an out-of-range index gives null,
        // and a null or empty path gives the root.
        Transform t = root.transform;
        // Empty parts are dropped, so leading, trailing or doubled slashes are ignored.
        foreach (string part in (path ?? string.Empty).Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            t = int.TryParse(part, out int index) ? (index >= 0 && index < t.childCount ? t.GetChild(index) : null) : t.Find(part);
            if (t == null)
                return null;
        }
        return t.gameObject;
    }

    /// <summary>
    /// Lists the tree depth first. For t it writes one line each for a Text, Image, SpriteRenderer
    /// and AudioSource, in that order, then does the same for each active child. Newlines in text
    /// are escaped so each entry stays on one line.
    /// </summary>
    string Look(Transform t, string path)
    {
        var screen = new StringBuilder();
        var text = t.GetComponent<Text>();
        if (text != null)
            screen.Append(path + ": \"" + text.text.Replace("\n", "\\n") + "\"\n");
        var image = t.GetComponent<Image>();
        if (image != null)
            screen.Append(path + ": image " + image.sprite?.name + "\n");
        var sprite = t.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            // The sprite's world position is turned into screen coordinates by the main camera and
            // rounded to whole pixels.
            Vector3 p = Camera.main.WorldToScreenPoint(t.position);
            screen.Append(path + ": sprite " + sprite.sprite?.name + " at " + Math.Round(p.x) + " " + Math.Round(p.y) + "\n");
        }
        var audio = t.GetComponent<AudioSource>();
        // A source is listed only once it has played something, and then by the clip it played
        // last.
        if (audio != null && audio.lastPlayed != null)
            screen.Append(path + ": plays " + audio.lastPlayed.name + "\n");
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            // Only activeSelf needs checking here, because t itself is already active. An inactive
            // child is skipped together with its whole subtree.
            if (!child.gameObject.activeSelf)
                continue;
            string name = child.gameObject.name;
            // A name shared with any sibling is replaced by the child's index, the form Find
            // reads, so each listed path leads back to its object. The nine children named circle
            // under CompleteCircles come out as .../CompleteCircles/0 to .../CompleteCircles/8.
            for (int j = 0; j < t.childCount; j++)
                if (j != i && t.GetChild(j).gameObject.name == name)
                    name = i.ToString();
            // At the top level the root's own name is left out, so paths begin at its children, as
            // Find expects.
            screen.Append(Look(child, path.Length == 0 ? name : path + "/" + name));
        }
        return screen.ToString();
    }

    // ---- the scene ----

    GameObject Build()
    {
        var scene = new GameObject("Scene");
        // The scene stays inactive while components are added and fields are wired. It is
        // activated only at the end, once every reference below has been set.
        scene.SetActive(false);

        Node("Main Camera", scene, 0, 0, -10).AddComponent<Camera>().orthographicSize = 5;
        GameObject background = Node("Background", scene);
        // The background sprite's bounds are 10 by 20 units; every other blank sprite gets the
        // default 1 by 1.
        background.AddComponent<SpriteRenderer>().sprite = Blank("background", 10, 20);
        background.AddComponent<FullScreenSprite>();

        GameObject prefabs = Node("Prefabs", scene);
        // Prefabs stays inactive. Its children serve only as templates handed to the view, the
        // levels HUD and the hints manager, and Look never lists them.
        prefabs.SetActive(false);
        GameObject letterCube = Node("LetterCube", prefabs);
        letterCube.AddComponent<LetterView>();
        Node("Sprite", letterCube).AddComponent<SpriteRenderer>();
        GameObject levelPrefab = LevelPrefab(prefabs);
        GameObject hint = Node("Hint", prefabs);
        hint.AddComponent<Text>();
        HintView hintView = hint.AddComponent<HintView>();

        GameObject viewObject = Node("GameView", scene);
        GameView view = viewObject.AddComponent<GameView>();
        GameObject gameLogic = Node("GameLogic", scene);
        gameLogic.AddComponent<GameLogic>();
        gameLogic.AddComponent<LettersManager>();
        gameLogic.AddComponent<LevelsLogic>();
        Node("TutorialLogic", scene).AddComponent<TutorialLogic>();
        Node("WordsLib", scene).AddComponent<WordsLib>();
        LettersLib letters = Node("LettersLib", scene).AddComponent<LettersLib>();
        letters.images = new Sprite[26];
        // images[i] is the blank sprite named by the letter 'A' + i. For example, images[2] is
        // named C.
        for (int i = 0; i < 26; i++)
            letters.images[i] = Blank(((char)('A' + i)).ToString());
        Node("Adverticement", scene).AddComponent<Adverticement>();
        GameObject music = Node("Music", scene);
        music.AddComponent<AudioSource>();
        music.AddComponent<GameMusic>().clips = Clips("Menu", "Game");
        GameObject sound = Node("Sound", scene);
        sound.AddComponent<AudioSource>();
        GameSound gameSound = sound.AddComponent<GameSound>();
        gameSound.clips = Clips("Button", "Opening", "Swipe", "Add");

        view.letterCubePrefab = letterCube;
        view.lettersPlace = Node("LettersPlace", viewObject);
        GameObject circles = Node("CompleteCircles", view.lettersPlace);
        // Nine circle sprites, all at y -4.5. Because they share one name, Look lists them by
        // index.
        for (int i = 0; i < 9; i++)
            Node("circle", circles, 0, -4.5f).AddComponent<SpriteRenderer>().sprite = Blank("circle");
        Node("complBg", view.lettersPlace, 0, -4.5f).AddComponent<SpriteRenderer>().sprite = Blank("complBg");
        view.floor = Node("Floor", viewObject, 0, -3.5f);
        view.particles = Node("Particles", viewObject).AddComponent<ParticleSystem>();

        GameObject canvas = Node("Canvas", scene);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();

        GameObject menu = Node("MainMenu", canvas);
        view.mainMenuHud = menu;
        view.startHud = menu.AddComponent<StartHud>();
        view.startHud.highScore = Label("HighScore", menu, "", 360, 900);
        string title = "WORDS";
        view.startHud.menuLetters = new GameObject[title.Length];
        for (int i = 0; i < title.Length; i++)
            view.startHud.menuLetters[i] = Picture(title[i].ToString(), menu, 160 + 100 * i, 1100).gameObject;
        // Every button wired here plays the button sound first, then runs its game action, on each
        // click.
        Action<Button, Action> wire = (button, action) => button.onClick.AddListener(() => { gameSound.ButtonSound(); action(); });
        GameLogic logic = gameLogic.GetComponent<GameLogic>();
        wire(Press("Play", menu, "Play", 360, 700), logic.SelectStage);
        wire(Press("Tutorial", menu, "Tutorial", 360, 580), logic.StartTutorial);
        wire(Press("About", menu, "About", 360, 460), logic.ShowAbout);
        wire(Press("Reset", menu, "Reset", 200, 200), logic.ResetProfile);
        wire(Press("OpenAll", menu, "Open all", 520, 200), logic.OpenAll);

        GameObject playHud = Node("PlayHud", canvas);
        view.playHud = playHud;
        playHud.AddComponent<PlayHud>();
        // The word bar sits at the top edge, y = Screen.height, and spans the screen width. Its
        // label and pause button use y = -60 to sit 60 below that edge.
        view.sampleWordBg = Node("SampleWordBg", playHud, 0, Screen.height);
        ((RectTransform)view.sampleWordBg.transform).sizeDelta = new Vector2(Screen.width, 120);
        view.txtSampleWord = Label("Word", view.sampleWordBg, "", 360, -60);
        GameObject pause = Press("btnPause", view.sampleWordBg, "Pause", 660, -60).gameObject;
        GameObject score = Node("Score", playHud, 120, 1100);
        view.txtScore = Label("Value", score, "0", 0, 0);
        view.txtWords = Label("Words", score, "Words: 0", 0, -40);
        GameObject stars = Node("Stars", playHud, 560, 1100);
        view.goldenStars = Stars(stars, "star");

        // In each path list, a trailing '!' adds a Button, and shared prefixes reuse nodes. In the
        // WordWin list below, Word/word and Word/score both end up under one Word node.
        view.errorWin = Window<ErrorWin>(canvas, "ErrorWin", "darcPinkRing", "darcPinkRing/capt", "darcPinkRing/imgLetter", "redRing!");
        view.errorWin.goldenStars = Stars(Node("Stars", view.errorWin.gameObject, 360, 860), "star");
        view.resultWin = Window<ResultWin>(canvas, "ResultWin", "pinkRing", "pinkRing/score", "darcPinkRing", "redRing!", "shadow");
        view.wordWin = Window<WordWin>(canvas, "WordWin", "darcPinkRing", "darcPinkRing/Word/word", "darcPinkRing/Word/score", "redRing!", "Button!", "Slider/Text");
        // The Slider goes on the node that "Slider/Text" created only as a parent. That node has
        // no Image, because only the last part of a path gets a component.
        view.wordWin.transform.Find("Slider").gameObject.AddComponent<Slider>();
        view.levelWin = Window<LevelWin>(canvas, "LevelWin", "darcPinkRing", "darcPinkRing/Level/capt", "darcPinkRing/Level/score", "redRing!");
        view.completeWin = Window<CompleteWin>(canvas, "CompleteWin", "darcPinkRing", "darcPinkRing/caption", "darcPinkRing/score", "redRing!", "darcRed!",
                                               "darcPinkRing/Stars/sb_0/Image", "darcPinkRing/Stars/sb_1/Image", "darcPinkRing/Stars/sb_2/Image");
        view.pauseWin = Window<PauseWin>(canvas, "PauseWin", "pinkRing!", "darcPinkRing", "redRing");
        view.aboutWin = Window<AboutWin>(canvas, "AboutWin", "pinkRing", "darcPinkRing", "darcPinkRing2", "redRing");
        // This button is added after Window has centred the window's direct children, so it keeps
        // its own position (360, 200).
        wire(Press("close", view.aboutWin.gameObject, "Close", 360, 200), view.aboutWin.Hide);
        view.stageCompleteWin = Window<StageCompleteWin>(canvas, "StageCompleteWin", "darcPinkRing", "darcPinkRing/Text", "redRing!");

        GameObject stageHud = Node("StageHud", canvas);
        stageHud.SetActive(false);
        view.stageHud = stageHud.AddComponent<StageHud>();
        Button[] stageButtons = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            // Stage buttons get no caption, so Press adds no Text child. Instead each gets a lock
            // picture and a "STAGE n" Caption label, at y = 900, 650 and 400.
            stageButtons[i] = Press("Stage" + (i + 1), stageHud, null, 360, 900 - 250 * i);
            Picture("lock", stageButtons[i].gameObject, 0, 0);
            Label("Caption", stageButtons[i].gameObject, "STAGE " + (i + 1), 0, 0);
        }
        view.stageHud.btnStage1 = stageButtons[0];
        view.stageHud.btnStage2 = stageButtons[1];
        view.stageHud.btnStage3 = stageButtons[2];

        GameObject levelsHud = Node("LevelsHud", canvas);
        levelsHud.SetActive(false);
        view.levelsHud = levelsHud.AddComponent<LevelsHud>();
        view.levelsHud.levelPrefab = levelPrefab;
        GameObject scroll = Node("Scroll", levelsHud, 0, 640);
        view.levelsHud.scroll = scroll.AddComponent<ScrollRect>();
        view.levelsHud.content = (RectTransform)Node("Content", scroll).transform;
        view.levelsHud.content.sizeDelta = new Vector2(Screen.width, 360);

        Node("Hints", canvas).AddComponent<HintsManager>().hintPrefab = hintView;

        view.tutorialView = Tutorial(canvas, score, stars, pause);
        view.tutorialView.gameObject.SetActive(false);

        scene.SetActive(true);
        return scene;
    }

    /// <summary>
    /// Builds the tutorial overlay. It reuses the score, stars and pause objects built for the play
    /// HUD instead of making copies, and adds finger and arrow pictures, a RectFrame of nine
    /// pictures and one message per text.
    /// </summary>
    TutorialView Tutorial(GameObject canvas, GameObject score, GameObject stars, GameObject pause)
    {
        GameObject holder = Node("TutorialView", canvas);
        TutorialView tutorial = holder.AddComponent<TutorialView>();
        tutorial.finger = Picture("finger", holder, 0, 0);
        tutorial.arrow = Picture("arrow", holder, 0, 0);
        tutorial.scoreHolder = score;
        tutorial.starsHolder = stars;
        tutorial.pauseHolder = pause;
        GameObject frameObject = Node("RectFrame", holder);
        RectFrame frame = frameObject.AddComponent<RectFrame>();
        frame.cc = Picture("cc", frameObject, 0, 0);
        frame.lu = Picture("lu", frameObject, 0, 0);
        frame.cu = Picture("cu", frameObject, 0, 0);
        frame.ru = Picture("ru", frameObject, 0, 0);
        frame.lc = Picture("lc", frameObject, 0, 0);
        frame.rc = Picture("rc", frameObject, 0, 0);
        frame.ld = Picture("ld", frameObject, 0, 0);
        frame.cd = Picture("cd", frameObject, 0, 0);
        frame.rd = Picture("rd", frameObject, 0, 0);
        tutorial.rectFrame = frame;
        string[] texts =
        {
            "This is the word to build",
            "Drag the letter down into the word",
            "Fling a letter the word does not need off the side",
            "A mistake costs a star.\nLose all three and the game is over",
            "Now play!"
        };
        tutorial.messages = new TutorialMessage[texts.Length];
        for (int i = 0; i < texts.Length; i++)
        {
            // Message i is named after TutorStages value i, so the texts must stay in the enum's
            // order. An index with no enum value would be named by its number.
            GameObject m = Node(((TutorStages)i).ToString(), holder);
            TutorialMessage message = m.AddComponent<TutorialMessage>();
            message.message = Label("Text", m, texts[i], 360, 640);
            message.button = Press("Button", m, "OK", 360, 500);
            // The steps that end by an action have no button.
            message.button.gameObject.SetActive(i != (int)TutorStages.AddLetter && i != (int)TutorStages.RemoveLetter);
            tutorial.messages[i] = message;
        }
        return tutorial;
    }

    /// <summary>
    /// Template for one level entry: a bg button holding a num label, a lock picture and three star
    /// images under sb_0 to sb_2, at x = -20, 0 and 20.
    /// </summary>
    GameObject LevelPrefab(GameObject prefabs)
    {
        GameObject level = Node("Level", prefabs);
        level.AddComponent<LevelView>();
        GameObject bg = Press("bg", level, null, 0, 0).gameObject;
        Label("num", bg, "", 0, 0);
        Picture("lock", bg, 0, 0);
        GameObject stars = Node("Stars", bg, 0, -30);
        for (int i = 0; i < 3; i++)
            Picture("Image", Node("sb_" + i, stars, 20 * i - 20, 0), 0, 0);
        return level;
    }

    /// <summary>
    /// A hidden window. Each path ends in a Text when it names capt, score, word, caption or Text,
    /// in an Image otherwise (a plain object for shadow); a '!' adds a Button.
    /// </summary>
    T Window<T>(GameObject canvas, string name, params string[] paths) where T : MonoBehaviour, new()
    {
        GameObject window = Node(name, canvas);
        window.SetActive(false);
        foreach (string entry in paths)
        {
            string path = entry.TrimEnd('!');
            GameObject at = window;
            foreach (string part in path.Split('/'))
                at = at.transform.Find(part)?.gameObject ?? Node(part, at, 0, 0);
            string leaf = at.name;
            // The component is chosen from the last part's name alone. For example, "Slider/Text"
            // gets a Text, while "Button" gets an Image.
            if (leaf == "capt" || leaf == "score" || leaf == "word" || leaf == "caption" || leaf == "Text")
                at.AddComponent<Text>();
            else if (leaf != "shadow")
                at.AddComponent<Image>().sprite = Blank(leaf);
            if (entry.EndsWith("!"))
                at.AddComponent<Button>();
        }
        // Rings and panels sit at the screen centre; their parents hold them there.
        for (int i = 0; i < window.transform.childCount; i++)
            window.transform.GetChild(i).localPosition = new Vector3(360, 640, 0);
        // The window script is added last, once every part and position is in place. The window
        // itself stays inactive.
        return window.AddComponent<T>();
    }

    /// <summary>
    /// Three pictures named name_0 to name_2, at x = -50, 0 and 50 relative to the holder, returned
    /// in that order.
    /// </summary>
    GameObject[] Stars(GameObject holder, string name)
    {
        var stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
            stars[i] = Picture(name + "_" + i, holder, 50 * i - 50, 0).gameObject;
        return stars;
    }

    /// <summary>
    /// The position is set after parenting, so x, y and z are always relative to the parent. With a
    /// null parent, the object stays at the top level.
    /// </summary>
    GameObject Node(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    Text Label(string name, GameObject parent, string text, float x, float y)
    {
        Text label = Node(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    Image Picture(string name, GameObject parent, float x, float y)
    {
        Image image = Node(name, parent, x, y).AddComponent<Image>();
        // The sprite is the shared blank named like the object, so pictures with the same name,
        // such as every lock, show one Sprite instance.
        image.sprite = Blank(name);
        return image;
    }

    /// <summary>A button with an image and, when given, a caption.</summary>
    Button Press(string name, GameObject parent, string caption, float x, float y)
    {
        Image image = Picture(name, parent, x, y);
        if (caption != null)
            Label("Text", image.gameObject, caption, 0, 0);
        return image.gameObject.AddComponent<Button>();
    }

    /// <summary>
    /// Width and height count only on the first call for a name. Later calls return the cached
    /// sprite whatever size they pass.
    /// </summary>
    Sprite Blank(string name, float width = 1, float height = 1)
    {
        if (!sprites.TryGetValue(name, out Sprite sprite))
            sprites[name] = sprite = new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)) };
        return sprite;
    }

    static AudioClip[] Clips(params string[] names)
    {
        // Each call makes new clip objects, so Music and Sound never share a clip instance.
        return Array.ConvertAll(names, n => new AudioClip { name = n });
    }
}
