/*
 * Holds a static pause flag that PauseGame sets and ResumeGame clears, shared by every reader of
 * GameIsPaused.
 */
using UnityEngine;

public class PauseResume : MonoBehaviour {

    public static bool GameIsPaused = false;

    void Update() {

    }
    public void ResumeGame()
    {
        GameIsPaused = false;
    }
	public void PauseGame()
    {
        GameIsPaused = true;
    }
    
}
