// The example host: does Unity's part for these scripts, and no more. It builds the app's scenes
// in code, runs frames and plays a user's actions, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class App {
    /// <summary>
    /// Names of the bed objects built under "Bed"; only the first starts active.
    /// </summary>
    public static readonly string[] Beds = { "Anry", "Arina", "Bella", "Bonny", "Elly", "Fabio", "Jenny", "Lika", "Luci",
        "Lui", "Mark", "Marta", "Mia", "Mila", "Mona", "Monika", "Monti", "Morris", "Nika", "Novus", "Oki", "Ronni",
        "Tokka", "Tomas", "Tory", "Totty" };

    /// <summary>
    /// Reads standard input to its end, one action a line; the scripts see each action only through
    /// the frames Do runs.
    /// </summary>
    public static void Main() {
        Launch();
        for (string line; (line = Console.ReadLine()) != null;)
            Do(line);
    }

    /// <summary>Registers the scenes, loads "Menu" and runs its first frame.</summary>
    public static void Launch() {
        // Set before the scene is built, because the ray maths and the pinch positions use these
        // sizes.
        Screen.width = 800;
        Screen.height = 600;
        SceneManager.scenes["Menu"] = () => Build(false);
        SceneManager.scenes["Bunk"] = () => Build(true);
        SceneManager.LoadScene("Menu");
        // This frame gives every active behaviour its Awake and then its Start; objects that are
        // inactive now get them on a later frame that finds them active.
        Engine.Frame();
    }

    /// <summary>The configurator; "Menu" with HintsManager, "Bunk" with HintsManagerBunk.</summary>
    private static void Build(bool bunk) {
        // In this scene the outline camera is the only active camera, so Camera.main resolves to
        // it.
        Camera outline = Cam("Outline Camera", true), main = Cam("Main Camera", false);
        GameObject bed = Obj("Bed");
        GameObject[] beds = Beds.Select((name, i) => Obj(name, i == 0, bed)).ToArray();
        // Each part is a cube with a BoxCollider, so rays can hit it, and its scale also sizes
        // that box.
        GameObject[] parts = { Part("Frame", bed, new Vector3(0, 1, 0), new Vector3(3, 1, 2), "Beech", "Walnut"),
            Part("Headboard", bed, new Vector3(0, 2, 1), new Vector3(3, 1, 0.2f), "Beech dark"),
            Part("Legs", bed, new Vector3(0, 0.25f, 0), new Vector3(3, 0.5f, 2), "Walnut") };
        GameObject doubleBoxes = Obj("Double drawers", false, bed), oneBox = Obj("Single drawer", false, bed);
        doubleBoxes.AddComponent<Animator>();
        oneBox.AddComponent<Animator>();
        // Set fills fields by name, private ones too; a name that matches no field makes GetField
        // return null and the call throw.
        Engine.Set(bed.AddComponent<Interactable>(), "cam", outline, "target", bed.transform);
        Engine.Set(Obj("Application").AddComponent<ApplicationSet>(), "bed", bed, "mainCamera", main, "outlineCamera", outline,
            "pillows", new[] { Obj("Pillow 1", false, bed), Obj("Pillow 2", false, bed) });
        Engine.Set(Obj("Beds changer").AddComponent<BedsChanger>(), "beds", beds, "doubleBoxes", doubleBoxes, "oneBox", oneBox,
            "stacionarnBort", Obj("Stationary guard", false, bed), "removableBort", Obj("Removable guard", false, bed),
            "postil", new[] { Obj("Sheet", true, bed), Obj("Blanket", true, bed) });
        Obj("Coloring").AddComponent<Coloring>();
        Engine.Set(Obj("Outlines").AddComponent<Demonstration_MeshProcessing>(), "g", parts, "mat", new Material { name = "Outline" });
        Engine.Set(Obj("Light").AddComponent<FollowCamera>(), "camera", outline);
        Obj("EventSystem").AddComponent<EventSystem>();

        GameObject down = Obj("Bottom panel"), hidden = Obj("Main panel");
        down.AddComponent<Animator>();
        hidden.AddComponent<Animator>();
        hidden.AddComponent<ShowingPanel>();
        Engine.Set(Obj("Panels").AddComponent<PanelManager>(), "hiddenPanel", hidden, "downPanel", down,
            "bedsPanel", Obj("Beds panel", false), "colorPanel", Obj("Color panel", false), "color2Panel", Obj("Color 2 panel", false),
            "settingsPanel", Obj("Settings panel", false), "goToMenuPanel", Obj("Go to menu panel", false),
            "changeColorsHint", Obj("Change colors hint", false));
        foreach (string name in new[] { "Red", "Blue", "Oak" })
            Engine.Set(Obj(name).AddComponent<ColorInfo>(), "material", new Material { name = name });
        // The strip is placed before its ends are added, so its move does not shift them; the ends
        // end up 1200 apart, at 40 and 1240.
        GameObject strip = Obj("Palette strip");
        strip.transform.position = new Vector3(640, 40, 0);
        GameObject left = Obj("Left end", true, strip), right = Obj("Right end", true, strip);
        left.transform.position = new Vector3(40, 40, 0);
        right.transform.position = new Vector3(1240, 40, 0);
        Engine.Set(strip.AddComponent<Pallete>(), "leftTexture", left.transform, "rightTexture", right.transform);

        // The field is active but counts as hidden until its canvas is shown.
        GameObject nameCanvas = Obj("File name canvas", false), field = Obj("File name", true, nameCanvas);
        field.AddComponent<InputField>();
        GameObject savedCanvas = Obj("Saved to canvas", false);
        Engine.Set(Obj("PDF").AddComponent<PDFTest>(), "fileName", field, "objectsYouCanColor", parts, "canvasFileName", nameCanvas,
            "canvasFileSavedTo", savedCanvas, "textFileSavedTo", Obj("Saved to text", true, savedCanvas).AddComponent<Text>());
        Engine.Set(Obj("Screenshots").AddComponent<ScreenshotGenerator>(), "camera2", Cam("Screenshot camera 2", false),
            "camera3", Cam("Screenshot camera 3", false), "camera4", Cam("Screenshot camera 4", false));
        if (bunk)
            Engine.Set(Obj("Hints").AddComponent<HintsManagerBunk>(), "hints", new[] { Obj("Hint", false) },
                "hintArrow", Obj("Hint arrow", false), "hintTextShowMenu", Obj("Show menu hint", false));
        else
            Engine.Set(Obj("Hints").AddComponent<HintsManager>(), "menuHint", Obj("Menu hint", false));
        Obj("Scenes").AddComponent<SceneManaging>();
    }

    /// <summary>
    /// The active flag is the object's own; a child of an inactive parent still stays hidden, since
    /// activeInHierarchy checks the parents.
    /// </summary>
    private static GameObject Obj(string name, bool active = true, GameObject parent = null) {
        GameObject o = new GameObject(name);
        o.SetActive(active);
        o.transform.parent = parent?.transform;
        return o;
    }

    /// <summary>
    /// Each camera starts at (0, 1, -10) with no rotation, so its rays point along +z toward the
    /// bed near the origin.
    /// </summary>
    private static Camera Cam(string name, bool active) {
        Camera camera = Obj(name, active).AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 1, -10);
        return camera;
    }

    private static GameObject Part(string name, GameObject parent, Vector3 position, Vector3 scale, params string[] materials) {
        GameObject part = GameObject.CreatePrimitive(PrimitiveType.Cube);
        part.name = name;
        part.transform.parent = parent.transform;
        part.transform.position = position;
        part.transform.localScale = scale;
        part.GetComponent<MeshRenderer>().materials = materials.Select(m => new Material { name = m }).ToArray();
        return part;
    }

    /// <summary>Plays one action, then runs a frame.</summary>
    public static void Do(string line) {
        // A blank line returns before any frame runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // Words that do not parse become 0; n is indexed without checks, so "click" needs two
        // numbers and "drag" four, or the line throws.
        float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
        switch (words[0]) {
            // Two frames, a press and then a release at one point; the return skips the closing
            // frame.
            case "click":
                Pointer(n[0], n[1], true);
                Pointer(n[0], n[1], false);
                return;
            // Three frames: a press at the start sets mouseDown, a held frame at the end point,
            // then a release there. "drag 100 300 500 300" moves the held pointer 400 to the
            // right.
            case "drag":
                Pointer(n[0], n[1], true);
                Pointer(n[2], n[3], true, false);
                Pointer(n[2], n[3], false);
                return;
            // For "pinch 200" the touches sit at x -100 and 900 after moving -100 and +100, so
            // they were at 0 and 800; one frame sees them, then they are cleared.
            case "pinch":
                // The fingers start at the screen's two sides and move apart by D.
                Input.touches = new[] { new Touch { position = new Vector2(-n[0] / 2, 300), deltaPosition = new Vector2(-n[0] / 2, 0) },
                    new Touch { position = new Vector2(Screen.width + n[0] / 2, 300), deltaPosition = new Vector2(n[0] / 2, 0) } };
                Engine.Frame();
                Input.touches = new Touch[0];
                return;
            // OnDrag is called directly with the horizontal delta; the over-UI flag stays raised
            // only for that call and its frame.
            case "scroll":
                EventSystem.current.pointerOverUI = true;
                Find<Pallete>().OnDrag(new PointerEventData { delta = new Vector2(n[0], 0) });
                Engine.Frame();
                EventSystem.current.pointerOverUI = false;
                return;
            case "type":
                // Everything after the word "type", trimmed, with inner spaces kept: "type  my bed
                // " gives "my bed".
                Find<InputField>().text = line.Trim().Substring(4).Trim();
                break;
            case "look":
                Look();
                break;
            default:
                // The remaining words, joined by single spaces, name the object, so extra spaces
                // between them still match.
                string objectName = string.Join(' ', words.Skip(1));
                // Inactive objects are searched too; with no name given, any object qualifies and
                // the first behaviour that has the method wins. "Show Main panel" runs
                // ShowingPanel.Show.
                MonoBehaviour button = SceneManager.objects.Where(o => words.Length == 1 || o.name == objectName)
                    .SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(b => Tap(b, words[0]) != null);
                // An unknown action prints a line and runs no frame.
                if (button == null) {
                    Console.WriteLine("Unknown action: " + line);
                    return;
                }
                Tap(button, words[0]).Invoke(button, null);
                break;
        }
        Engine.Frame();
    }

    /// <summary>
    /// Only public, parameterless instance methods declared by the component's own class count;
    /// inherited ones give null.
    /// </summary>
    private static MethodInfo Tap(MonoBehaviour b, string name) =>
        b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);

    /// <summary>
    /// Searches every object, active or not; First throws when none has a T.
    /// </summary>
    private static T Find<T>() => SceneManager.objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    /// <summary>Sets the pointer for one frame and runs it.</summary>
    private static void Pointer(float x, float y, bool held, bool pressed = true) {
        Input.mousePosition = new Vector3(x, y, 0);
        // mouseDown is set only on a held, pressed frame, so GetMouseButtonDown reports just the
        // first frame of a press.
        Input.mouseDown = held && pressed;
        Input.mouseHeld = held;
        Engine.Frame();
    }

    /// <summary>The screen in words.</summary>
    private static void Look() {
        Camera camera = Camera.main;
        Console.WriteLine($"Scene {SceneManager.activeScene}; {camera.gameObject.name} at {camera.transform.position}, angles {camera.transform.eulerAngles}, field of view {camera.fieldOfView}");
        // Only objects active through their whole hierarchy are listed.
        foreach (GameObject o in SceneManager.objects.Where(o => o.activeInHierarchy)) {
            Renderer renderer = o.GetComponent<Renderer>();
            // A Text's text wins over an InputField's.
            string text = o.GetComponent<Text>()?.text ?? o.GetComponent<InputField>()?.text;
            // Position and angles are printed only when either one is non-zero.
            Console.WriteLine("  " + o.name + (o.transform.position.magnitude + o.transform.eulerAngles.magnitude > 0
                    ? $" at {o.transform.position}, angles {o.transform.eulerAngles}" : "")
                + (renderer ? ": " + string.Join(", ", renderer.materials.Select(m => m.name + " " + m.color)) : "")
                + (o.GetComponent<Animator>()?.trigger is string trigger ? ", animator: " + trigger : "")
                + (text != null ? ": \"" + text + "\"" : ""));
        }
    }
}
