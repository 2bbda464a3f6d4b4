// The start: a console host that does the engine's part. It registers the scenes, loads Menu,
// steps frames, and reads one command a line from standard input:
//   send <object> <method> [arg]   a UI button or event: SendMessage on the active object so named,
//                                  or on the hidden panel under Canvas so named, as a button's click would
//   key <KeyCode>                   the key is released in the next frame
//   move <object> <x> <y> <z>       stands in for the character controller
//   wait <seconds>                  runs the game that long
//   show                            the scene, the active objects under Canvas, the active texts
// It ends at the end of input or when the game calls Application.Quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene("Menu");
        Host.Step();
        string line;
        while (!Host.QuitCalled && (line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            Console.WriteLine("> " + line);
            GameObject target = word.Length > 1 ? GameObject.Find(word[1]) ?? GameObject.Find("Canvas")?.transform.Find(word[1])?.gameObject : null;
            switch (word[0])
            {
                case "send" when target != null && word.Length > 2:
                    target.SendMessage(word[2], word.Length > 3 ? word[3] : null);
                    Host.Step();
                    break;
                case "key" when Enum.TryParse(word.ElementAtOrDefault(1), out KeyCode key):
                    Host.KeyUp(key);
                    Host.Step();
                    break;
                case "move" when target != null && word.Length == 5:
                    float[] p = word.Skip(2).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                    target.transform.position = new Vector3(p[0], p[1], p[2]);
                    Host.Step();
                    break;
                case "wait" when word.Length == 2:
                    Host.Run(float.Parse(word[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("? " + (target == null && word.Length > 1 ? "no object " + word[1] + " active or under Canvas" : "usage: send|key|move|wait|show"));
                    break;
            }
        }
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Host.SceneName);
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas == null) return;
        Transform[] shown = canvas.GetComponentsInChildren<Transform>().Skip(1).ToArray();
        Console.WriteLine("canvas: " + string.Join(", ", shown.Select(t => t.name)));
        foreach (Text text in canvas.GetComponentsInChildren<Text>()) Console.WriteLine("text " + text.name + ": " + text.text);
    }
}
