// Stand-in for the Unity engine, not the engine: vectors, turns about z, Mathf and Random.
using System;
using System.Linq;

namespace UnityEngine {
  public struct Vector2 {
    public float x, y;

    public Vector2(float x, float y) {
      this.x = x;
      this.y = y;
    }

    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
  }

  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

    public void Normalize() {
      float length = magnitude;
      this = length > 1e-5f ? this / length : zero;
    }

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
      Vector3 toTarget = target - current;
      float distance = toTarget.magnitude;
      return distance <= maxDistanceDelta ? target : current + toTarget / distance * maxDistanceDelta;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    public static Vector3 operator /(Vector3 v, float f) => new Vector3(v.x / f, v.y / f, v.z / f);
    // Equal when closer than 1e-5, as in Unity.
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
  }

  // Holds a turn about z only, which is all this 2D game uses.
  public struct Quaternion {
    float angle;

    public Vector3 eulerAngles => new Vector3(0, 0, (angle + 360) % 360);

    public static Quaternion Euler(float x, float y, float z) {
      // x and y are dropped, so only turns about z survive; Unity's Euler keeps all three.
      return new Quaternion { angle = z % 360 };
    }

    public static Quaternion Euler(Vector3 euler) {
      return Euler(euler.x, euler.y, euler.z);
    }

    public static Quaternion Inverse(Quaternion q) {
      return Euler(0, 0, -q.angle);
    }

    // Turns the shorter way round.
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
      float turn = ((b.angle - a.angle) % 360 + 540) % 360 - 180;
      return Euler(0, 0, a.angle + turn * Math.Clamp(t, 0, 1));
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => Euler(0, 0, a.angle + b.angle);

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      float sin = Mathf.Sin(q.angle * Mathf.Deg2Rad), cos = Mathf.Cos(q.angle * Mathf.Deg2Rad);
      return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
    }
  }

  public static class Mathf {
    public const float PI = (float)Math.PI;
    public const float Deg2Rad = PI / 180;
    public const float Rad2Deg = 180 / PI;
    static int[] permutation;

    public static float Round(float f) => (float)Math.Round(f);
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Cos(float f) => (float)Math.Cos(f);
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    public static float Abs(float f) => Math.Abs(f);
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
    public static float Pow(float f, float p) => (float)Math.Pow(f, p);

    // Gradient noise: smooth, 0.5 at whole coordinates, between 0 and 1.
    public static float PerlinNoise(float x, float y) {
      if (permutation == null) {
        var random = new System.Random(0);
        int[] shuffled = Enumerable.Range(0, 256).OrderBy(i => random.Next()).ToArray();
        permutation = shuffled.Concat(shuffled).ToArray();
      }
      int xi = (int)Math.Floor(x) & 255, yi = (int)Math.Floor(y) & 255;
      float xf = x - (float)Math.Floor(x), yf = y - (float)Math.Floor(y);
      float u = Fade(xf), v = Fade(yf);
      float bottom = Lerp(Gradient(permutation[permutation[xi] + yi], xf, yf), Gradient(permutation[permutation[xi + 1] + yi], xf - 1, yf), u);
      float top = Lerp(Gradient(permutation[permutation[xi] + yi + 1], xf, yf - 1), Gradient(permutation[permutation[xi + 1] + yi + 1], xf - 1, yf - 1), u);
      return (Lerp(bottom, top, v) + 1) / 2;
    }

    static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);
    static float Lerp(float a, float b, float t) => a + (b - a) * t;
    static float Gradient(int hash, float x, float y) => ((hash & 1) == 0 ? x : -x) + ((hash & 2) == 0 ? y : -y);
  }

  public static class Random {
    static System.Random random = new System.Random();

    public static float value => (float)random.NextDouble();

    public static void InitState(int seed) {
      random = new System.Random(seed);
    }

    public static float Range(float min, float max) {
      // value lies in [0, 1), so Range never returns max; Unity's value and float Range include
      // their upper end.
      return min + (max - min) * value;
    }
  }
}
