// Plays Unity's part: loads "Menu", then runs frames a line of input at a time, `<frames> [held buttons…] [H=<x>] [V=<y>]`, and reports what the game shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

// Keeps H=, V= and the printed numbers on a dot decimal mark, whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
// Only queues the menu; the menu is built by the first Step.
Application.LoadLevel("Menu");
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    // Held buttons are replaced on each line, so a button must be listed on every line it stays
    // down; the H and V axes keep their last value until set again.
    Input.held.Clear();
    foreach (var word in words.Skip(1))
        if (word.StartsWith("H=")) CrossPlatformInputManager.axes["Horizontal"] = float.Parse(word[2..]);
        else if (word.StartsWith("V=")) CrossPlatformInputManager.axes["Vertical"] = float.Parse(word[2..]);
        else Input.held.Add(int.Parse(word));
    // "3 0 H=1" runs three frames with button 0 held and the horizontal axis at 1, and stops early
    // if the game quits.
    for (int frame = int.Parse(words[0]); frame > 0 && !Application.hasQuit; frame--) Engine.Step();
    var ui = Scenes.Find<UIBPM>();
    var player = Scenes.Find<Player>();
    Console.WriteLine($"t={Time.time:0.00} scene={Application.loadedLevelName}"
        + (ui != null ? $" [{ui.score.text}] [{ui.lifeMesh.text}]" : "")
        + (player != null ? $" sprite={player.perso.GetComponent<SpriteRenderer>().sprite.name}" : "")
        + string.Concat(Engine.scene.Select(g => $" {g.name}({g.transform.position.x:0.0},{g.transform.position.y:0.0})")));
}
