using UnityEngine;
using System.IO;

/// <summary>
/// Checks a test level file and only logs its characters and rows; it creates no game objects.
/// </summary>
public class LevelFileReaderScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        loadLevel();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private bool loadLevel()
    {
        int expectedLevelSize = 81;
        string pathPrefix = "LevelData/";

        string text = File.ReadAllText(pathPrefix + "testLevel.txt");

        Debug.Log("TEXT=" + text);

        // Newlines count toward the length, so a file laid out in nine lines of nine is longer
        // than 81 and gets this error. Loading carries on anyway.
        if ( text.Length != expectedLevelSize )
        {
            Debug.LogError("Level loaded was not the right size (need 9x9 grid of chars)!");
        }

        Debug.Log("Starting to load level...");

        // Convert our chars into our game objects
        char[] charArray = text.ToCharArray();

        int count = 0;
        int lineCount = 0;

        for (int i = 0; i < charArray.Length; i++ )
        {
            // The accepted range is '!' to 'Z', as in GridManagerScript, so '-' for vacant is
            // accepted.
            if ( charArray[i] >= '!' && charArray[i] <= 'Z' )
            {
                count++;

                Debug.Log(i+"='" + charArray[i] + "'");

                // A row ends after every 9 accepted chars.
                if (count == 9)
                {
                    Debug.Log("***DONE ROW " + lineCount + "***");
                    count = 0;
                    lineCount++;
                }
            }
            else
            {
                Debug.Log(i + "<bad>='" + charArray[i] + "', ascii=" + (int)charArray[i]);
            }
        }

        Debug.Log("Finished loading level.");

        return true;
    }
}
