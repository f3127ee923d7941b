/*
 * Holds the state of one clickable piece, which the grid manager drives entirely through setters
 * and getters: its type character, board slot, movement state and world-space move target. Awake
 * gives it the undefined type while Instantiate is still running. The manager's setGamePieceType
 * call straight after instantiation therefore takes effect before Start picks the sprite for that
 * type. Selecting tints the material, and killing marks the piece dead, hides it and turns off its
 * collider while leaving the object in the scene.
 */
using UnityEngine;

// Represents the things that the player clicks around on.
// Set to one type at a time, gamepieces know their type and will
// change color/material/sprite depending on their type.
public class GamePieceScript : MonoBehaviour {

    /// <summary>
    /// The grid manager reads these each frame: FALLING pieces drop one row per frame, MOVING
    /// pieces glide toward their destination, and IDLE pieces are skipped. DEAD pieces are ignored
    /// by lookups and count toward finishing the level.
    /// </summary>
    public enum eGamePieceState
    {
        IDLE,
        FALLING,
        MOVING,
        DEAD
    }

    // DEBUG
    private TextMesh myText;

    public Sprite gamepieceTypeA;
    public Sprite gamepieceTypeB;
    public Sprite gamepieceTypeC;

    private bool selected;

    /// <summary>
    /// Starts as IDLE, the enum's first value, until the manager changes it.
    /// </summary>
    private eGamePieceState currentState;

    private char gamepieceType;

    private Vector2 boardPosition = Vector2.zero;

    private Vector3 movementDestination = Vector3.zero;

    private void Awake()
    {
        gamepieceType = GridManagerScript.LVL_GAMEPIECE_TYPE_UNDEFINED;
    }

    // Use this for initialization
    void Start () {

        movementDestination = transform.position;

        deselectPiece();

        // Set our type sprite
        if (gamepieceType == GridManagerScript.LVL_GAMEPIECE_TYPE_A)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = gamepieceTypeA;
        }
        else if (gamepieceType == GridManagerScript.LVL_GAMEPIECE_TYPE_B)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = gamepieceTypeB;
        }
        else if (gamepieceType == GridManagerScript.LVL_GAMEPIECE_TYPE_C)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = gamepieceTypeC;
        }

        // DEBUG
        myText = gameObject.GetComponentInChildren<TextMesh>();
        if ( !myText ) {
            Debug.LogError("GamePiece:: Cannot find child text mesh!");
        }
        myText.renderer.sortingLayerID = gameObject.renderer.sortingLayerID;
        myText.renderer.sortingOrder = gameObject.renderer.sortingOrder + 1;
        myText.text = ("(" + boardPosition.x.ToString() + "," + boardPosition.y.ToString() + ")-" + gamepieceType);
        myText.renderer.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        myText.text = ("(" + boardPosition.x.ToString() + "," + boardPosition.y.ToString() + ")-" + gamepieceType);
    }

    public void selectPiece()
    {
        selected = true;

        renderer.material.color = Color.blue;
    }

    public void deselectPiece()
    {
        selected = false;

        renderer.material.color = Color.white;
    }

    public void setBoardPosition(Vector2 newBoardPosition)
    {
        boardPosition = newBoardPosition;
    }

    public Vector2 getBoardPosition()
    {
        return boardPosition;
    }

    public void setCurrentState(eGamePieceState newState)
    {
        currentState = newState;
    }

    public eGamePieceState getCurrentState()
    {
        return currentState;
    }

    public void setGamePieceType(char newType)
    {
        gamepieceType = newType;
    }

    public char getGamePieceType()
    {
        return gamepieceType;
    }

    public void setDestination(Vector3 dest)
    {
        movementDestination = dest;
    }

    public Vector3 getDestination()
    {
        return movementDestination;
    }

    public void killGamePiece()
    {
        currentState = eGamePieceState.DEAD;
        // The dead type makes getGamepieceAtBoardPosition skip this piece, and the disabled
        // collider stops clicks reaching it. Its board slot is cleared by the caller, not here.
        gamepieceType = GridManagerScript.LVL_GAMEPIECE_TYPE_DEAD;

        gameObject.renderer.enabled = false;
        gameObject.collider2D.enabled = false;
        myText.renderer.enabled = false;
    }
}
