// Stands in for the Unity engine: Object, GameObject, Component and MonoBehaviour, and the scene they live in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only a component is removed, and at once; a GameObject passed here stays in the scene.
        /// Unity destroys both kinds, after the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string name;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        internal Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(gameObject => gameObject.CompareTag(tag)).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }
}
