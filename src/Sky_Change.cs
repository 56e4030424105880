using UnityEngine;

/// <summary>
/// Day and night sprites are assigned as serialized fields in the Inspector.
/// </summary>
public class Sky_Change : MonoBehaviour {

    public Sprite daysprt;
    public Sprite nightsprt;
    private int starttime;
    private int currenttime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
