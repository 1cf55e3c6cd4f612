// Stand-in for Unity's Input, Touch, Camera and Screen. The host sets the pointer: pressed,
// moved and released it is one touch and mouse button 0; a swipe is two touches moving in one
// frame. Screen points map one to one onto world points.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary }

    public struct Touch
    {
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool down;
        static bool wasDown;
        static bool releasedThisFrame;
        static Vector3 pointer;
        static Vector3 lastPointer;
        static Touch[] swipe;

        public static void Press(Vector3 _position)
        {
            pointer = _position;
            down = true;
        }

        public static void Move(Vector3 _position) { pointer = _position; }

        public static void Release()
        {
            if (down) releasedThisFrame = true;
            down = false;
        }

        /// <summary>Two touches that both move by dx to the right during the next frame.</summary>
        public static void Swipe(float _dx)
        {
            Touch touch = new Touch { deltaPosition = new Vector2(_dx, 0), phase = TouchPhase.Moved };
            swipe = new Touch[] { touch, touch };
        }

        internal static void EndFrame()
        {
            wasDown = down;
            releasedThisFrame = false;
            lastPointer = pointer;
            swipe = null;
        }

        public static Vector3 mousePosition { get { return pointer; } }
        public static int touchCount { get { return swipe != null ? swipe.Length : down ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (swipe != null) return swipe[index];
            Vector2 delta = pointer - lastPointer;
            TouchPhase phase = !wasDown ? TouchPhase.Began : delta.x != 0 || delta.y != 0 ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { deltaPosition = delta, phase = phase };
        }

        public static bool GetMouseButton(int button) { return button == 0 && down; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down && !wasDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && (releasedThisFrame || (!down && wasDown)); }
    }

    public class Camera : Behaviour
    {
        static Camera mainCamera;

        public static Camera main
        {
            get
            {
                if (mainCamera == null) mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
                return mainCamera;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }
}
