// Stand-in for the Unity engine (UnityEngine), not Unity's code: the value types, assets, statics
// and yield instructions the scripts call. WWW reads http(s) URLs, file:// URLs and plain paths.
using System;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x=x;
            this.y=y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x+b.x, a.y+b.y);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z=0)
        {
            this.x=x;
            this.y=y;
            this.z=z;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x=x;
            this.y=y;
            this.width=width;
            this.height=height;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r=r;
            this.g=g;
            this.b=b;
            this.a=a;
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a+(b-a)*Math.Clamp(t, 0f, 1f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int Abs(int i)
        {
            return Math.Abs(i);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Alpha1=49,
        Alpha2=50,
        Alpha3=51
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keys.Contains(key);
        }
    }

    public static class Application
    {
        // Set by the host before the scene runs
        public static string dataPath { get; set; }
        public static string streamingAssetsPath => dataPath+"/StreamingAssets";
        /// <summary>
        /// Unity reports true when running in the editor, but this stub always gives false.
        /// </summary>
        public static bool isEditor => false;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: "+message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: "+message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Font : Object
    {
    }

    /// <summary>
    /// This stub's texture keeps only a width and a height and no pixels. Unity's Texture2D also
    /// holds pixel data.
    /// </summary>
    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width=width;
            this.height=height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        /// <summary>
        /// This stub ignores rect, pivot and pixelsPerUnit, which Unity uses to cut and place the
        /// sprite. It only keeps the texture and gives an empty name.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { name="", texture=texture };
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds=seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class WWW
    {
        static readonly HttpClient http=new HttpClient();
        readonly Task<byte[]> load;

        public WWW(string url)
        {
            load=Task.Run(() => Read(url));
        }

        static async Task<byte[]> Read(string url)
        {
            if(url.StartsWith("http://")||url.StartsWith("https://"))
            {
                return await http.GetByteArrayAsync(url);
            }
            return File.ReadAllBytes(url.StartsWith("file://")? new Uri(url).LocalPath : url);
        }

        public bool isDone => load.IsCompleted;
        byte[] bytes => load.IsCompletedSuccessfully? load.Result : null;
        public string text => bytes==null? "" : Encoding.UTF8.GetString(bytes);

        // A failed download gives no texture; data that is not an image gives an 8×8 stand-in texture
        public Texture2D texture
        {
            get
            {
                if(bytes==null)
                {
                    return null;
                }
                try
                {
                    ImageResult image=ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha);
                    return new Texture2D(image.Width, image.Height);
                }
                catch(Exception)
                {
                    return new Texture2D(8, 8);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.Networking
{
}
