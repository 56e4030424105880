/*
 * Keeps one cloud drifting left at a time. Start spawns the first cloud, and Update destroys it
 * once it passes x -15 and spawns the next one.
 */
using UnityEngine;

public class ScrollingHandler : MonoBehaviour {

    public GameObject[] Clouds;
    private Rigidbody2D rgb2d;
    private Rigidbody2D rgb2d_bird;
    public float scrollingSpeed = -1.5f;
    private GameObject currentCloud;
    void Start() {
        CloudSpawner();
    }
    void Update() {
        if (currentCloud.transform.position.x <= -15f) {
            Destroy(currentCloud);
            CloudSpawner();
        }
    }
    public void CloudSpawner() {
        // The int Random.Range excludes its upper bound, so Clouds must hold at least four
        // prefabs.
        currentCloud = Instantiate(Clouds[Random.Range(0, 4)]);

        // The int range gives a height of 3 or 4.
        currentCloud.transform.position = new Vector3(15f, Random.Range(3, 5), 0);
        rgb2d = currentCloud.GetComponent<Rigidbody2D>();
        rgb2d.velocity = new Vector2(scrollingSpeed, 0);
    }

}
