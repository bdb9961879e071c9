// Stand-in for Unity's UnityEngine: vectors, 2D rotations and maths, written from what the game's scripts call.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
    public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new Vector3(0, 1);
    public static Vector3 left => new Vector3(-1, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 d = target - current;
        float m = d.magnitude;
        return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
    }
}

// A rotation about z only, as the 2D game needs.
public struct Quaternion
{
    /// <summary>
    /// Angle in degrees about z only, whereas Unity's Quaternion holds four components and any 3D
    /// rotation.
    /// </summary>
    public float angle;
    public static Quaternion identity => new Quaternion();
    /// <summary>
    /// Keeps only euler.z and drops x and y, where Unity's Euler combines all three axes.
    /// </summary>
    public static Quaternion Euler(Vector3 euler) => new Quaternion { angle = euler.z };

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        double r = q.angle * Math.PI / 180;
        return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
    }
}

public static class Mathf
{
    public const float PI = (float)Math.PI;
    public static float Acos(float f) => (float)Math.Acos(f);
    public static float Cos(float f) => (float)Math.Cos(f);
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Floor(float f) => (float)Math.Floor(f);
    public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
}

public static class Random
{
    static System.Random random = new System.Random();
    public static int Range(int min, int max) => random.Next(min, max);
}
