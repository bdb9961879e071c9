// Stand-in for Unity's UnityEngine: time, input, application, physics 2D, rendering and audio, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Time
{
    public static float time, deltaTime, timeSinceLevelLoad, timeScale = 1f;
}

public enum KeyCode
{
    JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3,
    Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button7 = 357
}

// Joystick buttons only: JoystickButtonN answers for any joystick, Joystick1ButtonN for the first, the only one here.
public static class Input
{
    public static HashSet<int> held = new();
    static HashSet<int> now = new(), before = new();

    internal static void NextFrame()
    {
        before = now;
        now = new HashSet<int>(held);
    }

    static int Button(KeyCode key) => ((int)key - 330) % 20;
    public static bool GetKey(KeyCode key) => now.Contains(Button(key));
    public static bool GetKeyDown(KeyCode key) => GetKey(key) && !before.Contains(Button(key));
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static Dictionary<string, Action> scenes = new();
    public static string loadedLevelName;
    public static bool hasQuit;

    public static void LoadLevel(string name) => Engine.levelToLoad = name;
    public static void Quit() => hasQuit = true;
}

public class Collider2D : Component
{
    public Vector2 size = new Vector2(1, 1);
}

public class BoxCollider2D : Collider2D { }

public class Animator : Component
{
    public string triggers = "";
    /// <summary>
    /// Only appends the name and a space to triggers for the tests to read; no animation state
    /// machine runs, unlike Unity's Animator.
    /// </summary>
    public void SetTrigger(string name) => triggers += name + " ";
}

public class Sprite : Object { }

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public bool flipX;
}

public class TextMesh : Component
{
    public string text;
}

public class Camera : Component
{
    public static Camera main => Engine.scene.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
}

public class AudioClip : Object
{
    public int frequency = AudioSettings.outputSampleRate;
    public float[] data = new float[0];
}

public enum FFTWindow { BlackmanHarris }

public static class AudioSettings
{
    /// <summary>
    /// Fixed at 48000, where Unity reports the output device's rate.
    /// </summary>
    public const int outputSampleRate = 48000;
}

public class AudioSource : Component
{
    public AudioClip clip;
    float startTime;

    /// <summary>
    /// Only records the start time for GetSpectrumData; no sound is played, unlike Unity.
    /// </summary>
    public void Play() => startTime = Time.time;

    // Magnitudes of a plain DFT of 2n samples from the play position, so that n bins span 0 to half the sample rate; the window is ignored.
    public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
    {
        int n = samples.Length, start = (int)((Time.time - startTime) * clip.frequency);
        var cos = Enumerable.Range(0, 2 * n).Select(i => Math.Cos(Math.PI * i / n)).ToArray();
        for (int k = 0; k < n; k++)
        {
            double re = 0, im = 0;
            for (int i = 0, p = start; i < 2 * n; i++, p++)
            {
                if (p >= clip.data.Length) break;
                int phase = k * i % (2 * n);
                re += clip.data[p] * cos[phase];
                im -= clip.data[p] * cos[(phase + 3 * n / 2) % (2 * n)];
            }
            samples[k] = (float)Math.Sqrt(re * re + im * im);
        }
    }
}
