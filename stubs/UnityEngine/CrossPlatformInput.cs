// Stand-in for Unity Standard Assets' CrossPlatformInput: the axes are the ones the host sets.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput;

public static class CrossPlatformInputManager
{
    public static Dictionary<string, float> axes = new();
    public static float GetAxis(string name) => axes.GetValueOrDefault(name);
}
