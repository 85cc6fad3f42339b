// Stand-in for the Unity engine's objects (UnityEngine): scene objects, their components and scripts, only what src/ calls.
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

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Only constructs and attaches the component, unlike Unity, where scripts are never
            // built with new and AddComponent runs Awake at once.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // By name, or by a path of names such as "Menu Again/WinOrLose/Win" ending at the object.
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            return scene.Find(o =>
            {
                Transform t = o.transform;
                for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.gameObject.name != names[i])
                        return false;
                return true;
            });
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An unknown tag gives null in this stub, unlike Unity, which throws for a tag not
            // defined in the project.
            return scene.Find(o => o.tag == tag);
        }

        public void SendMessage(string method)
        {
            if (components.ToArray().Count(c => Application.Call(c, method)) == 0)
                Debug.Log("SendMessage " + method + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        protected void Say(string what)
        {
            Debug.Log(gameObject.name + ": " + what);
        }

        // Sets a field, saying what changed; a value set again unchanged says nothing.
        protected void Change<T>(ref T field, T value, string what)
        {
            if (!Equals(field, value))
                Say(what);
            field = value;
        }
    }

    public class Behaviour : Component
    {
        public virtual bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Application.Run(routine);
        }

        public void StartCoroutine_Auto(IEnumerator routine)
        {
            Application.Run(routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        private Vector3 local;
        private Vector3 scale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Adds parent positions only and ignores parent rotation and scale, which Unity also
            // applies.
            get { return parent == null ? local : parent.position + local; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 localPosition
        {
            get { return local; }
            set { Change(ref local, value, "position " + (parent == null ? value : parent.position + value)); }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { Change(ref scale, value, "localScale " + value); }
        }
    }
}
