/*
 * Runs a falling-piece puzzle on a 9 by 9 board. loadLevel turns a level text file into slot codes
 * in boardSlots plus wall tiles and piece objects, and Update then drives a turn cycle. While
 * waiting on a move, clicking a piece spawns destination markers along its row, and clicking a
 * marker sends that piece sliding there. Pieces then glide, fall one row per frame and, on
 * landing, destroy same-type neighbours. boardSlots and each piece's own board position describe
 * the same occupancy, so every move updates both. Once nothing moves, a board holding only dead
 * pieces advances the level.
 */
using UnityEngine;
using System.IO;

// Controls the overall level structure (number of slots, allowable positions).
// Right now we have a static-only 9x9 grid array.
public class GridManagerScript : MonoBehaviour {

    /// <summary>
    /// LOADING_LEVEL only holds while loadLevel runs, since loadLevel ends by switching to
    /// WAITING_ON_MOVE; Update has no branch for it.
    /// </summary>
    private enum eGameState
    {
        WAITING_ON_MOVE,
        MOVING_PIECES,
        LOADING_LEVEL,
        GAME_FINISHED
    }

    public GameObject tile;
    public GameObject gamePiece;
    public GameObject destination;
    public Texture gameFinished;

    /// <summary>
    /// Codes stored in boardSlots. The falling and destination checks only compare against VACANT,
    /// so a wall and a piece block movement alike.
    /// </summary>
    public static int BOARD_SLOT_VACANT = 0;
    public static int BOARD_SLOT_WALL = 1;
    public static int BOARD_SLOT_GAMEPIECE = 2;

    // Level file entries
    public static char LVL_VACANT = '-';
    public static char LVL_WALL = 'X';
    /// <summary>
    /// loadLevel does not handle 'U' or 'Z'. A new piece holds 'U' until loadLevel sets its real
    /// type, and killGamePiece sets 'Z', which getGamepieceAtBoardPosition skips.
    /// </summary>
    public static char LVL_GAMEPIECE_TYPE_UNDEFINED = 'U';
    public static char LVL_GAMEPIECE_TYPE_DEAD = 'Z';
    public static char LVL_GAMEPIECE_TYPE_A = 'A';
    public static char LVL_GAMEPIECE_TYPE_B = 'B';
    public static char LVL_GAMEPIECE_TYPE_C = 'C';

    /// <summary>
    /// With boardSize 9 and tileSize 5, integer division gives -9 / 2 = -4. Slot (0,0) therefore
    /// sits at world (-20,-20) and slot (8,8) at (20,20), centring the grid on the origin.
    /// </summary>
    private Vector2 bottomLeftBoardPosition;

    /// <summary>
    /// Filled once per load by tag search. Killed pieces stay in it because they are hidden rather
    /// than destroyed, which is why loops over it check for DEAD.
    /// </summary>
    private GameObject[] gamePieces;
    private GameObject selectedGamePiece;

    private float tileSize = 5;
    private int boardSize = 9;
    /// <summary>
    /// Indexed [x, y] with y = 0 the bottom row; holds the slot codes above.
    /// </summary>
    private int[,] boardSlots;

    private eGameState currentGameState;

    /// <summary>
    /// Zero-based index into levelFilenames; OnGUI shows it plus one.
    /// </summary>
    private int currentLevel;
    private int levelCount = 3;
    private string[] levelFilenames;

	void Awake () {
        // Slot 0,0 is the bottom-left, i.e. staggering the x gives us horizontal
        // positions, and staggering the y gives us vertical ones.

        bottomLeftBoardPosition = new Vector2(((-boardSize / 2) * tileSize), ((-boardSize / 2) * tileSize));
        boardSlots = new int[boardSize, boardSize];

        // Instantiate the array for level files
        levelFilenames = new string[levelCount];
        levelFilenames[0] = "level1.txt";
        levelFilenames[1] = "level2.txt";
        levelFilenames[2] = "level3.txt";

        currentGameState = eGameState.LOADING_LEVEL;

        // currentLevel is still 0 here, so the first file loads during Awake, before any Update.
        loadLevel(levelFilenames[currentLevel]);
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Check debug keys
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            // The number keys reload a level file without changing currentLevel. The on-screen
            // level number and the level loaded after a win still follow currentLevel.
            loadLevel(levelFilenames[0]);
        }
        if (Input.GetKeyUp(KeyCode.Alpha2))
        {
            loadLevel(levelFilenames[1]);
        }
        if (Input.GetKeyUp(KeyCode.Alpha3))
        {
            loadLevel(levelFilenames[2]);
        }

        // Winner!
        if (Input.GetKeyUp(KeyCode.Alpha0))
        {
            // Forces the finished screen; the next left click then quits.
            currentGameState = eGameState.GAME_FINISHED;
        }

        // Player-led state
        if (currentGameState == eGameState.WAITING_ON_MOVE)
        {
            if (Input.GetMouseButtonUp(0) )
            {
                // Convert mouse coords to 3D, need to make a 2d vector (infront of the camera)
                Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Drops z so the 2D raycast tests the clicked point in the board plane.
                Vector2 mpVector = new Vector2(mp.x, mp.y);

                // Fire a raycast out to see if we hit something interactive
                RaycastHit2D hit = Physics2D.Raycast(mpVector, Vector2.zero, 0);

                // A zero direction and zero distance make the raycast a point test. hit converts
                // to true only when a collider covers the point.
                if (hit)
                {
                    if (hit.collider.gameObject.CompareTag("GamePiece"))
                    {
                        // Dead pieces have their colliders turned off; this check also stops the
                        // player picking a hidden piece.
                        if ( hit.collider.gameObject.GetComponent<GamePieceScript>().getCurrentState() != GamePieceScript.eGamePieceState.DEAD )
                        {
                            // Selected a game piece

                            // Deselect all the others
                            foreach (GameObject gp in gamePieces)
                            {
                                // Leaves only one piece highlighted. Old markers are removed
                                // before new ones are made for this selection.
                                gp.GetComponent<GamePieceScript>().deselectPiece();
                            }

                            // Frist destroy any destination.
                            GameObject[] dest = GameObject.FindGameObjectsWithTag("Destination");
                            foreach (GameObject d in dest)
                            {
                                Destroy(d);
                            }

                            // Select the piece, store off reference
                            hit.collider.gameObject.GetComponent<GamePieceScript>().selectPiece();
                            // Kept for the destination branch below, which acts on this piece;
                            // markers are only created after a selection.
                            selectedGamePiece = hit.collider.gameObject;

                            // gen. destinations around the board for movement
                            createGamePieceDestinations(hit.collider.gameObject.GetComponent<GamePieceScript>().getBoardPosition());
                        }
                    }
                    else if (hit.collider.gameObject.CompareTag("Destination"))
                    {
                        // Selected a destination tile - vacate our original slot,
                        // move game piece object, and flip back into falling mode.

                        // Old board position
                        Vector2 oldBP = selectedGamePiece.GetComponent<GamePieceScript>().getBoardPosition();
                        // Markers lie in the piece's row, so this frees the old slot and claims
                        // the new one before the piece has physically moved. The falling logic
                        // then works from the new slot.
                        boardSlots[(int)oldBP.x, (int)oldBP.y] = GridManagerScript.BOARD_SLOT_VACANT;

                        // New board position, and update the gamepiece
                        Vector2 newBP = hit.collider.gameObject.GetComponent<DestinationScript>().getBoardPosition();
                        boardSlots[(int)newBP.x, (int)newBP.y] = GridManagerScript.BOARD_SLOT_GAMEPIECE;

                        selectedGamePiece.GetComponent<GamePieceScript>().setBoardPosition(newBP);

                        // Sets MOVING with the new slot's world position as the target; the move
                        // phase glides it there and then lets it fall.
                        selectedGamePiece.GetComponent<GamePieceScript>().setCurrentState(GamePieceScript.eGamePieceState.MOVING);
                        selectedGamePiece.GetComponent<GamePieceScript>().setDestination(translateGamepieceBoardSlotToVector3(newBP));

                        // Destroy all the other destinations
                        GameObject[] dest = GameObject.FindGameObjectsWithTag("Destination");
                        foreach (GameObject d in dest)
                        {
                            Destroy(d);
                        }

                        selectedGamePiece.GetComponent<GamePieceScript>().deselectPiece();
                        selectedGamePiece = null;

                        // Board clicks are handled only in WAITING_ON_MOVE, so further clicks do
                        // nothing until this phase ends.
                        currentGameState = eGameState.MOVING_PIECES;
                    }
                }
                else
                {
                    Debug.Log("Clicked, but hit nothing? Hmm.");
                }
            }
        }
        // Everything is moving, now apply game state changes (as they finish moving)
        else if ( currentGameState == eGameState.MOVING_PIECES )
        {
            // Stays false only when every piece is IDLE or DEAD this frame. A piece that lands
            // still sets it, so one more frame passes before the turn ends.
            bool somethingStillMoving = false;

            foreach (GameObject gp in gamePieces)
            {
                if (gp.GetComponent<GamePieceScript>().getCurrentState() == GamePieceScript.eGamePieceState.FALLING)
                {
                    Vector2 gpLastPos = gp.GetComponent<GamePieceScript>().getBoardPosition();

                    // Moves one row per frame: the piece's slot and the one below swap codes and
                    // the transform snaps there. Example: a piece at (3,5) over a vacant (3,4)
                    // moves to slot (3,4), world (-5,0,0).
                    if (boardSlots[(int)gpLastPos.x, (int)(gpLastPos.y - 1)] == GridManagerScript.BOARD_SLOT_VACANT)
                    {
                        boardSlots[(int)gpLastPos.x, (int)gpLastPos.y] = GridManagerScript.BOARD_SLOT_VACANT;
                        boardSlots[(int)gpLastPos.x, (int)(gpLastPos.y - 1)] = GridManagerScript.BOARD_SLOT_GAMEPIECE;

                        Vector2 newBoardPosition = gp.GetComponent<GamePieceScript>().getBoardPosition();
                        newBoardPosition.y--;
                        gp.GetComponent<GamePieceScript>().setBoardPosition(newBoardPosition);

                        gp.transform.position = translateGamepieceBoardSlotToVector3(newBoardPosition);

                        somethingStillMoving = true;
                    }
                    else
                    {
                        // We've hit the ground, see if we've hit anything and annihilate if so.
                        gp.GetComponent<GamePieceScript>().setCurrentState(GamePieceScript.eGamePieceState.IDLE);

                        // Landing counts as movement, so pieces set to fall below are processed on
                        // the next frame.
                        somethingStillMoving = true;

                        Vector2 currentBP = gp.GetComponent<GamePieceScript>().getBoardPosition();
                        // Only below, right and left are checked; the piece above is not.
                        // Positions off the board, such as x = -1, just return null from the
                        // lookup.
                        GameObject neighborBelow = getGamepieceAtBoardPosition(new Vector2(currentBP.x, currentBP.y-1));
                        GameObject neighborRight = getGamepieceAtBoardPosition(new Vector2(currentBP.x+1, currentBP.y));
                        GameObject neighborLeft = getGamepieceAtBoardPosition(new Vector2(currentBP.x-1, currentBP.y));

                        bool killMe = false;

                        // killMe is applied after all three checks, so each neighbour is compared
                        // against this piece while it is still alive. Example: an A landing at
                        // (4,2) with an A at (4,1) and an A at (5,2) kills all three and frees all
                        // three slots.
                        if (neighborBelow && (neighborBelow.GetComponent<GamePieceScript>().getGamePieceType() == gp.GetComponent<GamePieceScript>().getGamePieceType()))
                        {
                            // Destroy!
                            Vector2 oldBP = neighborBelow.GetComponent<GamePieceScript>().getBoardPosition();
                            Vector2 newBP = gp.GetComponent<GamePieceScript>().getBoardPosition();
                            boardSlots[(int)oldBP.x, (int)oldBP.y] = GridManagerScript.BOARD_SLOT_VACANT;
                            boardSlots[(int)newBP.x, (int)newBP.y] = GridManagerScript.BOARD_SLOT_VACANT;

                            neighborBelow.GetComponent<GamePieceScript>().killGamePiece();
                            killMe = true;
                        }
                        if (neighborRight && (neighborRight.GetComponent<GamePieceScript>().getGamePieceType() == gp.GetComponent<GamePieceScript>().getGamePieceType()))
                        {
                            // Destroy!
                            Vector2 oldBP = neighborRight.GetComponent<GamePieceScript>().getBoardPosition();
                            Vector2 newBP = gp.GetComponent<GamePieceScript>().getBoardPosition();
                            boardSlots[(int)oldBP.x, (int)oldBP.y] = GridManagerScript.BOARD_SLOT_VACANT;
                            boardSlots[(int)newBP.x, (int)newBP.y] = GridManagerScript.BOARD_SLOT_VACANT;

                            neighborRight.GetComponent<GamePieceScript>().killGamePiece();
                            killMe = true;
                        }
                        if (neighborLeft && (neighborLeft.GetComponent<GamePieceScript>().getGamePieceType() == gp.GetComponent<GamePieceScript>().getGamePieceType()))
                        {
                            // Destroy!
                            Vector2 oldBP = neighborLeft.GetComponent<GamePieceScript>().getBoardPosition();
                            Vector2 newBP = gp.GetComponent<GamePieceScript>().getBoardPosition();
                            boardSlots[(int)oldBP.x, (int)oldBP.y] = GridManagerScript.BOARD_SLOT_VACANT;
                            boardSlots[(int)newBP.x, (int)newBP.y] = GridManagerScript.BOARD_SLOT_VACANT;

                            neighborLeft.GetComponent<GamePieceScript>().killGamePiece();
                            killMe = true;
                        }

                        if ( killMe )
                        {
                            gp.GetComponent<GamePieceScript>().killGamePiece();
                        }

                        // Now bring all the other gravity objects down to the ground
                        // so they will move into the next frame.
                        foreach ( GameObject ogp in gamePieces )
                        {
                            // After any kills, every other live piece standing over a vacant slot
                            // starts falling, including ones resting on the pieces just removed. A
                            // piece still MOVING can be switched here too; the falling branch then
                            // snaps it to its slot.
                            if( ogp != gp )
                            {
                                gpLastPos = ogp.GetComponent<GamePieceScript>().getBoardPosition();

                                if (boardSlots[(int)gpLastPos.x, (int)(gpLastPos.y-1)] == GridManagerScript.BOARD_SLOT_VACANT
                                    && ogp.GetComponent<GamePieceScript>().getCurrentState() != GamePieceScript.eGamePieceState.DEAD)
                                {
                                    ogp.GetComponent<GamePieceScript>().setCurrentState(GamePieceScript.eGamePieceState.FALLING);
                                }
                            }
                        }
                    }
                }
                else if (gp.GetComponent<GamePieceScript>().getCurrentState() == GamePieceScript.eGamePieceState.MOVING)
                {
                    // Lerp with 0.5 halves the remaining distance each frame. Unity's Vector3
                    // inequality is approximate, so a 10-unit slide counts as arrived after about
                    // 20 frames.
                    if (gp.transform.position != gp.GetComponent<GamePieceScript>().getDestination())
                    {
                        somethingStillMoving = true;

                        gp.transform.position = Vector3.Lerp(gp.transform.position, gp.GetComponent<GamePieceScript>().getDestination(), 0.5f);
                    }
                    else
                    {
                        somethingStillMoving = true;
                        // Arrival hands the piece to gravity, since its new slot may have nothing
                        // below it.
                        gp.GetComponent<GamePieceScript>().setCurrentState(GamePieceScript.eGamePieceState.FALLING);
                    }
                }
                else if (gp.GetComponent<GamePieceScript>().getCurrentState() == GamePieceScript.eGamePieceState.IDLE)
                {
                    // DEAD pieces match no branch and leave the flag untouched.
                    continue;
                }
            }

            if (!somethingStillMoving)
            {
                Debug.Log("*** TURN FINISHED ***");

                // Checked only once nothing moves, so kills from a final landing count.
                if (levelFinished())
                {
                    Debug.Log("Level Complete!");

                    currentLevel++;
                    // Past the last file, the game ends instead of loading.
                    if (currentLevel < levelCount)
                    {
                        currentGameState = eGameState.LOADING_LEVEL;
                        loadLevel(levelFilenames[currentLevel]);
                    }
                    else
                    {
                        Debug.Log("ALL DONE!");
                        currentGameState = eGameState.GAME_FINISHED;
                    }
				} else {
					currentGameState = eGameState.WAITING_ON_MOVE;
				}
            }
        }
        else if (currentGameState == eGameState.GAME_FINISHED)
        {
            // Application.Quit only ends a built player; in the editor this click just logs.
            if (Input.GetMouseButtonUp(0))
            {
                // quit
                Debug.Log("Quitting game...");
                Application.Quit();
            }
        }
	}

    /// <summary>
    /// Walks outward from the piece in each direction, placing a marker on every vacant slot in its
    /// row. A direction stops at the first blocked slot, or just after a slot with nothing below,
    /// since the piece would drop there. Example: a piece at (4,3), with (3,3) over a wall and
    /// (2,3) over a vacant (2,2), gets markers at (3,3) and (2,3) to the left.
    /// </summary>
    private void createGamePieceDestinations(Vector2 boardPosition)
    {
        // Generate destinations to the left
        for (int i = (int)boardPosition.x - 1; i >= 0; i--)
        {
            if (boardSlots[i, (int)boardPosition.y] == GridManagerScript.BOARD_SLOT_VACANT)
            {
                GameObject dest = Instantiate(destination) as GameObject;
                dest.GetComponent<DestinationScript>().setBoardPosition(new Vector2(i, (int)boardPosition.y));
                dest.transform.position = translateGamepieceBoardSlotToVector3(dest.GetComponent<DestinationScript>().getBoardPosition());

                if (boardSlots[i, (int)boardPosition.y - 1] == GridManagerScript.BOARD_SLOT_VACANT)
                {
                    break;  // gotta fall more..
                }
            }
            else
            {
                break;  // done with this direction
            }
        }

        // Generate destinations to the right
        for (int i = (int)boardPosition.x + 1; i < boardSize; i++)
        {
            if (boardSlots[i, (int)boardPosition.y] == GridManagerScript.BOARD_SLOT_VACANT)
            {
                GameObject dest = Instantiate(destination) as GameObject;
                dest.GetComponent<DestinationScript>().setBoardPosition(new Vector2(i, (int)boardPosition.y));
                dest.transform.position = translateGamepieceBoardSlotToVector3(dest.GetComponent<DestinationScript>().getBoardPosition());

                if (boardSlots[i, (int)boardPosition.y - 1] == GridManagerScript.BOARD_SLOT_VACANT)
                {
                    break;  // gotta fall more..
                }
            }
            else
            {
                break;  // done with this direction
            }
        }
    }

    /// <summary>
    /// Truncates each coordinate and scales by tileSize from the bottom-left corner. Example: slot
    /// (2,7) gives (-20 + 10, -20 + 35, 0) = (-10, 15, 0).
    /// </summary>
    private Vector3 translateGamepieceBoardSlotToVector3(Vector2 boardSlot)
    {
        return new Vector3(bottomLeftBoardPosition.x + ((int)boardSlot.x * tileSize), 
            bottomLeftBoardPosition.y + ((int)boardSlot.y * tileSize), 
            0);
    }

    /// <summary>
    /// Linear search over gamePieces returning the first live piece at that exact position, or
    /// null. It does no array indexing, so positions off the board simply find nothing.
    /// </summary>
    private GameObject getGamepieceAtBoardPosition(Vector2 testBoardPosition)
    {
        GameObject ret = null;

        foreach (GameObject gp in gamePieces)
        {
            Vector2 bp = gp.GetComponent<GamePieceScript>().getBoardPosition();
            if (bp.x == testBoardPosition.x && bp.y == testBoardPosition.y
                && gp.GetComponent<GamePieceScript>().getGamePieceType() != LVL_GAMEPIECE_TYPE_DEAD)
            {
                ret = gp;
                break;
            }
        }

        return ret;
    }

    private void OnGUI()
    {
        // The finished screen draws the texture 512 by 512 pixels centred; otherwise a yellow
        // 1-based level label is shown.
        if (currentGameState == eGameState.GAME_FINISHED)
        {
            const float sizeHalf = 256;
            GUI.DrawTextureWithTexCoords(new Rect(Screen.width / 2 - sizeHalf, Screen.height / 2 - sizeHalf, sizeHalf*2, sizeHalf*2), gameFinished, new Rect(0.0f, 0.0f, 1.0f, 1.0f));
        }
        else
        {
            GUI.color = Color.yellow;
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height), ("Level " + (currentLevel + 1)));
        }
    }

    /// <summary>
    /// Counts only characters from '!' to 'Z', so spaces, line breaks and lowercase letters are
    /// skipped without using a slot. Filling runs left to right from the top row, so the 10th
    /// counted character lands at (0,7). 'X' makes a wall tile, 'A' to 'C' make pieces, and
    /// anything else in range, such as '-', leaves the slot vacant. Always returns true.
    /// </summary>
    private bool loadLevel(string filename)
    {
        string pathPrefix = "LevelData/";
        string text = File.ReadAllText(pathPrefix + filename);

        Debug.Log("Starting to load level...");

        // Convert our level data from text into gameobjects with corresponding gridslot values
        char[] charArray = text.ToCharArray();

        int boardX = 0;
        // Text is read top row first, so y starts at the top of the board.
        int boardY = boardSize - 1;

        // Clean our level out before loading a new one...
        cleanLevel();

        // cleanLevel has already vacated every slot and removed old pieces, so only characters
        // naming walls or pieces need to write boardSlots.
        for (int i = 0; i < charArray.Length; i++)
        {
            if (charArray[i] >= '!' && charArray[i] <= 'Z')
            {
                // Process thie valid char for our level
                if (charArray[i] == LVL_WALL)
                {
                    // Set the tile's state to be a wall (reduces board slot usage).
                    boardSlots[boardX, boardY] = GridManagerScript.BOARD_SLOT_WALL;

                    // Instantiate new tile
                    GameObject nextTile = Instantiate(tile) as GameObject;
                    // Position and makeWall are both set before the tile's Start runs, so Start
                    // selects the wall sprite.
                    nextTile.GetComponent<TileScript>().setBoardPosition(new Vector2(boardX, boardY));
                    nextTile.transform.position = translateGamepieceBoardSlotToVector3(nextTile.GetComponent<TileScript>().getBoardPosition());
                    nextTile.GetComponent<TileScript>().makeWall();
                }
                else if (charArray[i] == LVL_GAMEPIECE_TYPE_A)
                {
                    // Gamepiece TYPE A, set the slot and add development object
                    boardSlots[boardX, boardY] = GridManagerScript.BOARD_SLOT_GAMEPIECE;

                    // Same world position as translateGamepieceBoardSlotToVector3. The type is set
                    // right after instantiation, so the piece's Start picks the matching sprite.
                    GameObject nextGamePiece = Instantiate(gamePiece) as GameObject;
                    nextGamePiece.transform.position = new Vector3(bottomLeftBoardPosition.x + (boardX * tileSize), 
                                                                bottomLeftBoardPosition.y + (boardY * tileSize), 0);
                    nextGamePiece.GetComponent<GamePieceScript>().setBoardPosition(new Vector2(boardX, boardY));
                    nextGamePiece.GetComponent<GamePieceScript>().setGamePieceType(GridManagerScript.LVL_GAMEPIECE_TYPE_A);
                }
                else if (charArray[i] == LVL_GAMEPIECE_TYPE_B)
                {
                    // Gamepiece TYPE B, set the slot and add development object
                    boardSlots[boardX, boardY] = GridManagerScript.BOARD_SLOT_GAMEPIECE;

                    GameObject nextGamePiece = Instantiate(gamePiece) as GameObject;
                    nextGamePiece.transform.position = new Vector3(bottomLeftBoardPosition.x + (boardX * tileSize), 
                                                                bottomLeftBoardPosition.y + (boardY * tileSize), 0);
                    nextGamePiece.GetComponent<GamePieceScript>().setBoardPosition(new Vector2(boardX, boardY));
                    nextGamePiece.GetComponent<GamePieceScript>().setGamePieceType(GridManagerScript.LVL_GAMEPIECE_TYPE_B);
                }
                else if (charArray[i] == LVL_GAMEPIECE_TYPE_C)
                {
                    // Gamepiece TYPE C, set the slot and add development object
                    boardSlots[boardX, boardY] = GridManagerScript.BOARD_SLOT_GAMEPIECE;

                    GameObject nextGamePiece = Instantiate(gamePiece) as GameObject;
                    nextGamePiece.transform.position = new Vector3(bottomLeftBoardPosition.x + (boardX * tileSize), 
                                                                bottomLeftBoardPosition.y + (boardY * tileSize), 0);
                    nextGamePiece.GetComponent<GamePieceScript>().setBoardPosition(new Vector2(boardX, boardY));
                    nextGamePiece.GetComponent<GamePieceScript>().setGamePieceType(GridManagerScript.LVL_GAMEPIECE_TYPE_C);
                }

                boardX++;

                // Wrap to the left side and bump y down if needed
                if (boardX == boardSize)
                {
                    boardX = 0;
                    boardY--;
                }
            }
        }

        // Grab any game pieces we might need to process later
        gamePieces = GameObject.FindGameObjectsWithTag("GamePiece");

        // Ends loading; the pieces gathered above become the set Update walks.
        currentGameState = eGameState.WAITING_ON_MOVE;

        Debug.Log("Finished loading level.");

        return true;
    }

    // Clean up the current level
    void cleanLevel()
    {
        // Clear the board data
        for (int i = 0; i < boardSize; i++)
        {
            for (int j = 0; j < boardSize; j++)
            {
                boardSlots[i, j] = GridManagerScript.BOARD_SLOT_VACANT;
            }
        }

        selectedGamePiece = null;

        // Clear the game pieces
        GameObject[] gamepieces = GameObject.FindGameObjectsWithTag("GamePiece");
        foreach (GameObject gp in gamepieces)
        {
            // Immediate destruction matters here: Destroy waits until the frame ends, so the tag
            // search at the end of loadLevel would also collect the old pieces.
            DestroyImmediate(gp);
        }
        GameObject[] dest = GameObject.FindGameObjectsWithTag("Destination");
        foreach (GameObject d in dest)
        {
            Destroy(d);
        }
        GameObject[] tiles = GameObject.FindGameObjectsWithTag("Tile");
        foreach (GameObject t in tiles)
        {
            Destroy(t);
        }
    }

    private bool levelFinished()
    {
        // Runs a fresh tag search; the level counts as won when every piece left in the scene is
        // DEAD. A level with no pieces counts as won at its first turn end.
        GameObject[] gamepieces = GameObject.FindGameObjectsWithTag("GamePiece");
        bool won = true;

        foreach (GameObject gp in gamepieces)
        {
            if (gp.GetComponent<GamePieceScript>().getCurrentState() != GamePieceScript.eGamePieceState.DEAD)
            {
                won = false;
                break;
            }
        }

        return won;
    }
}
