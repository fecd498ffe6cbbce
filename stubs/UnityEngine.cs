// Stand-in for the Unity engine, not on these machines: what Gameplay.cs and the example call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static float Distance(Vector3 a, Vector3 b) => new System.Numerics.Vector3(a.x - b.x, a.y - b.y, a.z - b.z).Length();

        // Lands on the target itself once it is within the step.
        public static Vector3 MoveTowards(Vector3 a, Vector3 b, float step)
        {
            float d = Distance(a, b), k = step / d;
            return d <= step ? b : new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
        }
    }

    public class Transform
    {
        public Vector3 position;
        public string tag;
        public Transform transform => this;

        public void Translate(Vector3 v) => position = new(position.x + v.x, position.y + v.y, position.z + v.z);
    }

    public class GameObject
    {
        // The loaded scene's objects.
        public static List<GameObject> scene = new();
        public string name;
        public Transform transform = new();
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => scene.Find(o => o.activeSelf && o.name == name);
    }

    public record WaitForSeconds(float seconds);

    public class MonoBehaviour
    {
        List<(float due, IEnumerator routine)> waiting = new();

        // Runs the routine up to its next yield, then keeps it waiting.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((Time.time + ((WaitForSeconds)routine.Current).seconds, routine));
            }
        }

        public void StopAllCoroutines() => waiting.Clear();

        // Called after Update: the routines whose wait is over go on.
        public void RunCoroutines()
        {
            foreach (var w in waiting.FindAll(w => w.due <= Time.time))
            {
                waiting.Remove(w);
                StartCoroutine(w.routine);
            }
        }
    }

    public static class Time
    {
        // 1/64 s adds up exactly in float.
        public const float deltaTime = 1 / 64f;
        public static float time;
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool leftClick;

        public static bool GetMouseButtonDown(int button) => button == 0 && leftClick;
    }

    public record struct Ray(Vector3 origin);

    public record struct RaycastHit(Transform transform);

    // An 800 x 600 pixel screen, 100 to a unit, centred on the origin.
    public class Camera
    {
        public static Camera main = new();

        public Ray ScreenPointToRay(Vector3 p) => new(new((p.x - 400) / 100, (p.y - 300) / 100, 0));
    }

    public static class Physics
    {
        // Rays go along z, and each active object is a unit box.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => GameObject.scene
            .FindAll(o => o.activeSelf && o.transform.position is var p && MathF.Abs(p.x - ray.origin.x) <= 0.5f && MathF.Abs(p.y - ray.origin.y) <= 0.5f)
            .ConvertAll(o => new RaycastHit(o.transform)).ToArray();
    }

    public static class Application
    {
        public static bool quitting;

        public static void Quit() => quitting = true;
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The build scenes, by index.
        public static List<Action> scenes;

        public static void LoadScene(int index)
        {
            GameObject.scene.Clear();
            scenes[index]();
        }
    }
}
