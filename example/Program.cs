// The program's start. It does the host's part that Unity plays: builds the scenes in code from
// the scripts of src/ (blank placeholder art), runs the engine stand-in's frame loop, turns typed
// lines into the player's input and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Name of the last scene Build was asked for, printed at the top of Show; it is set even when
    /// the name is unknown.
    /// </summary>
    static string level;
    /// <summary>
    /// Cleared by each Build, so only the current scene's buttons can be clicked; a null action, as
    /// showAd has, makes a click do nothing.
    /// </summary>
    static readonly Dictionary<GameObject, Action> buttons = new ();   // UI buttons and what a click calls

    public static void Main ()
    {
        Boot ();
        Console.Write (Show ());
        // Runs until input ends and ReadLine gives null; each line is echoed before its screen, so
        // the output reads as a transcript.
        for (string line; (line = Console.ReadLine ()) != null;) {
            Console.WriteLine ("> " + line);
            Do (line);
            Console.Write (Show ());
        }
    }

    // A fresh start: empty PlayerPrefs, time 0, the main menu.
    public static void Boot ()
    {
        // Makes float parsing in Number and the number formats in Show use a dot whatever the
        // machine's locale, so "wait 0.1" means a tenth of a second.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset ();
        // Must be set before Load, which calls build to fill the emptied scene.
        Engine.build = Build;
        Engine.Load ("MainMenu");
        // Runs the menu scripts' Awake and Start, so the first screen already shows what they set.
        Engine.Frame ();
    }

    public static void Do (string line)
    {
        string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
        // Everything after the first word, rejoined with single spaces, so "click Main Menu" names
        // the button "Main Menu".
        string argument = string.Join (" ", words.Skip (1));
        switch (words.FirstOrDefault ()) {
        case "wait":
            // The closing Frame of Do is the last frame, so the loop runs one fewer: "wait 1"
            // gives 1 / 0.02 = 50 frames, 49 of them here; a wait of 0, or one that fails to
            // parse, still runs one frame.
            for (int frames = (int)Math.Round (Number (argument) / Time.deltaTime); frames > 1; frames--)
                Engine.Frame ();
            break;
        case "left":
            // The key is read in the closing frame, and Input.Clear at that frame's end drops it,
            // so a press lasts one frame.
            Input.pressed.Add (nameof (KeyCode.LeftArrow));
            break;
        case "right":
            Input.pressed.Add (nameof (KeyCode.RightArrow));
            break;
        case "swipe":
            // A swipe spans three frames, each seeing one touch phase: began at x 500, then moved
            // and ended at 500 plus the argument, so "swipe 11" ends at x 511.
            Touch (TouchPhase.Began, 500);
            Engine.Frame ();
            Touch (TouchPhase.Moved, 500 + Number (argument));
            Engine.Frame ();
            Touch (TouchPhase.Ended, 500 + Number (argument));
            break;
        case "hit":
            Hit (argument);
            break;
        case "click":
            Click (argument);
            // With the frame inside Click and the closing one, a click runs three frames.
            Engine.Frame ();
            break;
        case "move":
            // Axes are cleared only by Reset, not after a frame, so "move 1 0" holds until the
            // next move; a missing number gives 0.
            Input.axes["Horizontal"] = Number (words.ElementAtOrDefault (1));
            Input.axes["Vertical"] = Number (words.ElementAtOrDefault (2));
            break;
        case "jump":
            Input.pressed.Add ("Jump");
            break;
        case "load":
            Engine.Load (argument);
            break;
        default:
            // Returns before the closing frame, so an unknown command leaves time where it was.
            Engine.happened.Add ("unknown command: " + line);
            return;
        }
        Engine.Frame ();
    }

    /// <summary>
    /// Missing or unparseable text, null included, counts as 0.
    /// </summary>
    static float Number (string text) => float.TryParse (text, out float number) ? number : 0;

    static void Touch (TouchPhase phase, float x) =>
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2 (x, 500) } };

    // Objects with a trigger collider meet the drum in OnTriggerEnter, the others in OnCollisionEnter.
    static void Hit (string tag)
    {
        // Each side is the first active object with its tag in scene order, so "hit Zombie" meets
        // one zombie clone, not all of them.
        GameObject drum = GameObject.FindGameObjectWithTag ("Player"), other = GameObject.FindGameObjectWithTag (tag);
        if (!drum || !other)
            Engine.happened.Add ("nothing tagged " + tag);
        else if (other.GetComponent<Collider> ()) {
            drum.SendMessage ("OnTriggerEnter", other.GetComponent<Collider> ());
            other.SendMessage ("OnTriggerEnter", drum.GetComponent<Collider> ());
        } else {
            drum.SendMessage ("OnCollisionEnter", new Collision { gameObject = other });
            other.SendMessage ("OnCollisionEnter", new Collision { gameObject = drum });
        }
    }

    // A shown UI button by its object's name, else a button that OnGUI drew in the last frame.
    static void Click (string name)
    {
        // Only a button shown now counts: one under a hidden parent, as ok under the warning, is
        // skipped.
        GameObject button = buttons.Keys.FirstOrDefault (b => b.name == name && b.activeInHierarchy);
        if (button)
            buttons[button]?.Invoke ();
        else if (Engine.drawn.Any (d => d.StartsWith ($"button \"{name}\"")))
            Engine.click = name;
        else
            Engine.happened.Add ("no shown button " + name);
        Engine.Frame ();
    }

    /// <summary>
    /// The constructor puts the object into the current scene; parent only links the transforms, so
    /// x, y and z stay the object's own position.
    /// </summary>
    static GameObject Make (string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject (name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3 (x, y, z);
        return made;
    }

    static GameObject Label (string name, GameObject parent = null) => Make (name, parent: parent).AddComponent<Text> ().gameObject;

    /// <summary>
    /// A plain named object with no component: a click reaches it only through the buttons map.
    /// </summary>
    static GameObject Button (string name, Action click, GameObject parent = null)
    {
        GameObject button = Make (name, parent: parent);
        buttons[button] = click;
        return button;
    }

    // A prefab is no scene object: only its clones are.
    static GameObject Prefab (string name, string tag)
    {
        GameObject prefab = Make (name, tag);
        prefab.AddComponent<Collider> ();
        // Removing it keeps the prefab out of Find, tag searches and frames; the Collider added
        // above is copied to each clone, so Hit meets clones through OnTriggerEnter.
        Engine.scene.Remove (prefab);
        return prefab;
    }

    /// <summary>
    /// A blank asset with only a name, which Show and the GUI records print.
    /// </summary>
    static T Art<T> (string name) where T : UnityEngine.Object, new () => new T { name = name };

    /// <summary>
    /// Called by Engine.Load after the scene list is emptied, so everything made here lands in the
    /// new scene.
    /// </summary>
    static void Build (string name)
    {
        level = name;
        buttons.Clear ();
        switch (name) {
        case "MainMenu": {
            for (int k = 0; k < 9; k++)
                Make ("drum" + k, x: k == 0 ? 1.42f : 6.533772f, y: 2.72f);
            var menu = Make ("MainMenu").AddComponent<MainMenu> ();
            menu.totalCoins = Label ("totalCoins");
            menu.price = Make ("price");
            menu.priceLabel = Label ("priceLabel", menu.price);
            menu.playBtn = Button ("playBtn", menu.playBtnPressed);
            menu.lockedBtn = Button ("lockedBtn", menu.byDrum);
            Button ("next", menu.nextBtnPressed);
            Button ("prev", menu.prevBtnPressed);
            menu.showAd = Button ("showAd", null);
            menu.noMoneyWarning = Label ("noMoneyWarning");
            menu.noMoneyWarning.GetComponent<Text> ().text = "Not enough coins";
            Button ("ok", menu.hideNoMoneyWarning, menu.noMoneyWarning);
            // Hidden after ok is made as its child, so both start unseen and show together.
            menu.noMoneyWarning.SetActive (false);
            break;
        }
        case "Game Play": {
            var loading = Make ("Loading").AddComponent<Loading> ();
            loading.fire = Prefab ("fire", "Fire");
            loading.zombie = Prefab ("zombie", "Zombie");
            loading.zombie.AddComponent<Zombie> ();
            loading.zombie.AddComponent<Animator> ();
            loading.human = Prefab ("human", "Human");
            loading.human.AddComponent<Human> ();
            loading.human.AddComponent<Animator> ();

            GameObject player = Make ("Player", "Player", x: -3.372674f);
            player.AddComponent<Collider> ();
            player.AddComponent<Rigidbody> ();
            player.AddComponent<Renderer> ();
            player.AddComponent<AudioSource> ();
            var drum = player.AddComponent<DrumMovement> ();
            drum.drum = player;
            drum.blast = Prefab ("blast", "Untagged");
            drum.bonesSound = Art<AudioClip> ("bones");
            for (int k = 0; k < 9; k++)
                drum.barrelTextures[k] = Art<Texture> ("barrel" + k);
            drum.scoreText = Label ("scoreText");
            Make ("PowerUpTxt", "PowerUpTxt").AddComponent<GUIText> ();
            // Starts off, so Show reports shake 0 until a script enables it, which also calls its
            // OnEnable.
            Make ("Main Camera", "MainCamera").AddComponent<ShakeCamera> ().enabled = false;

            var hud = Make ("HUD").AddComponent<HUD> ();
            hud.score = new GUIStyle ();
            hud.pauseBtn = Button ("pause", hud.pause);
            hud.playBtn = Button ("play", hud.resume);
            for (int k = 0; k < 3; k++) {
                // Three power-ups 100 apart along z, at 100, 200 and 300.
                GameObject powerUp = Make ("powerUp" + k, "PowerUp", z: 100 * (k + 1));
                powerUp.AddComponent<PowerUp> ();
                powerUp.AddComponent<Renderer> ();
            }

            GameObject stats = drum.stats = Make ("stats");
            drum.totalScore = Label ("totalScore", stats);
            drum.highScore = Label ("highScore", stats);
            var saveLife = stats.AddComponent<SaveLife> ();
            saveLife.imgBtnSaveLifeBG = Art<Texture> ("continueDialog");
            saveLife.imgBtnSaveLife = Art<Texture> ("Continue");
            saveLife.emptyProgressBar = Art<Texture2D> ("emptyBar");
            saveLife.fullProgressBar = Art<Texture2D> ("fullBar");
            Button ("restart", drum.restart, stats);
            Button ("home", drum.home, stats);
            // Hiding the panel also hides its labels and the restart and home buttons, which are
            // its children.
            stats.SetActive (false);
            break;
        }
        case "GameOver": {
            GameObject background = Make ("background");
            background.AddComponent<GUITexture> ();
            background.AddComponent<BackGroundImage> ();
            Make ("KillAmount", "KillAmount").AddComponent<GUIText> ();
            GameObject gameOver = Make ("GameOver");
            gameOver.AddComponent<GameOverScript> ();
            gameOver.AddComponent<GameOverMenu> ();
            break;
        }
        case "Demo":
            // Starts above the ground plane y = 0 that CharacterController.Move stops at.
            GameObject walker = Make ("walker", y: 1);
            walker.AddComponent<CharacterController> ();
            walker.AddComponent<FPSWalker> ();
            Make ("help").AddComponent<GuiTextZombie> ();
            break;
        default:
            Engine.happened.Add ("no scene named " + name);
            break;
        }
    }

    // What the screen shows, then what happened since the last call.
    public static string Show ()
    {
        var screen = new StringBuilder ($"== {level}\n");
        void Line (string text) => screen.Append (text).Append ('\n');
        // A snapshot of the active objects in the order they were made, used by the lines below.
        GameObject[] shown = Engine.scene.Where (g => g.activeInHierarchy).ToArray ();
        foreach (GameObject g in shown) {
            if (g.GetComponent<Text> () is Text text)
                Line ($"{g.name}: {text.text}");
            if (g.GetComponent<GUIText> () is GUIText guiText)
                Line ($"{g.name}: {guiText.text}");
            if (g.GetComponent<GUITexture> () is GUITexture texture)
                Line ($"{g.name}: inset {texture.pixelInset}");
        }
        Line ("buttons: " + string.Join (" ", buttons.Keys.Where (b => b.activeInHierarchy).Select (b => b.name)));
        // Only the repaint pass records draws, so each GUI element appears once.
        Engine.drawn.ForEach (d => Line ("gui: " + d));
        if (level == "MainMenu")
            Line ("drums x: " + string.Join (" ", shown.Where (g => g.name.StartsWith ("drum")).Select (g => $"{g.name} {g.transform.position.x:0.##}")));
        // Shown only while an active Player exists, that is in Game Play.
        if (shown.FirstOrDefault (g => g.name == "Player") is GameObject player) {
            var drum = player.GetComponent<DrumMovement> ();
            var body = player.GetComponent<Rigidbody> ();
            Material look = player.GetComponent<Renderer> ().material;
            Line ($"drum: x {player.transform.position.x:0.##} lane {drum.current_lane_number} speed {body.velocity.z} alpha {look.color.a}" +
                $" texture {look.mainTexture?.name} {(body.isKinematic ? "frozen" : "rolling")} {(drum.mortal ? "mortal" : "immune")}");
            // Counts objects at exactly (-100, -100, -100), compared field by field by the
            // struct's Equals.
            int OutOfView (string tag) => GameObject.FindGameObjectsWithTag (tag).Count (g => g.transform.position.Equals (new Vector3 (-100, -100, -100)));
            Line ($"out of view: {OutOfView ("Fire")} Fire, {OutOfView ("Zombie")} Zombie, {OutOfView ("Human")} Human");
            Line ($"zombie animators on: {GameObject.FindGameObjectsWithTag ("Zombie").Count (g => g.GetComponent<Animator> ().enabled)}");
            Line ("humans yaw: " + string.Join (" ", GameObject.FindGameObjectsWithTag ("Human").Select (g => g.transform.eulerAngles.y)));
            Line ("power-ups alpha: " + string.Join (" ", GameObject.FindGameObjectsWithTag ("PowerUp").Select (g => g.GetComponent<Renderer> ().material.color.a)));
            var shake = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<ShakeCamera> ();
            // A disabled ShakeCamera shows 0 whatever its shake field holds; the suffix tells
            // whether a blast clone is active.
            Line ($"camera shake: {(shake.enabled ? shake.shake : 0):0.##}{(GameObject.Find ("blast(Clone)") ? "; blast shown" : "")}");
        }
        if (shown.FirstOrDefault (g => g.name == "walker") is GameObject walker)
            Line ($"walker at {walker.transform.position}");
        Engine.happened.ForEach (h => Line ("happened: " + h));
        // Cleared after printing, so each screen lists only what happened since the previous one.
        Engine.happened.Clear ();
        return screen.ToString ();
    }
}
