using System;
using UnityEngine;

// Does the engine's part of starting the game: builds the scene that the Unity project would hold,
// then runs the frame loop on commands read from standard input, a command a line:
// "click X Y" releases the left mouse button at pixel X, Y (y up from the bottom) and
// "key NAME" releases a KeyCode. Each command is one frame with that input and 99 without, then
// the screen is printed.
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "LevelFileReader")
        {
            loadLevelFileReaderScene();
        }
        else
        {
            loadGameScene();
        }
        Engine.frame();
        Console.Write(Engine.screen());
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            command(line);
            Console.Write(Engine.screen());
        }
    }

    public static void command(string line)
    {
        string[] words = line.Split(' ');
        if (words[0] == "click")
        {
            Input.releaseMouseButton(0, new Vector3(int.Parse(words[1]), int.Parse(words[2]), 0));
        }
        else if (words[0] == "key")
        {
            Input.releaseKey(Enum.Parse<KeyCode>(words[1]));
        }
        for (int i = 0; i < 100 && !Engine.quitting; i++)
        {
            Engine.frame();
        }
    }

    // A camera showing world x and y from -22.5 to 22.5 on a 450x450 screen, so that board column
    // c, row r has its centre at pixel (50c+25, 50r+25); the grid manager with its prefabs.
    public static void loadGameScene()
    {
        GameObject manager = new GameObject("GridManager");
        GridManagerScript grid = manager.AddComponent<GridManagerScript>();

        grid.tile = prefab("Tile", false);
        TileScript tile = grid.tile.AddComponent<TileScript>();
        tile.wallSprite = new Sprite { name = "Wall" };
        tile.tileSprite = new Sprite { name = "Tile" };

        grid.gamePiece = prefab("GamePiece", true);
        GamePieceScript piece = grid.gamePiece.AddComponent<GamePieceScript>();
        piece.gamepieceTypeA = new Sprite { name = "A" };
        piece.gamepieceTypeB = new Sprite { name = "B" };
        piece.gamepieceTypeC = new Sprite { name = "C" };

        grid.destination = prefab("Destination", true);
        grid.destination.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "Destination" };
        grid.destination.AddComponent<DestinationScript>();

        grid.gameFinished = new Texture { name = "GameFinished" };

        Engine.loadScene(mainCamera(), manager);
    }

    public static void loadLevelFileReaderScene()
    {
        GameObject reader = new GameObject("LevelFileReader");
        reader.AddComponent<LevelFileReaderScript>();
        Engine.loadScene(mainCamera(), reader);
    }

    private static GameObject mainCamera()
    {
        Screen.SetResolution(450, 450, false);
        GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
        cameraObject.transform.position = new Vector3(0, 0, -10);
        Camera camera = cameraObject.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 22.5f;
        return cameraObject;
    }

    // A prefab tagged and named as given, with a sprite, a 5x5 collider if asked, and a child
    // holding the debug label.
    private static GameObject prefab(string name, bool collider)
    {
        GameObject prefab = new GameObject(name) { tag = name };
        prefab.AddComponent<SpriteRenderer>();
        if (collider)
        {
            prefab.AddComponent<BoxCollider2D>().size = new Vector2(5, 5);
        }
        GameObject label = new GameObject("Label");
        label.AddComponent<TextMesh>();
        label.AddComponent<MeshRenderer>();
        label.transform.parent = prefab.transform;
        return prefab;
    }
}
