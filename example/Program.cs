// The host's part: Unity would load the scenes, pass on the player's keys and draw the screen. Here each
// line of standard input is a command, and the screen is printed as one line after it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

var keys = new Dictionary<string, KeyCode> {
    ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow,
    ["fire"] = KeyCode.LeftControl, ["special"] = KeyCode.LeftAlt, ["esc"] = KeyCode.Escape,
};
bool quit = false;
Application.quitting += () => quit = true;
Scenes.Register();
SceneManager.LoadScene("Start Menu");
Console.WriteLine(Show());
for (string line; !quit && (line = Console.ReadLine()) != null;) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length >= 3 && words[0] == "click" && GameObject.Find(string.Join(' ', words[1..^1])) is GameObject target && target) {
        // A button acts inside a frame.
        target.SendMessage(words[^1]);
        Engine.Frame();
    } else if (words.Length > 0 && int.TryParse(words[0], out int frames) && words.Skip(1).All(keys.ContainsKey)) {
        for (int i = 0; i < frames && !quit; i++) {
            Input.held.Clear();
            // Escape goes down on the first frame only.
            Input.held.UnionWith(words.Skip(1).Where(word => word != "esc" || i == 0).Select(word => keys[word]));
            Engine.Frame();
        }
    } else {
        Console.WriteLine("commands: N [left|right|up|down|fire|special|esc]...  or  click OBJECT METHOD (an active object)");
        continue;
    }
    Console.WriteLine(Show());
}
if (quit) { Console.WriteLine("Application.Quit"); }

static string Show() {
    var parts = new List<string> { $"t={Time.time:F2}", SceneManager.GetActiveScene().name };
    GameObject player = GameObject.FindWithTag("Player");
    if (player) { parts.Add("Player " + (Vector2)player.transform.position); }
    parts.AddRange(Object.FindObjectsOfType<Text>().Select(text => $"{text.gameObject.name} \"{text.text}\""));
    parts.AddRange(Object.FindObjectsOfType<Slider>().Select(slider => $"{slider.gameObject.name} {slider.value:F1}"));
    parts.Add(string.Join(", ", Object.FindObjectsOfType<Transform>().GroupBy(t => t.gameObject.name).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)));
    return string.Join(" | ", parts);
}
