// The host program: it does the engine's part. It registers the game's scenes in build order,
// lays out the prefabs, runs frames and carries out the player's typed commands. It holds no
// game rule.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Speed of the drive command, in units a second.</summary>
    public const float DriveSpeed = 20f;
    /// <summary>A drive gives up after this much game time.</summary>
    public const float DriveLimit = 60f;

    public static readonly string[] SceneNames = { "SceneStart", "LoadingMainMenu", "MainMenu", "CarSelection", "LoadingScene", "GamePlay" };

    /// <summary>Starts the game at its first scene, or at the named one.</summary>
    public static void Boot(string firstScene = "SceneStart")
    {
        Engine.Reset();
        PlayerPrefs.Reload();
        Scenes.BuildMenuPrefabs();
        Scenes.BuildCarPrefabs();
        Scenes.BuildRacePrefabs();
        Engine.RegisterScene("SceneStart", Scenes.SceneStart);
        Engine.RegisterScene("LoadingMainMenu", Scenes.LoadingMainMenu);
        Engine.RegisterScene("MainMenu", Scenes.MainMenu);
        Engine.RegisterScene("CarSelection", Scenes.CarSelection);
        Engine.RegisterScene("LoadingScene", Scenes.LoadingScene);
        Engine.RegisterScene("GamePlay", Scenes.GamePlay);
        Engine.LoadScene(firstScene);
        Engine.Frame();
    }

    /// <summary>Carries out one command line; false once the game should end.</summary>
    public static bool Run(string line)
    {
        var words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "click" when words.Length == 2: Click(words[1]); break;
            case "slide" when words.Length == 3: Slide(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
            case "wait" when words.Length == 2: Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "drive" when words.Length == 2: Drive(null, words[1]); break;
            case "drive" when words.Length == 3: Drive(words[1], words[2]); break;
            case "lift": SetWheels(false); break;
            case "land": SetWheels(true); break;
            case "show": Engine.Output.Write(Show()); break;
            case "scene" when words.Length == 2:
                if (Array.IndexOf(SceneNames, words[1]) < 0) { Say("no scene " + words[1]); break; }
                Time.timeScale = 1;
                Engine.LoadScene(words[1]);
                Engine.Frame();
                break;
            case "quit": return false;
            default:
                Say("commands: click NAME, slide NAME VALUE, wait SECONDS, drive [CAR] TARGET, lift, land, show, scene NAME, quit");
                break;
        }
        return !Engine.QuitRequested;
    }

    static void Say(string text) => Engine.Output.WriteLine(text);

    #region Input

    /// <summary>A button a tap can reach: active, enabled, interactable, under no switched-off canvas.</summary>
    static bool Reachable(Button b) =>
        b != null && b.gameObject.activeInHierarchy && b.enabled && b.interactable &&
        b.GetComponentsInParentAll<Canvas>().All(c => c.enabled);

    public static Button FindButton(string name) =>
        Engine.AllObjects().Where(g => g.name == name).Select(g => g.GetComponent<Button>()).FirstOrDefault(Reachable);

    /// <summary>Presses the button as a tap would: the mouse goes down for a frame, the click
    /// lands on release, and the next frames run (a scene switch among them).</summary>
    public static bool Click(string name)
    {
        var button = FindButton(name);
        if (button == null)
        {
            Say("no button " + name + " to press");
            return false;
        }
        Input.PressMouse();
        Engine.Frame();
        if (Reachable(button)) button.onClick.Invoke();
        Engine.Frame();
        Engine.Frame();
        return true;
    }

    public static void Slide(string name, float value)
    {
        var slider = Engine.AllObjects().Where(g => g.name == name && g.activeInHierarchy)
            .Select(g => g.GetComponent<Slider>()).FirstOrDefault(s => s != null && s.interactable);
        if (slider == null) { Say("no slider " + name); return; }
        slider.value = value;
        Engine.Frame();
    }

    /// <summary>The car the player drives: the race's car when there is one, else the garage's.</summary>
    public static GameObject PlayerCar()
    {
        var manager = UnityEngine.Object.FindObjectOfType<ScManager>();
        if (manager != null && manager.PlayerCarClone != null) return manager.PlayerCarClone;
        return RCC.PlayerVehicle != null ? RCC.PlayerVehicle.gameObject : GameObject.FindGameObjectWithTag("Player");
    }

    static GameObject Named(string name) => Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    /// <summary>A car moves only while its controller is on, a player's car only while it can be
    /// controlled, and only while its body is not kinematic.</summary>
    static bool CanMove(GameObject car)
    {
        var player = car.GetComponent<RCC_CarControllerV3>();
        Behaviour controller = player != null ? player : car.GetComponent<RCC_AICarController>();
        var body = car.GetComponent<Rigidbody>();
        return (controller == null || controller.enabled) && (player == null || player.canControl) && (body == null || !body.isKinematic);
    }

    /// <summary>Moves the car in a straight line at a steady speed to the target, frame by frame.</summary>
    public static bool Drive(string carName, string targetName)
    {
        var car = carName == null ? PlayerCar() : Named(carName);
        var target = Named(targetName);
        if (car == null || target == null) { Say("no " + (car == null ? "car " + carName : "object " + targetName)); return false; }
        for (int frame = 0; frame * Engine.Step < DriveLimit && !Engine.QuitRequested; frame++)
        {
            if (car == null) break;
            Vector3 to = target.transform.position - car.transform.position;
            to.y = 0;
            if (to.magnitude < 0.01f) { Engine.Frame(); return true; }
            if (CanMove(car))
            {
                car.transform.forward = to;
                car.transform.position += to.normalized * Math.Min(to.magnitude, DriveSpeed * Time.timeScale * Engine.Step);
            }
            Engine.Frame();
        }
        Say("drive: " + targetName + " not reached");
        return false;
    }

    static void SetWheels(bool grounded)
    {
        var car = PlayerCar();
        if (car == null) { Say("no player car"); return; }
        Scenes.SetWheelsGrounded(car, grounded);
        Engine.Frame();
    }

    #endregion

    #region Screen

    /// <summary>The screen as text: scene, active panels, texts, images, sliders, buttons, meshes and
    /// sprites with their place and turn, a scale other than 1, GUI labels, what audio played, a
    /// volume other than 1 and the addresses opened since the last look.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        sb.AppendLine("scene: " + Engine.ActiveScene?.name + (Time.timeScale == 0 ? " (paused)" : ""));
        foreach (var root in Engine.AllObjects().Where(g => g.transform.parent == null))
            Describe(root, 0, sb);
        foreach (var label in Engine.GuiLabels) sb.AppendLine("gui: " + label.Trim());
        var sources = Engine.AllObjects().SelectMany(g => g.GetComponents<AudioSource>()).ToList();
        var played = sources.SelectMany(a => a.Played).ToList();
        foreach (var a in sources) a.Played.Clear();
        if (played.Count > 0) sb.AppendLine("audio: " + string.Join(", ", played));
        foreach (var a in sources.Where(a => a.volume != 1))
            sb.AppendLine("volume: " + a.gameObject.name + " " + a.volume.ToString("0.00", CultureInfo.InvariantCulture));
        if (AudioListener.pause) sb.AppendLine("audio paused");
        foreach (var url in Engine.OpenedUrls) sb.AppendLine("opened: " + url);
        Engine.OpenedUrls.Clear();
        return sb.ToString();
    }

    static void Describe(GameObject g, int depth, StringBuilder sb)
    {
        if (!g.activeInHierarchy) return;
        var canvas = g.GetComponent<Canvas>();
        if (canvas != null && !canvas.enabled) return;
        string line = Line(g);
        if (line != null && g.transform.localScale != Vector3.one) line += " scale " + Format(g.transform.localScale, "0.00");
        if (line != null) sb.Append(' ', depth * 2).AppendLine(line);
        foreach (Transform child in g.transform)
            Describe(child.gameObject, line != null ? depth + 1 : depth, sb);
    }

    static string Line(GameObject g)
    {
        var button = g.GetComponent<Button>();
        if (button != null)
            return "[button] " + g.name + (!button.enabled ? " (off)" : !button.interactable ? " (not interactable)" : "");
        var slider = g.GetComponent<Slider>();
        if (slider != null) return "[slider] " + g.name + " = " + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
        var tmp = g.GetComponent<TMP_Text>();
        if (tmp != null) return "[text] " + g.name + ": " + tmp.text;
        var text = g.GetComponent<Text>();
        if (text != null) return "[text] " + g.name + ": " + text.text;
        var input = g.GetComponent<InputField>();
        if (input != null) return "[input] " + g.name + ": " + input.text;
        var image = g.GetComponent<Image>();
        if (image != null && image.enabled)
            return "[image] " + g.name + (image.sprite != null ? " sprite=" + image.sprite.name : "") +
                (image.fillAmount != 1 ? " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "");
        var sprite = g.GetComponent<SpriteRenderer>();
        if (sprite != null) return "[sprite] " + g.name + (sprite.sprite != null ? " sprite=" + sprite.sprite.name : "") + Place(g.transform);
        var mesh = g.GetComponent<MeshFilter>();
        if (mesh != null) return "[mesh] " + g.name + (mesh.mesh != null ? " mesh=" + mesh.mesh.name : "") + Place(g.transform);
        if (g.name.StartsWith("pnl_", StringComparison.OrdinalIgnoreCase)) return "[panel] " + g.name;
        return null;
    }

    /// <summary>World position and rotation (Euler angles in whole degrees).</summary>
    static string Place(Transform t)
    {
        var turn = t.eulerAngles;
        return " at " + Format(t.position, "0.##") + " turn " + Format(new Vector3(Whole(turn.x), Whole(turn.y), Whole(turn.z)), "0");
    }

    static float Whole(float degrees) => (float)Math.Round(degrees) % 360;

    static string Format(Vector3 v, string format) =>
        "(" + string.Join(", ", new[] { v.x, v.y, v.z }.Select(f => ((float)Math.Round(f, 2) + 0f).ToString(format, CultureInfo.InvariantCulture))) + ")";

    #endregion
}

static class ComponentSearch
{
    /// <summary>The components of this type on the object and on each of its parents.</summary>
    public static T[] GetComponentsInParentAll<T>(this Component c) where T : Component
    {
        var list = new System.Collections.Generic.List<T>();
        for (var t = c.transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
        return list.ToArray();
    }
}
