// The engine's part: builds one scene from the scripts and runs one frame of 0.1 s for each line
// typed, with the digits and P on that line pressed in that frame.
using System;
using System.Collections.Generic;
using UnityEngine;

var music = new GameObject("Music");
var audio = music.AddComponent<AudioSource>();
music.AddComponent<FadeInBkgMusic>();
var agent = new GameObject("Agent").AddComponent<AIPatrol>();
// Set in the scene, as in the inspector: fast enough that a short run loops the route.
agent.speed = 30;
var system = new GameObject("System");
system.AddComponent<timescale>();
system.AddComponent<unhide>();

Player.Send("Awake");
Player.Send("Start");

for (int frame = 1; Console.ReadLine() is string line; frame++)
{
    var keys = new List<KeyCode>();
    foreach (char c in line.ToUpperInvariant())
    {
        if (c >= '0' && c <= '9') keys.Add(KeyCode.Alpha0 + (c - '0'));
        if (c == 'P') keys.Add(KeyCode.P);
    }
    Player.Frame(0.1f, keys.ToArray());
    var p = agent.transform.position;
    Console.WriteLine($"frame {frame}: timeScale {Time.timeScale} volume {audio.volume:F3} cursor {Cursor.visible} position ({p.x:F2}, {p.y:F2}, {p.z:F2}) waypoint {agent.current} of {agent.waypoints.Length}");
}
