/*
 * Marks one slot the selected piece can slide to. The grid manager sets its board position right
 * after creating it and reads it back when it is clicked. The child text label sits one sorting
 * step above the sprite, stays hidden, and is refreshed with those coordinates every frame.
 */
using UnityEngine;

public class DestinationScript : MonoBehaviour {
    private TextMesh myText;
    private Vector2 boardPosition = Vector2.zero;

	// Use this for initialization
	void Start () {
        myText = gameObject.GetComponentInChildren<TextMesh>();
        if ( !myText ) {
            Debug.LogError("GamePiece:: Cannot find child text mesh!");
        }
        myText.renderer.sortingLayerID = gameObject.renderer.sortingLayerID;
        myText.renderer.sortingOrder = gameObject.renderer.sortingOrder + 1;
        myText.text = ("(" + boardPosition.x.ToString() + "," + boardPosition.y.ToString() + ")");
        myText.renderer.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        myText.text = ("(" + boardPosition.x.ToString() + "," + boardPosition.y.ToString() + ")");
    }

    public void setBoardPosition(Vector2 newBoardPosition)
    {
        boardPosition = newBoardPosition;
    }

    public Vector2 getBoardPosition()
    {
        return boardPosition;
    }
}
