// The Unity player's part: gives the engine stand-in the build's scenes (Scenes.cs), loads scene 0
// and runs frames as the commands read from standard input say, one a line:
//   wait S                        run S seconds of game time
//   press KEY                     that KeyCode is down in the next frame
//   call TARGET MEMBER [VALUE]    as a UI button's On Click does (TARGET: an object or a class)
//   touch TRIGGER OTHER           OTHER enters TRIGGER's collider
//   show                          the scene and what each active object shows
// With a file name as argument, PlayerPrefs is read from that file and written to it on Save and quit.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length > 0) PlayerPrefs.UseFile(args[0]);
        Scenes.Register();
        Engine.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
        // The player saves PlayerPrefs when it quits.
        PlayerPrefs.Save();
    }

    static void Run(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                for (int frames = (int)Math.Round(double.Parse(words[1]) * 60); frames > 0; frames--) Engine.Frame();
                break;
            case "press":
                Engine.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "call":
                Call(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "touch":
                Find(words[1]).SendMessage("OnTriggerEnter", Find(words[2]).GetComponent<Collider>());
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Error: unknown command " + words[0]);
                break;
        }
    }

    static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
    }

    // An object's component that has the member, else a game class: its static member or its Instance's.
    static void Call(string target, string member, string value)
    {
        object instance = Engine.objects.FirstOrDefault(o => o.name == target)?.GetComponents<Component>()
            .FirstOrDefault(c => c.GetType().GetMember(member, Members).Length > 0);
        Type type = instance?.GetType() ?? typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == target)
            ?? throw new ArgumentException("no object or class " + target);
        instance ??= type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null);

        MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == member);
        PropertyInfo property = type.GetProperty(member, Members);
        FieldInfo field = type.GetField(member, Members);
        if (method != null)
        {
            object[] arguments = method.GetParameters()
                .Select((p, i) => i == 0 && value != null ? Parse(value, p.ParameterType) : p.DefaultValue).ToArray();
            object result = method.Invoke(method.IsStatic ? null : instance, arguments);
            if (method.ReturnType != typeof(void)) Print(result);
        }
        else if (property != null && value != null) property.SetValue(instance, Parse(value, property.PropertyType));
        else if (property != null) Print(property.GetValue(instance));
        else if (field != null && value != null) field.SetValue(instance, Parse(value, field.FieldType));
        else if (field != null) Print(field.GetValue(instance));
        else throw new ArgumentException(target + " has no member " + member);
    }

    static object Parse(string value, Type type)
    {
        return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type);
    }

    static void Print(object value)
    {
        Console.WriteLine(value is IEnumerable list && !(value is string) ? string.Join(" ", list.Cast<object>()) : value);
    }

    static void Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine("scene " + scene.buildIndex + " " + scene.name);
        foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
        {
            Vector3 p = o.transform.position, r = o.transform.rotation.eulerAngles;
            string line = $"{o.name} ({p.x:0.##}, {p.y:0.##}, {p.z:0.##}) ({r.x:0.#}, {r.y:0.#}, {r.z:0.#})";
            Text text = o.GetComponent<Text>();
            if (text != null) line += " text \"" + text.text.Replace("\n", " / ") + "\"";
            Image image = o.GetComponent<Image>();
            if (image != null) line += $" sprite {image.sprite?.name ?? "none"} alpha {image.color.a:0.##} fill {image.fillAmount:0.##}";
            MeshRenderer renderer = o.GetComponent<MeshRenderer>();
            if (renderer != null) line += " texture " + (renderer.material.mainTexture?.name ?? "none");
            Console.WriteLine(line);
        }
    }
}
