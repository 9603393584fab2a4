// The start: does the engine's part. It registers the scenes, loads scene 0, then reads commands from
// standard input, one a line: wait N, click X Y, hold N, pause, look, quit.
using System;
using System.Linq;
using UnityEngine;

Scenes.Register();
Engine.Load(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    switch (words[0])
    {
        case "wait":
            Engine.Run(int.Parse(words[1]));
            break;
        case "click":
            Engine.Press(int.Parse(words[1]), int.Parse(words[2]), 1);
            break;
        case "hold":
            // The top left corner holds no button on any screen.
            Engine.Press(20, 20, int.Parse(words[1]));
            break;
        case "pause":
            Engine.SendToAll("OnApplicationPause", true);
            Engine.Step();
            break;
        case "look":
            Look();
            break;
        case "quit":
            return;
        default:
            Console.WriteLine("commands: wait N, click X Y, hold N, pause, look, quit");
            break;
    }
}

static void Look()
{
    foreach (GuiItem item in Engine.Drawn)
    {
        Rect r = item.Rect;
        Console.WriteLine("{0} \"{1}\" at {2},{3} size {4}x{5}{6}", item.Button ? "button" : "label", item.Text,
            r.x, r.y, r.width, r.height, item.Enabled ? "" : " (disabled)");
    }
    foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        Console.WriteLine("object {0} at {1:0.00}, {2:0.00}", o.name, o.transform.position.x, o.transform.position.y);
}
