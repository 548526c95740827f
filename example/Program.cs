/*
 * Reads commands from standard input and drives the menu scene frame by frame. Build creates the
 * scene's components, fills their empty serialized fields by reflection, and runs the first frame.
 * Execute then treats each line as a key press, a timed wait, a state dump or a method call, and
 * ends with one more frame. Add, Wire and Make recurse through field types so that public or
 * SerializeField references get objects, with lists filled to fixed lengths. The loop stops when
 * Engine.HasQuit is set or input ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Gameplay;
using Publish;
using UnityEngine;
using UnityEngine.UI;

// The start: plays the Unity player's part for the menu scene, driven by typed lines.
public static class MenuScene
{
    /// <summary>
    /// Fixed time step passed to every RunFrame after the first; a wait of 1 second runs
    /// Math.Round(1 / 0.02) = 50 frames.
    /// </summary>
    public const float FrameLength = 0.02f;

    public static void Main()
    {
        Build();
        string line;
        // HasQuit is checked before reading, so a quit caused by the last command ends the loop
        // without waiting for another line.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    // The menu scene as the editor saved it, then its first frame.
    public static void Build()
    {
        Engine.Reset();
        var canvasHero = Add<CanvasHero>(hero => hero.thisCanvas = EMenuCanvas.HERO);
        canvasHero.gameObject.SetActive(false);
        // Wire inside Add has already filled buttonUnlock, so it can take an Image here, which
        // lets Show report its sprite and color.
        canvasHero.buttonUnlock.AddComponent<Image>();
        // Assigning listCanvas in setup keeps Wire from replacing it, since Wire only fills lists
        // that are null or empty.
        Add<CanvasController>(controller => controller.listCanvas = new List<MenuCanvas> { canvasHero });
        Add<GameInit>();
        Add<ScreenCover>();
        // Clips are listed in the order error, unlocked, upgraded, so MakeSFXUISound indices 0, 1
        // and 2 play those names.
        Add<SoundManager>(sound => sound.listSFXUISound = new[] { "error", "unlocked", "upgraded" }.Select(clip => new AudioClip { name = clip }).ToList());
        Add<GiftBox>(giftBox => giftBox.url = "https://example.com/advertised-game");
        Add<PlayerHealthBar>();
        Add<ImageLanguageSetter>();
        // Wire fills listHero with nine entries; all but the first are deactivated.
        foreach (var hero in Add<HeroMenuManager>().listHero.Skip(1))
        {
            hero.gameObject.SetActive(false);
        }

        Engine.RunFrame(0);
    }

    // One input line, then one frame.
    public static void Execute(string line)
    {
        // Splits into at most two parts, so the argument keeps its spaces; "wait 1.5" gives
        // ["wait", "1.5"].
        var words = line.Split(' ', 2);
        var argument = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "key":
                // Enum.Parse throws for a missing or unknown key name, and nothing here catches
                // it.
                Engine.PressKey(Enum.Parse<KeyCode>(argument));
                break;
            case "wait":
                for (var i = 0; i < Math.Round(float.Parse(argument) / FrameLength); i++)
                {
                    Engine.RunFrame(FrameLength);
                }
                break;
            case "show":
                Show(argument ?? "");
                break;
            default:
                // Any other first word is a Type.Method target with an optional argument, such as
                // "CanvasController.LoadGameplay".
                Click(words[0], argument);
                break;
        }

        // Every command, including one that finds no button, is followed by one frame.
        Engine.RunFrame(FrameLength);
    }

    /// <summary>
    /// Setup runs before Wire, so the fields it assigns are kept and only the still empty ones are
    /// made.
    /// </summary>
    private static T Add<T>(Action<T> setup = null) where T : MonoBehaviour
    {
        var component = new GameObject(typeof(T).Name).AddComponent<T>();
        setup?.Invoke(component);
        Wire(component, typeof(T).Name);
        return component;
    }

    // Each serialized field still empty gets its own object; plain GameObjects start inactive.
    private static void Wire(object owner, string path)
    {
        foreach (var field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            var value = field.GetValue(owner);
            // Only public or [SerializeField] fields are filled, and a list counts as empty at
            // zero items; value-type fields are never null, so they keep their values.
            if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && (value == null || value is IList { Count: 0 }))
            {
                field.SetValue(owner, Make(field.FieldType, path + "/" + field.Name));
            }
        }
    }

    private static object Make(Type type, string path)
    {
        if (type == typeof(GameObject))
        {
            // A bare GameObject becomes inactive and is named by its path, the owner and field
            // names joined by slashes.
            var gameObject = new GameObject(path);
            gameObject.SetActive(false);
            return gameObject;
        }

        if (typeof(Component).IsAssignableFrom(type))
        {
            // Each component gets its own new GameObject; a MonoBehaviour is wired in turn, which
            // recurses through its own fields.
            var component = new GameObject(path).AddComponent(type);
            if (component is MonoBehaviour)
            {
                Wire(component, path);
            }

            return component;
        }

        // Sprites and clips become bare assets named by path, so Show prints that path as a sprite
        // name.
        if (type == typeof(Sprite) || type == typeof(AudioClip))
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = path;
            return asset;
        }

        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            var list = (IList)Activator.CreateInstance(type);
            // A list whose path ends in listSkillInfo gets four items, the same count as
            // CharacterData.LevelSkill and MainCharacterData.ListSkill; any other list gets nine,
            // each named by the path, a space and its index, such as "listSkillInfo 3".
            for (var i = 0; i < (path.EndsWith("listSkillInfo") ? 4 : 9); i++)
            {
                list.Add(Make(type.GetGenericArguments()[0], path + " " + i));
            }
            return list;
        }

        // Only [Serializable] classes from GameInit's assembly are built and wired.
        if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == typeof(GameInit).Assembly)
        {
            var serializable = Activator.CreateInstance(type);
            Wire(serializable, path);
            return serializable;
        }

        // Strings and other framework types are left null.
        return null;
    }

    // A click on a button wired to that public method of the scene's component, or of a game service.
    private static void Click(string target, string argument)
    {
        // The first dot-separated part names the type and the last names the method; with no dot,
        // one word serves as both.
        var names = target.Split('.');
        var type = GameType(names[0]);
        // A live component of exactly that type comes first; otherwise a static field named
        // Instance is read.
        var owner = Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType() == type)
                    ?? type?.GetField("Instance")?.GetValue(null);
        // The method is picked by name and by parameter count, one when an argument was given and
        // none otherwise; the first match wins.
        var method = owner?.GetType().GetMethods().FirstOrDefault(m => m.Name == names[^1] && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (method == null)
        {
            Console.WriteLine("No button for " + target);
            return;
        }

        // Only the method name is compared, so ReceiveResult is refused on any owner.
        if (method.Name == nameof(IAPOrder.ReceiveResult))
        {
            Console.WriteLine("Refused: a purchase result comes only from the store");
            return;
        }

        object[] arguments = null;
        // For a generic method such as Dispatch<T>, the argument names the type argument, and a
        // default-constructed instance of it becomes the only parameter.
        if (method.IsGenericMethodDefinition)
        {
            var eventType = GameType(argument);
            method = method.MakeGenericMethod(eventType);
            arguments = new[] { Activator.CreateInstance(eventType) };
        }
        else if (argument != null)
        {
            var parameterType = method.GetParameters()[0].ParameterType;
            // Enums parse by name, so "CanvasController.InvokeSpecifyCanvas HERO" passes
            // EMenuCanvas.HERO; other types go through Convert.ChangeType, for example "3" to int.
            arguments = new[] { parameterType.IsEnum ? Enum.Parse(parameterType, argument) : Convert.ChangeType(argument, parameterType) };
        }

        // A method returning IEnumerator, such as CanvasQuest.UpdateSpecificQuestStatus, is
        // started as a coroutine on its owner.
        if (method.Invoke(owner, arguments) is IEnumerator routine)
        {
            ((MonoBehaviour)owner).StartCoroutine(routine);
        }
    }

    private static Type GameType(string name)
    {
        // Matches by short name only; when two types share a name, the first one returned is used.
        return typeof(GameInit).Assembly.GetTypes().FirstOrDefault(t => t.Name == name);
    }

    private static void Show(string text)
    {
        // Matching is a case-insensitive substring match on object names.
        foreach (var gameObject in Engine.Objects.Where(o => o.name.Contains(text, StringComparison.OrdinalIgnoreCase)))
        {
            var image = gameObject.GetComponent<Image>();
            Console.WriteLine($"{gameObject.name}: {(gameObject.activeSelf ? "active" : "inactive")}"
                              + (gameObject.GetComponent<Text>() is Text uiText ? $" text \"{uiText.text}\"" : "")
                              + (image != null ? $" sprite {image.sprite?.name ?? "none"} color {image.color}" : "")
                              + (gameObject.GetComponent<RectTransform>() is RectTransform rect ? $" at {rect.anchoredPosition3D}" : ""));
        }
    }
}
