// A plain stand-in for the Unity engine (not Unity itself): input, time, screen, physics queries,
// log, device and GUI calls, only the members the game calls. The host sets the input and time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        public static readonly HashSet<string> keys = new HashSet<string>();
        public static readonly HashSet<string> keysDown = new HashSet<string>();
        public static readonly HashSet<string> keysUp = new HashSet<string>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        public static bool GetKey(string strName)
        {
            return keys.Contains(strName);
        }

        public static bool GetKeyDown(string strName)
        {
            return keysDown.Contains(strName);
        }

        public static bool GetKeyUp(string strName)
        {
            return keysUp.Contains(strName);
        }

        public static bool GetMouseButtonDown(int intButton)
        {
            return mouseButtonsDown.Contains(intButton);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Screen
    {
        /// <summary>
        /// This stub has a fixed 480 by 800 screen, where Unity reports the real display size.
        /// </summary>
        public static int width = 480;
        public static int height = 800;
    }

    public static class Application
    {
        public static bool quitCalled;

        public static void Quit()
        {
            // Here Quit only sets quitCalled, which the host's loops check, and logs a line; in
            // Unity, Quit closes a built player.
            quitCalled = true;
            Debug.Log("Application.Quit called");
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active object with a renderer whose bounds hold the ray's x and y, ahead of
        /// the ray's start along +z.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float fltNearest = float.MaxValue;
            foreach (GameObject gob in GameObject.sceneObjects)
            {
                if (!gob.activeInHierarchy || !gob.renderer)
                {
                    continue;
                }
                Bounds objBounds = gob.renderer.bounds;
                float fltNear = objBounds.center.z - objBounds.size.z / 2 - ray.origin.z;
                // Unlike Unity, which tests colliders along the ray's direction, this stub ignores
                // the direction and tests renderer boxes along +z.
                if (Math.Abs(ray.origin.x - objBounds.center.x) <= objBounds.size.x / 2 && Math.Abs(ray.origin.y - objBounds.center.y) <= objBounds.size.y / 2 && fltNear + objBounds.size.z >= 0 && fltNear < fltNearest)
                {
                    fltNearest = fltNear;
                    hitInfo.transform = gob.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float fltSeconds)
        {
            seconds = fltSeconds;
        }
    }

    public static class Debug
    {
        public static void Log(object objMessage)
        {
            Console.WriteLine(objMessage);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Handheld.Vibrate called");
        }
    }

    public static class GUI
    {
        /// <summary>
        /// The labels drawn this frame; the host clears it before OnGUI.
        /// </summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect rctPosition, string strText)
        {
            // Here a label is only recorded and its rectangle is ignored; Unity draws it on
            // screen.
            labels.Add(strText);
        }
    }
}
