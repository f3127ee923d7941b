// Stand-in for the Unity engine: input, the log and the application, with only the members that
// the game's scripts and the start call. The start sets the input for the next frame.
namespace UnityEngine
{
    public enum KeyCode
    {
        Alpha0,
        Alpha1,
        Alpha2,
        Alpha3
    }

    public static class Input
    {
        private static KeyCode? keyUp;
        private static int mouseButtonUp = -1;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyUp(KeyCode key)
        {
            return keyUp == key;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseButtonUp == button;
        }

        public static void releaseKey(KeyCode key)
        {
            keyUp = key;
        }

        public static void releaseMouseButton(int button, Vector3 position)
        {
            mouseButtonUp = button;
            mousePosition = position;
        }

        internal static void clear()
        {
            keyUp = null;
            mouseButtonUp = -1;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            System.Console.WriteLine("ERROR: " + message);
        }
    }

    public static class Application
    {
        // The run ends after the current frame.
        public static void Quit()
        {
            Engine.quitting = true;
        }
    }
}
