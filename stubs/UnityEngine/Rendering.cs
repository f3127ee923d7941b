// Stand-in for the Unity engine: renderers, art, the camera, the screen and GUI, with only the
// members that the game's scripts and the start call. Nothing is drawn but the Engine's text screen.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingLayerID;
        public int sortingOrder;
        // Each renderer has its own material; Instantiate gives each copy a new one.
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    // Art stands as a named placeholder with no pixels.
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        public static Color blue
        {
            get { return new Color(0, 0, 1, 1); }
        }

        public static Color yellow
        {
            get { return new Color(1, 1, 0, 1); }
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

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
        public static int width { get; private set; }
        public static int height { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    // An orthographic camera: orthographicSize is half the world height that the screen shows.
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize;

        public static Camera main
        {
            get
            {
                GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");
                return cameras.Length > 0 ? cameras[0].GetComponent<Camera>() : null;
            }
        }

        private float pixelsPerUnit
        {
            get { return Screen.height / 2f / orthographicSize; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) / pixelsPerUnit,
                centre.y + (position.y - Screen.height / 2f) / pixelsPerUnit,
                centre.z + position.z);
        }

        internal Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - centre.x) * pixelsPerUnit,
                Screen.height / 2f + (position.y - centre.y) * pixelsPerUnit,
                position.z - centre.z);
        }
    }

    // What GUI draws in a frame is kept as text for the Engine's screen.
    public static class GUI
    {
        public static Color color = Color.white;

        public static void Label(Rect position, string text)
        {
            Engine.guiOutput.Add(text);
        }

        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
        {
            Engine.guiOutput.Add(image.name);
        }
    }
}
