// The start: builds in code the scene that Unity would load, and does the engine's part: saved values
// from the arguments, then one command a line from standard input, each one frame and one status line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set by Build and read by Step and Status, so Build has to run before either; a second Build
    /// replaces them with the new scene's objects.
    /// </summary>
    static GameObject player, sound, update;

    public static int Main(string[] args)
    {
        // Every argument needs an '=': a bare word such as Score gives exit code 2 before any
        // scene is built, while an empty argument list passes and builds with nothing saved.
        if (args.Any(a => !a.Contains('=')))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- [key=value ...]");
            return 2;
        }
        Build(args);
        // These statics are read after Build's frame, in which each active script's Start has run,
        // so they reflect the saved values given as arguments.
        Console.WriteLine($"derived: max_mana={PlayerController.max_mana} time_baove={PlayerController.time_baove} time_nhay={PlayerController.time_nhay} time_cuongluc={PlayerController.time_cuongluc}"
            + $" price_hop={ButtonUpgrade.price_hop} price_cl={ButtonUpgrade.price_cl} price_bv={ButtonUpgrade.price_bv} price_mana={ButtonUpgrade.price_mana} price_giay={ButtonUpgrade.price_giay}");
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Step(line));
        return 0;
    }

    // Each argument key=value is saved before the scene starts: a number as an int, else a string.
    public static void Build(params string[] saved)
    {
        // Clears the scene, the started scripts and the saved values first, so building twice, as
        // the tests do, leaves nothing of the earlier scene.
        Engine.Reset();
        // A split limit of 2 keeps any later '=' in the value, so a=b=c saves key a with value
        // b=c.
        foreach (string[] kv in saved.Select(a => a.Split('=', 2)))
        {
            // Level=101000000000000000 has eighteen digits, too many for an int, so it is saved as
            // a string, which is how Status reads Level back.
            if (int.TryParse(kv[1], out int n)) PlayerPrefs.SetInt(kv[0], n);
            else PlayerPrefs.SetString(kv[0], kv[1]);
        }
        // Frame runs Start in the order objects were created, so Setup's Start runs before the
        // player's and the other scripts'.
        new GameObject("Setup").AddComponent<Setup>();
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        player = new GameObject("player");
        PlayerController pc = player.AddComponent<PlayerController>();
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<AudioSource>().clip = new AudioClip { name = "jump" };
        player.AddComponent<BoxCollider2D>();
        // Child gives each part the player as parent, so the part is active in the hierarchy only
        // while the player is.
        pc.headPlayer = Child("head", player);
        pc.headPlayer.AddComponent<BoxCollider2D>();
        pc.amor = Child("amor", player);
        pc.amor.SetActive(false);

        pc.text_mana = Text("mana");
        pc.textScore1 = Text("score");
        pc.item_cl = Icon("item_cl");
        pc.item_giay = Icon("item_giay");
        pc.item_p = Icon("item_p");
        pc.winPanel = new GameObject("win");
        pc.winPanel.SetActive(false);
        pc.losePanel = new GameObject("lose");
        pc.losePanel.SetActive(false);
        pc.textScore = Text("total");
        pc.background_sound = new GameObject("music").AddComponent<AudioSource>();
        pc.die_sound = new AudioClip { name = "die" };
        // A prefab: only its copies run.
        pc.nam = new GameObject("nam");
        pc.nam.AddComponent<Skill>();
        // Inactive, so Frame never starts or updates it; copies from Instantiate are made active.
        pc.nam.SetActive(false);

        sound = new GameObject("sound");
        SoundControl control = sound.AddComponent<SoundControl>();
        control.ImgMute = new Sprite { name = "mute" };
        control.ImgUnMute = new Sprite { name = "unmute" };
        sound.AddComponent<SpriteRenderer>();
        sound.AddComponent<BoxCollider2D>();
        // The sound button and the two update buttons sit at least one unit apart, so a click's
        // unit box around one never holds another.
        sound.transform.position = new Vector3(-4, 3, 0);

        update = new GameObject("update");
        // The prompt's parent and each button carry the script; a click sends OnMouseDown only to
        // the button hit, as the parent has no collider.
        update.AddComponent<updateversion>();
        foreach (string button in new[] { "yes", "no" })
        {
            GameObject b = Child(button, update);
            b.AddComponent<updateversion>();
            b.AddComponent<BoxCollider2D>();
            b.transform.position = new Vector3(button == "yes" ? -1 : 1, 3, 0);
        }
        // One frame here starts every active script before the first command.
        Engine.Frame();
    }

    public static string Step(string line)
    {
        // An empty or blank line gives no words, so the switch sees null and answers with the
        // unknown-command text.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = w.Length > 1 ? w[1] : "";
        // The first object of that name, used only by click; a missing name makes click fall
        // through to the unknown-command answer.
        GameObject target = Engine.objects.FirstOrDefault(o => o.name == arg);
        int frames = 1;
        switch (w.FirstOrDefault())
        {
            case "space": Input.keys.Add(KeyCode.Space); break;
            case "left": Input.keys.Add(KeyCode.LeftArrow); break;
            case "right": Input.keys.Add(KeyCode.RightArrow); break;
            // Needs exactly two numbers: joy -1 0.5 sends axis (-1, 0.5), while joy -1 or joy a b
            // is unknown.
            case "joy" when w.Length == 3 && float.TryParse(w[1], out float x) && float.TryParse(w[2], out float y):
                player.SendMessage("On_JoystickMove", new MovingJoystick { joystickAxis = new Vector2(x, y) });
                break;
            // Each touch or hit builds a new tagged object through Other, so repeated commands add
            // objects to the scene.
            case "touch" when arg != "": player.SendMessage("OnTriggerEnter2D", Other(arg).GetComponent<BoxCollider2D>()); break;
            case "hit" when arg != "": player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Other(arg) }); break;
            case "send" when arg != "": player.SendMessage(arg); break;
            // On failure TryParse sets frames to 0, but the guard then fails and default returns
            // before any frame runs; wait 0 is refused the same way.
            case "wait" when int.TryParse(arg, out frames) && frames > 0: break;
            case "click" when target != null:
                Vector3 at = target.transform.position, cam = Camera.main.transform.position;
                // ScreenToWorldPoint adds the camera position back: with the camera at x 0.03,
                // clicking sound at (-4, 3) sets (-4.03, 3), which maps to (-4, 3).
                Input.mousePosition = new Vector3(at.x - cam.x, at.y - cam.y, 0);
                Input.mouseDown = true;
                break;
            default:
                return "unknown command: " + line + " (space, left, right, joy X Y, touch TAG, hit TAG, click NAME, send METHOD, wait N)";
        }
        // Key and mouse input lasts only the first of these frames, since Frame clears it at its
        // end.
        for (int i = 0; i < frames; i++)
            Engine.Frame();
        return Status();
    }

    static string Status()
    {
        PlayerController pc = player.GetComponent<PlayerController>();
        Vector2 v = player.GetComponent<Rigidbody2D>().velocity;
        return $"score={Shown(pc.textScore1)} mana={Shown(pc.text_mana)} total={Shown(pc.textScore)} win={YesNo(pc.winPanel.activeSelf)} lose={YesNo(pc.losePanel.activeSelf)}"
            + $" time={Time.timeScale} x={player.transform.position.x} vx={v.x} vy={v.y} facing={(pc.facingRight ? "right" : "left")} cam={Camera.main.transform.position.x}"
            + $" jumps={pc.count} super={Power(pc.item_cl)} shoe={Power(pc.item_giay)} shield={Power(pc.item_p)} mushrooms={Engine.objects.Count(o => o.name == "nam(Clone)")}"
            + $" alive={YesNo(player.GetComponent<BoxCollider2D>() != null)} muted={YesNo(AudioListener.pause)} sprite={sound.GetComponent<SpriteRenderer>().sprite.name}"
            + $" prompt={YesNo(update.activeSelf)} Level={PlayerPrefs.GetString("Level", "-")}";
    }

    static string YesNo(bool b) => b ? "yes" : "no";

    /// <summary>
    /// Shows - when the text object was removed from the scene, is inactive, or has no text.
    /// </summary>
    static string Shown(GameObject text) => Engine.objects.Contains(text) && text.activeSelf ? text.GetComponent<Text>().text ?? "-" : "-";

    /// <summary>
    /// off while the icon is hidden; warn once its Animator speed is above zero, on otherwise.
    /// </summary>
    static string Power(GameObject icon) => !icon.activeSelf ? "off" : icon.GetComponent<Animator>().speed > 0 ? "warn" : "on";

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Text(string name)
    {
        GameObject text = new GameObject(name);
        text.AddComponent<Text>();
        text.AddComponent<NumText>();
        return text;
    }

    static GameObject Icon(string name)
    {
        GameObject icon = new GameObject(name);
        icon.AddComponent<Animator>();
        icon.SetActive(false);
        return icon;
    }

    // What the player runs into: tagged, with a sprite, a sound, a collider, and a parent with a sound.
    static GameObject Other(string tag)
    {
        GameObject parent = new GameObject(tag + " parent");
        parent.AddComponent<AudioSource>().clip = new AudioClip { name = tag };
        GameObject other = Child(tag, parent);
        other.tag = tag;
        other.AddComponent<SpriteRenderer>().sprite = new Sprite { name = tag };
        other.AddComponent<AudioSource>().clip = new AudioClip { name = tag };
        other.AddComponent<BoxCollider2D>();
        other.transform.position = player.transform.position;
        return other;
    }
}
