using UnityEngine;
using UnityEngine.SceneManagement;

// exists in every level, but is designed to only affect levels that are in debugging mode.
// This is where debug mode loads in the player prefab, for example
// Read the documentation on how to make a level so debug mode works properly
public class LevelTester : MonoBehaviour
{
    public GameObject testPlayer;

    // Start is called before the first frame update
    void Start()
    {
        // Check if this is a test play.  If so, instantiate the Test Player prefab.
        if (testPlayer != null)
        {
            // Tutorial Island uses its own spawn point, and every other level spawns the test
            // player high at the origin.
            if (SceneManager.GetActiveScene().name == "Tutorial Island")
                Instantiate(testPlayer, new Vector3(72, 0, 105), Quaternion.identity);
            else
                Instantiate(testPlayer, new Vector3(0, 200, 0), Quaternion.identity);
        }
        else
        {
            // With no prefab attached, no player is spawned in the level.
            Debug.Log("There is no Test Player. Please attach a Test Player prefab to this script.");
        }
    }
}
