using UnityEngine;

/// <summary>
/// Holds a collider and length fields that no shown method uses yet.
/// </summary>
public class RepeatBackground : MonoBehaviour {

	private BoxCollider2D bgcollider;
    private float bghorizontallength;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    private void RepositionBg()
    {
    }
}
