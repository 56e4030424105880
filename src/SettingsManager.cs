using UnityEngine;

public class SettingsManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Settings close by reloading the main menu scene, not by hiding a panel.
	/// </summary>
	public void CloseSettings() {
		UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenuScene");  
	}
}
