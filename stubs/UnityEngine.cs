// A plain stand-in for the Unity API (namespace UnityEngine): only the members that the game's
// scripts and the host call. Objects live in the Engine's current scene; what the engine does
// outside the scripts (log lines, URLs, quitting, blits) is printed a line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class
        {
            return gameObject.components.OfType<T>().FirstOrDefault();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag: unlike Unity, it sends no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            // Assigning null throws here, where Unity detaches the object. A new parent also
            // leaves the object in its old parent's child list.
            set
            {
                parentTransform = value;
                value.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class PlayerPrefs
    {
        // Kept in memory: the host's show lists them and tests clear them.
        public static SortedDictionary<string, int> values = new SortedDictionary<string, int>(StringComparer.Ordinal);

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// NextDouble is below 1, so max is never returned. Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
    }

    public class Animation : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Shader shader;
        public SortedDictionary<string, string> properties = new SortedDictionary<string, string>(StringComparer.Ordinal);

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetTexture(string name, Texture value)
        {
            properties[name] = value == null ? "null" : value.name;
        }

        public void SetFloat(string name, float value)
        {
            properties[name] = value.ToString("G7", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            string set = string.Join(" ", mat.properties.Select(p => p.Key + "=" + p.Value));
            Console.WriteLine("blit " + source.name + " -> " + dest.name + " with shader " + mat.shader.name + ": " + set);
        }
    }

    public class AsyncOperation
    {
        public float progress = 0.9f;
        public bool isDone;
        public bool allowSceneActivation = true;
        internal string scene;
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class Header : Attribute
    {
        public Header(string header)
        {
        }
    }
}
