using UnityEngine;

// Our tile class. Used to show each grid slot possible on the board, and to
// know whetehr it is occupied in some sense.
// On further development, I made these also have walls, so they also take up 
// board space...
public class TileScript : MonoBehaviour {

	public Sprite wallSprite;
	public Sprite tileSprite;
	
	// whether this tile is somewhere the player can move to, or whether it's occupied by
	// game pieces.
    private bool occupied;

    // whether this tile is a wall and cannot move at all
    private bool isWall;

    // DEBUG
    private TextMesh myText;

    private Vector2 boardPosition = Vector2.zero;

	// Use this for initialization
	void Start () {

        // Start runs after makeWall, which is called in the same frame as Instantiate, so the wall
        // sprite is picked here.
        if (isWall)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = wallSprite;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = tileSprite;
        }

        // Every tile starts unoccupied; nothing in this code calls occupyTile.
        vacateTile();

        // DEBUG
        myText = gameObject.GetComponentInChildren<TextMesh>();
        if ( !myText ) {
            Debug.LogError("Tile:: Cannot find child text mesh!");
        }
        myText.renderer.sortingLayerID = gameObject.renderer.sortingLayerID;
        myText.renderer.sortingOrder = gameObject.renderer.sortingOrder + 1;
        myText.text = ("(" + boardPosition.x.ToString() + "," + boardPosition.y.ToString() + ")");
        myText.renderer.enabled = false;
    }
	
	// DEBUG
	void Update () {
        myText.text = ("(" + boardPosition.x.ToString() + "," + boardPosition.y.ToString() + ")");
	}

    // DEBUG
    private void onGUI()
    {
        GUI.Label(new Rect(0,0,0,0), boardPosition.ToString());
    }

    public void occupyTile()
    {
        occupied = true;
    }

    public void vacateTile()
    {
        occupied = false;
    }

	public void makeWall()
	{
		isWall = true;
	}

    public void setBoardPosition(Vector2 newBoardPosition)
    {
        boardPosition = newBoardPosition;
    }

    public Vector2 getBoardPosition()
    {
        return boardPosition;
    }

    public bool isOccupied()
    {
        return occupied;
    }
}
