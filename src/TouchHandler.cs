/*
 * Turns taps on the two player hotspots into side switches or attacks while the game is neither
 * paused nor over. Each frame it fetches the TreeMap from "MapObject", and on a mouse press it
 * raycasts at the touched point. A tap on the side the player already occupies runs an attack
 * through eventsanim, and a tap on the other side fires TreeMap's switch animation. After either,
 * it swaps which player renderer is visible and records the side. The time between taps is kept in
 * speed, which other code reads or adjusts through the three TapSpeed methods.
 */
using UnityEngine;

public class TouchHandler : MonoBehaviour {
    public int needcut;

    public int PlayerSide;
    public int firsttime;

    public int timehit = -1;
    public int timefromhit;
    public int timefrombegin;
    public int thistime;
    public int time1;
    int z,x,p,r;

    public GameObject LeftPlayer;
    public GameObject RightPlayer;

    public Animator animatorchild;
    public Animator animatorchildright;

    public eventsanim events;

    /// <summary>
    /// lasttime is Time.time of the previous tap. speed is the gap in seconds since then, so the
    /// first tap measures from scene start.
    /// </summary>
    float lasttime;
    float speed;

    public bool left;
    public bool right;

    void Start() {
        right = false;
        // Starting on the left means a first tap on the left attacks rather than playing the
        // switch animation.
        left = true;
        needcut = 0;


    }

    // Update is called once per frame
    void Update () {
        if (PauseResume.GameIsPaused == false)
        {
            TreeMap treemap = GameObject.Find("MapObject").GetComponent<TreeMap>();
            if (treemap.gameover == false)
            {
                // Milliseconds since midnight at one-second precision, e.g. 13:05:07 gives
                // 46800000 + 300000 + 7000 = 47107000.
                thistime = System.DateTime.Now.Hour * 3600000 + System.DateTime.Now.Minute * 60000 + System.DateTime.Now.Second * 1000;

                if (Input.GetMouseButtonDown(0))
                {
                    // Taps at 3.2 s and 3.5 s give speed 0.3.
                    speed = Time.time - lasttime;
                    lasttime = Time.time;
                    Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    Vector2 touchPos = new Vector2(worldPoint.x, worldPoint.y);
                    // A zero-direction ray only returns a collider lying under the touched point
                    // itself.
                    RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);

                    if (hit.collider != null)
                    {
                        if (hit.collider.gameObject.tag.Equals("Left_Player"))
                        {
                            // While TreeMap sets notswiftleft, left is forced true so this tap
                            // attacks instead of switching. The flag is cleared below, so this
                            // affects one tap only.
                            if (treemap.notswiftleft)
                            {
                                left = true;
                                right = false;
                            }

                            if (left == false)
                            {
                                treemap.animator.SetTrigger("swift");
                            }
                            else
                            {
                                events.DragonAttack();
                            }

                            left = true;
                            right = false;
                            treemap.notswiftleft = false;
                            LeftPlayer.GetComponent<Renderer>().enabled = true;
                            RightPlayer.GetComponent<Renderer>().enabled = false;
                            // PlayerSide is 1 for left and 2 for right, and getPlayerSide exposes
                            // it.
                            needcut = 1;
                            PlayerSide = 1;
                            timefrombegin = 0;
                        }
                        else
                        {
                            if (hit.collider.gameObject.tag.Equals("Right_Player"))
                            {
                                // Mirrors the left branch, with notswiftright forcing an attack on
                                // the right.
                                if (treemap.notswiftright)
                                {
                                    left = false;
                                    right = true;

                                }
                                if (right == false)
                                {
                                    treemap.animatorright.SetTrigger("swiftright");
                                }
                                else
                                {
                                    events.rightDragonAttack();
                                }

                                left = false;
                                right = true;
                                treemap.notswiftright = false;
                                LeftPlayer.GetComponent<Renderer>().enabled = false;
                                RightPlayer.GetComponent<Renderer>().enabled = true;
                                needcut = 1;
                                PlayerSide = 2;
                                timefrombegin = 0;


                            }
                        }
                    }
                   
                  
                }
            }
        }
    }

    public int getPlayerSide()
    {
        return PlayerSide;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
      

    }

    /// <summary>
    /// Returns the last tap interval in seconds, so a larger value means slower tapping.
    /// </summary>
    public float getTapSpeed() {

        return speed;

    }
    public void increaseTapSpeed() {

        // Lengthens the stored interval by 0.01 s. The next tap overwrites it with a fresh
        // measurement.
        speed = speed + 0.01f;

    }
    public void decreaseTapSpeed(float sp)
    {
        speed = sp;
        
    }
}
