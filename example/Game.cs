// Plays Unity's part for the game's scripts: the build settings' scenes with the objects each
// script looks up or is given, the frames, and a player's taps read as typed commands.
using System;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using RGSK;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Each frame is a sixtieth of a second, so a wait is counted in frames: "wait 2.5" runs 2.5 /
    /// frame = 150 frames.
    /// </summary>
    const float frame = 1f / 60;

    public static void Main()
    {
        Start();
        // Reads commands until standard input ends; each line is handled by Do on its own.
        for (string line; (line = Console.ReadLine()) != null;) Do(line);
    }

    /// <summary>
    /// Registers each scene's builder under its build index, with no scene at index 3, then opens
    /// the loading scene; nothing else is built until a scene is loaded.
    /// </summary>
    public static void Start()
    {
        // The loading script's Loadingimg gets an Image on its own object, so tests can find the
        // bar as the only Image.
        SceneManager.Add(0, "Loading", () => Add<Loading>().Loadingimg = new GameObject("Loadingimg").AddComponent<Image>());
        SceneManager.Add(1, "MainMenu", () =>
        {
            Add<MainMenus>();
            // The MainCamera tag lets Camera.main find this object; the start position (0, 1, -5)
            // puts it 5 units from the origin in the x-z plane, where the new "Bike" target
            // stands.
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.transform.position = new Vector3(0, 1, -5);
            camera.AddComponent<Camera>();
            camera.AddComponent<MouseInput>().Target = new GameObject("Bike").transform;
        });
        SceneManager.Add(2, "ModeSelection", () => Add<ModeSelection>());
        SceneManager.Add(4, "LevelSelectionE", () => Add<LevelSelectionE>());
        SceneManager.Add(5, "LevelSelectionM", () => Add<LevelSelectionM>());
        SceneManager.Add(6, "LevelSelectionD", () => Add<LevelSelectionD>());
        // Levels 1 to 3 become scenes 7 to 9, named scene1 to scene3, and each is built the same
        // way.
        for (int level = 1; level <= 3; level++)
            SceneManager.Add(6 + level, "scene" + level, () =>
            {
                // The Player tag lets scripts find the bike with FindGameObjectWithTag.
                new GameObject("Bike") { tag = "Player" }.AddComponent<Motorbike_Controller>();
                // The field named Controller is left unset for Manager to look up; the object made
                // for Manager is still named "Manager".
                Add<Manager>("Controller").rcm = new GameObject("RaceUI").AddComponent<RaceUI>();
            });
        SceneManager.LoadScene(0);
    }

    // The script on its own object, each GameObject field given an object of that name but the one it looks up.
    static T Add<T>(string lookedUp = null) where T : MonoBehaviour, new()
    {
        // The object is named after the type, for example "MainMenus", and Show prints that name
        // for it.
        var script = new GameObject(typeof(T).Name).AddComponent<T>();
        // DeclaredOnly fills only fields declared on T itself. Each new object joins the current
        // scene's object list, so later lookups by name find it.
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            if (field.FieldType == typeof(GameObject) && field.Name != lookedUp) field.SetValue(script, new GameObject(field.Name));
        return script;
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float value = 0;
        // The first word is the command only when there are exactly two words and the second is a
        // number, or the first is "show". Otherwise the whole trimmed line is used: "wait 2.5"
        // gives "wait" with value 2.5, while "Play" and "wait x" stay whole.
        switch (words.Length == 2 && (float.TryParse(words[1], out value) || words[0] == "show") ? words[0] : line.Trim())
        {
            case "":
                return;
            case "wait":
                // The number of frames is rounded, so 0.1 s gives 6 frames; a wait shorter than
                // half a frame, or a negative one, runs none.
                for (int i = (int)Math.Round(value / frame); i > 0; i--) SceneManager.Frame(frame);
                return;
            case "speed":
                foreach (var bike in SceneManager.components.OfType<Motorbike_Controller>()) bike.currentSpeed = value;
                return;
            case "drag":
                // The axis keeps this value on later frames until another drag sets it, for
                // example "drag 0".
                InputManager.SetAxis("Touchpad", "Mouse X", value);
                return;
            case "finish":
                Motorbike_Controller.reached = true;
                RaceUI.completed = true;
                return;
            case "lose":
                RaceUI.fail = true;
                return;
            case "show":
                // When no type has that name, the line falls through to the button lookup below,
                // which reports it as not known.
                if (Show(words[1])) return;
                break;
        }
        // A button calls that public method of the loaded scene's script within a frame, as Unity's UI does.
        var button = SceneManager.components.FirstOrDefault(c => c.GetType().Assembly == typeof(Loading).Assembly && c.GetType().GetMethod(line, Type.EmptyTypes) != null);
        // The search takes the first component of the game's own assembly that has a public
        // parameterless method with this name, in scene object order.
        if (button == null)
        {
            Console.WriteLine(line + ": not known");
            return;
        }
        // The method runs as the frame's input, after any pending Start and before Update. A level
        // load it requests opens once that frame ends.
        SceneManager.Frame(frame, () => button.GetType().GetMethod(line, Type.EmptyTypes).Invoke(button, null));
    }

    static bool Show(string name)
    {
        // Searches the game's assembly before the engine's, and takes the first type with that
        // simple name.
        var type = new[] { typeof(Loading).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name);
        if (type == null) return false;
        // Instance members are printed once per matching component, prefixed with that component's
        // object name; static members follow under the type name.
        foreach (var component in SceneManager.components.Where(type.IsInstanceOfType))
            Print(component.gameObject.name, component, type.GetMembers(BindingFlags.Public | BindingFlags.Instance));
        Print(name, null, type.GetMembers(BindingFlags.Public | BindingFlags.Static));
        return true;
    }

    static void Print(string owner, object target, MemberInfo[] members)
    {
        // Skips gameObject and transform, which Component declares. Only fields and properties are
        // printed; methods and other members are passed over.
        foreach (var member in members.Where(m => m.DeclaringType != typeof(Component)))
            if (member is FieldInfo field) Console.WriteLine(owner + "." + field.Name + " = " + field.GetValue(target));
            else if (member is PropertyInfo property) Console.WriteLine(owner + "." + property.Name + " = " + property.GetValue(target));
    }
}
