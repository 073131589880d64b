// Stand-in for the Unity host program, not Unity's code: the frame loop (Start, Update, coroutines,
// destroys, quit) and the input lines read from standard input while frames keep running:
//   Alpha1 | Alpha2 | Alpha3          that key is down for one frame
//   click ADDRESS                     selects the object and runs its Button's onClick
//   drag ADDRESS DX DY                begin-drag, drag, end-drag to the nearest handlers at or above ADDRESS
//   send ADDRESS METHOD               Unity's SendMessage
//   screen                            every active object, with what would be drawn of it
// An ADDRESS is the path of names from the root, with #N for the N-th sibling of the same name.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects=new List<GameObject>();
        internal static readonly List<Object> destroying=new List<Object>();
        internal static readonly HashSet<KeyCode> keys=new HashSet<KeyCode>();
        static readonly List<Routine> routines=new List<Routine>();
        static readonly ConcurrentQueue<Action> posted=new ConcurrentQueue<Action>();
        static int frame;

        class Routine
        {
            public IEnumerator steps;
            public int frame;
            public float until;
        }

        // An asset, as the inspector hands it in: not in the scene, never woken or updated
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab=true };
        }

        // Runs the action on the main thread at the start of the next frame
        public static void Post(Action action)
        {
            posted.Enqueue(action);
        }

        internal static void StartCoroutine(IEnumerator steps)
        {
            var r=new Routine { steps=steps };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            try
            {
                if(r.steps.MoveNext())
                {
                    r.frame=frame;
                    if(r.steps.Current is WaitForSeconds w)
                    {
                        r.until=Time.time+w.seconds;
                    }
                    return;
                }
            }
            catch(Exception e)
            {
                Debug.LogError(e);
            }
            routines.Remove(r);
        }

        static bool Ready(Routine r, bool endOfFrame)
        {
            object wait=r.steps.Current;
            if(endOfFrame||wait is WaitForEndOfFrame)
            {
                return endOfFrame&&wait is WaitForEndOfFrame;
            }
            if(r.frame==frame)
            {
                return false;
            }
            if(wait is WaitForSeconds)
            {
                return Time.time>=r.until;
            }
            // Any other yielded value, a nested IEnumerator included, resumes on the next frame;
            // Unity would first wait for the nested routine to finish.
            return !(wait is WWW www)||www.isDone;
        }

        internal static void Call(Component c, string method)
        {
            MethodInfo m=c.GetType().GetMethod(method, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                // A message declared to return IEnumerator is only created here and its body never
                // runs, while Unity runs such a Start as a coroutine.
                m?.Invoke(c, null);
            }
            catch(TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static List<Behaviour> Live()
        {
            return objects.SelectMany(o => o.components).OfType<Behaviour>().Where(Running).ToList();
        }

        static bool Running(Behaviour b)
        {
            return b.enabled&&b.gameObject.inScene&&b.gameObject.activeInHierarchy;
        }

        // One frame: main-thread callbacks, Start, Update, coroutines, destroys, end of frame
        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime=deltaTime;
            Time.time+=deltaTime;
            while(posted.TryDequeue(out Action action))
            {
                try
                {
                    action();
                }
                catch(Exception e)
                {
                    Debug.LogError(e);
                }
            }
            // This frame has no FixedUpdate, LateUpdate or OnEnable, all of which Unity would
            // call.
            List<Behaviour> live=Live();
            foreach(Behaviour b in live.Where(b => !b.started&&Running(b)))
            {
                b.started=true;
                Call(b, "Start");
            }
            foreach(Behaviour b in live.Where(b => b.started&&Running(b)))
            {
                Call(b, "Update");
            }
            foreach(Routine r in routines.Where(r => Ready(r, false)).ToList())
            {
                Resume(r);
            }
            foreach(Object o in destroying.ToList())
            {
                // Neither this nor Quit sends OnDestroy, which Unity calls on each destroyed
                // behaviour.
                Remove(o);
            }
            destroying.Clear();
            foreach(Routine r in routines.Where(r => Ready(r, true)).ToList())
            {
                Resume(r);
            }
            keys.Clear();
        }

        static void Remove(Object o)
        {
            if(o is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            ((GameObject) o).transform.SetParent(null);
            Forget((GameObject) o);
        }

        static void Forget(GameObject g)
        {
            g.destroyed=true;
            objects.Remove(g);
            foreach(Transform child in g.rect.children)
            {
                Forget(child.gameObject);
            }
        }

        // OnApplicationQuit then OnDisable, then the scene is gone
        public static void Quit()
        {
            List<Behaviour> live=Live();
            live.ForEach(b => Call(b, "OnApplicationQuit"));
            live.ForEach(b => Call(b, "OnDisable"));
            objects.Clear();
            destroying.Clear();
            routines.Clear();
            keys.Clear();
            posted.Clear();
            Time.time=0;
        }

        // Frames at about 30 a second, one input line a frame; end of input quits
        public static void Run(TextReader input)
        {
            var lines=new BlockingCollection<string>();
            new Thread(() =>
            {
                string l;
                while((l=input.ReadLine())!=null)
                {
                    lines.Add(l);
                }
                lines.CompleteAdding();
            }) { IsBackground=true }.Start();
            var clock=Stopwatch.StartNew();
            double last=0;
            while(true)
            {
                if(lines.TryTake(out string line))
                {
                    Command(line);
                }
                else if(lines.IsCompleted)
                {
                    break;
                }
                Thread.Sleep(33);
                double now=clock.Elapsed.TotalSeconds;
                Step((float) (now-last));
                last=now;
            }
            Quit();
        }

        public static void Command(string line)
        {
            string[] w=line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if(w.Length==0)
                {
                    return;
                }
                if(w[0]=="screen")
                {
                    foreach(GameObject root in objects.Where(o => o.transform.parent==null&&o.inScene).ToList())
                    {
                        Show(root);
                    }
                }
                else if(w[0]=="click")
                {
                    GameObject g=Find(w[1]);
                    EventSystem.current.currentSelectedGameObject=g;
                    g.GetComponent<Button>().onClick.Invoke();
                }
                else if(w[0]=="drag")
                {
                    GameObject g=Find(w[1]);
                    var e=new PointerEventData { delta=new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture)) };
                    Send<IBeginDragHandler>(g, h => h.OnBeginDrag(e));
                    Send<IDragHandler>(g, h => h.OnDrag(e));
                    Send<IEndDragHandler>(g, h => h.OnEndDrag(e));
                }
                else if(w[0]=="send")
                {
                    GameObject g=Find(w[1]);
                    // Components without such a method are skipped silently and methods with
                    // parameters are never found, whereas Unity's SendMessage logs an error when
                    // no receiver exists and can pass an argument.
                    g.components.ToList().ForEach(c => Call(c, w[2]));
                }
                else if(Enum.TryParse(w[0], out KeyCode key))
                {
                    keys.Add(key);
                }
                else
                {
                    Debug.LogWarning("unknown input line: "+line);
                }
            }
            catch(Exception e)
            {
                Debug.LogError(line+": "+e.Message);
            }
        }

        // Sent to every handler on the nearest object at or above g that has an enabled one
        static void Send<T>(GameObject g, Action<T> call)
        {
            for(Transform t=g.transform; t!=null; t=t.parent)
            {
                List<T> handlers=t.gameObject.components.OfType<T>().Where(h => !(h is Behaviour b)||b.enabled).ToList();
                if(handlers.Count>0)
                {
                    handlers.ForEach(call);
                    return;
                }
            }
        }

        static string Address(GameObject g)
        {
            Transform parent=g.transform.parent;
            IEnumerable<GameObject> siblings=parent==null? objects.Where(o => o.transform.parent==null) : parent.children.Select(c => c.gameObject);
            int n=siblings.Where(s => s.name==g.name).ToList().IndexOf(g);
            string part=n>0? g.name+"#"+n : g.name;
            return parent==null? part : Address(parent.gameObject)+"/"+part;
        }

        static GameObject Find(string address)
        {
            return objects.FirstOrDefault(o => o.inScene&&o.activeInHierarchy&&Address(o)==address) ?? throw new ArgumentException("no active object at "+address);
        }

        static void Show(GameObject g)
        {
            if(!g.activeSelf)
            {
                return;
            }
            Console.WriteLine(Address(g)+" pos="+g.rect.anchoredPosition+" size="+g.rect.sizeDelta+string.Concat(g.components.Select(c => c.Shown())));
            foreach(Transform child in g.rect.children.ToList())
            {
                Show(child.gameObject);
            }
        }
    }
}
