// Stand-in for the UnityEngine classes that the mod calls; the game's own UnityEngine assemblies replace it there.
// GUI.DrawTexture is the renderer: it records each texture drawn in GUI.Drawn, as GUIUtils.DrawLine does each line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public enum StackTraceLogType
    {
        None,
        ScriptOnly,
        Full
    }

    public static class Application
    {
        private static Dictionary<LogType, StackTraceLogType> stackTraceLogTypes = new Dictionary<LogType, StackTraceLogType>();

        public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType)
        {
            stackTraceLogTypes[logType] = stackTraceType;
        }

        public static StackTraceLogType GetStackTraceLogType(LogType logType)
        {
            StackTraceLogType stackTraceType;
            return stackTraceLogTypes.TryGetValue(logType, out stackTraceType) ? stackTraceType : StackTraceLogType.ScriptOnly;
        }
    }

    public enum EventType
    {
        Layout,
        Repaint
    }

    public class Event
    {
        /// <summary>
        /// Unity sets Event.current only while GUI events are handled and gives null otherwise, but
        /// this stub always keeps one shared instance whose type the caller sets.
        /// </summary>
        public static Event current = new Event();
        public EventType type;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black
        {
            get { return new Color(0f, 0f, 0f, 1f); }
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// In Unity, Screen.width and Screen.height are read-only properties giving the real window
        /// size, but here they are settable fields starting at 1920x1080.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public class Camera
    {
        public float fieldOfView = 60f;
    }

    public class Transform
    {
        public List<object> components = new List<object>();

        public T GetComponent<T>() where T : class
        {
            foreach (object component in components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }
    }

    public class Texture
    {
        public string name;
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Drawing
    {
        public Texture texture;
        public Rect rect;
        public Vector2 start;
        public Vector2 end;
        public Color color;

        public override string ToString()
        {
            string where = texture == null
                ? string.Format("line ({0}, {1}) to ({2}, {3})", start.x, start.y, end.x, end.y)
                : string.Format("{0} at ({1}, {2}) {3}x{4}", texture.name, rect.x, rect.y, rect.width, rect.height);
            return string.Format("{0} in RGBA({1}, {2}, {3}, {4})", where, color.r, color.g, color.b, color.a);
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static List<Drawing> Drawn = new List<Drawing>();

        public static void DrawTexture(Rect position, Texture image)
        {
            Drawn.Add(new Drawing { texture = image, rect = position, color = color });
        }
    }
}
