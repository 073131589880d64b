// Stand-in for the Unity engine (UnityEngine), not Unity's code: objects, components and
// transforms with only the members the scripts call, behaving as Unity does where they depend on it.
// The frame loop and the host's input lines are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, null);
        }

        // Copies the object, its children and their components; references inside the copy point at the copies
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map=new Dictionary<Object, Object>();
            GameObject copy=original.Copy(map);
            copy.name=original.name+"(Clone)";
            foreach(Component c in map.Values.OfType<Component>())
            {
                c.Relink(map);
            }
            if(parent!=null)
            {
                copy.transform.SetParent(parent);
            }
            copy.Wake();
            return copy;
        }

        // As in Unity, the object goes at the end of the frame
        public static void Destroy(Object obj)
        {
            // Unlike Unity, a destroyed object is never equal to null here, so a check such as obj
            // == null stays false after the frame has removed it.
            Host.destroying.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components=new List<Component>();
        internal readonly RectTransform rect=new RectTransform();
        internal bool prefab;
        internal bool destroyed;
        bool active=true;
        public string tag="Untagged";

        public GameObject(string name)
        {
            this.name=name;
            Attach(rect);
            Host.objects.Add(this);
        }

        public Transform transform => rect;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active&&!destroyed&&(rect.parent==null||rect.parent.gameObject.activeInHierarchy);
        internal bool inScene => rect.parent==null? !prefab&&!destroyed : rect.parent.gameObject.inScene;

        public void SetActive(bool value)
        {
            // Only Awake can follow here; Unity would also call OnEnable on activation and
            // OnDisable on deactivation, which this stub never does.
            active=value;
            Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c=new T();
            Attach(c);
            Wake();
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject=this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // The object itself and its active descendants, depth first
        public T[] GetComponentsInChildren<T>()
        {
            var found=new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            found.AddRange(components.OfType<T>());
            foreach(Transform child in rect.children)
            {
                if(child.gameObject.activeSelf)
                {
                    child.gameObject.Collect(found);
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            for(Transform t=rect; t!=null; t=t.parent)
            {
                T c=t.gameObject.GetComponent<T>();
                if(c!=null)
                {
                    return c;
                }
            }
            return default;
        }

        // Active scene objects only: prefabs are not in the scene
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag just gives an empty array here, where Unity throws.
            return Host.objects.Where(o => o.tag==tag&&o.inScene&&o.activeInHierarchy).ToArray();
        }

        // Awake, once, for each component that is in the scene and active
        internal void Wake()
        {
            if(!inScene||!activeInHierarchy)
            {
                return;
            }
            foreach(Component c in components.ToArray())
            {
                if(!c.awoken)
                {
                    c.awoken=true;
                    Host.Call(c, "Awake");
                }
            }
            foreach(Transform child in rect.children.ToArray())
            {
                child.gameObject.Wake();
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy=new GameObject(name) { tag=tag, active=active };
            copy.rect.anchoredPosition=rect.anchoredPosition;
            copy.rect.sizeDelta=rect.sizeDelta;
            map[this]=copy;
            map[rect]=copy.rect;
            foreach(Component c in components.Where(c => c!=rect))
            {
                Component k=c.Clone();
                copy.Attach(k);
                map[c]=k;
            }
            foreach(Transform child in rect.children)
            {
                child.gameObject.Copy(map).transform.SetParent(copy.rect);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name=value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        // What the host's `screen` line shows of this component
        internal virtual string Shown()
        {
            return "";
        }

        // A copy for Instantiate: runtime listeners are not copied
        internal virtual Component Clone()
        {
            // A shallow copy: list and array fields stay shared with the original and every
            // private field is copied, whereas Unity's Instantiate gives the clone its own
            // serialized lists and leaves non-serialized fields at their initial values.
            var c=(Component) MemberwiseClone();
            c.awoken=false;
            c.started=false;
            return c;
        }

        internal void Relink(Dictionary<Object, Object> map)
        {
            for(Type t=GetType(); t!=typeof(Component); t=t.BaseType)
            {
                foreach(FieldInfo f in t.GetFields(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly))
                {
                    if(f.GetValue(this) is Object o&&map.TryGetValue(o, out Object copy))
                    {
                        f.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; }=true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs to the first yield now; the host resumes it on later frames
        public void StartCoroutine(IEnumerator routine)
        {
            // The routine is not tied to this behaviour, so unlike in Unity it keeps running after
            // its object is deactivated or destroyed.
            Host.StartCoroutine(routine);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children=new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent=p;
            p?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
