/*
 * Turns mouse presses into player side switches for the tutorial. Each frame, unless the game is
 * paused or the tutorial map reports game over, a press is raycast at its world point, and a hit
 * on a collider tagged for the left or right player counts only while the map allows taps on that
 * side. Tapping the inactive side fires that side's switch animation on the map, and tapping the
 * active side fires a dragon attack event; either way only the tapped side stays rendered. The tap
 * flags recorded here are read and cleared by the tutorial manager.
 */
using UnityEngine;
using System;

public class TutorialTouchHandler : MonoBehaviour
{
    private float lasttime;
    public int needcut = 0;
    public int PlayerSide = 0;
    public int firsttime = 0;
    public int timehit = -1;
    public int timefromhit = 0;
    public int timefrombegin = 0;
    public int thistime;
    public int time1;

    private int z = 0;
    private int x = 0;
    private int p = 0;
    private int r = 0;

    private float speed;

    public GameObject LeftPlayer;
    public GameObject RightPlayer;

    public Animator animatorchild;
    public Animator animatorchildright;

    public int secondright = 0;

    public eventsanim events;

    public bool left;
    public bool right;

    private bool leftTapDone = false;
    private bool rightTapDone = false;

    public int RightPlayerEnable;
    public int LeftPlayerEnable;

    private int tutorialState;
    private int stateOnStart;
    private int numberoftaps;
    // Start is called before the first frame update
    void Start()
    {
        right = false;
        left = true;
        needcut = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //if game is paused return
        if (PauseResume.GameIsPaused)
            return;

        //get refference to treemap instance(for tutorial state)
        TutorialTreeMap tt = GameObject.Find("MapObject").GetComponent<TutorialTreeMap>();

        if (tt.gameover == true)
            return;

        // Milliseconds since midnight at whole-second resolution; 01:02:03 gives 3600000 + 120000
        // + 3000 = 3723000, and the value drops back to 0 after midnight.
        thistime = DateTime.Now.Hour * 3600000 + DateTime.Now.Minute * 60000 + DateTime.Now.Second * 1000;

        // if click detected
        if (Input.GetMouseButtonDown(0))
        {
            //get speed
            speed = Time.time - lasttime;
            // speed is the interval in seconds between this press and the previous one; the first
            // press measures from 0, since lasttime starts at 0.
            lasttime = Time.time;

            //local storage for datatype compatibility
            Vector3 touchpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            //local raycast for datatype compatibility
            Vector2 touchpos2 = new Vector2(touchpos.x, touchpos.y);

            //raycast hit detection
            RaycastHit2D hit = Physics2D.Raycast(touchpos2, Vector2.zero);

            // A zero-direction raycast returns the collider under the point itself, if any.
            if (hit.collider != null)
            { // does the ray intersect any objects excluding the player layer

                //left player clicked
                if ((hit.collider.gameObject.tag.Equals("Left_Player")) && tt.tapactiveleft)
                {

                    // Start sets left true, so the first accepted left tap attacks instead of
                    // switching.
                    if (!left)
                    {
                        tt.animator.SetTrigger("swift");
                    }
                    else
                    {
                            events.DragonAttack();
                    }

                    // secondright is zeroed on a left tap and incremented on each right tap, so it
                    // counts consecutive right taps.
                    secondright = 0;

                    left = true;
                    right = false;

                    LeftPlayer.GetComponent<Renderer>().enabled = true;
                    RightPlayer.GetComponent<Renderer>().enabled = false;

                    needcut = 1;
                    // PlayerSide is 1 after a left tap and 2 after a right tap; it stays 0 until
                    // the first accepted tap.
                    PlayerSide = 1;
                    timefrombegin = 0;
                    leftTapDone = true;

                }
                else if ((hit.collider.gameObject.tag.Equals("Right_Player")) && tt.tapactiveright)
                {
                    if (!right)
                    {
                        tt.animatorright.SetTrigger("swiftright");
                    }
                    else
                    {
                            events.rightDragonAttack();
                    }
                    left = false;
                    right = true;



                    secondright++;

                    LeftPlayer.GetComponent<Renderer>().enabled = false;
                    RightPlayer.GetComponent<Renderer>().enabled = true;

                    needcut = 1;
                    PlayerSide = 2;
                    timefrombegin = 0;
                    rightTapDone = true;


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

    public float getTapSpeed()
    {
        return speed;
    }

    public void increaseTapSpeed()
    {
        // Adds 0.01 seconds to the last measured interval; decreaseTapSpeed instead overwrites it
        // with the given value.
        speed += 0.01f;
    }

    public void decreaseTapSpeed(float sp)
    {
        speed = sp;
    }

    public bool getBothTapDone()
    {
        // True only after both sides have each been tapped at least once since the component
        // started or since resetPartOne last ran.
        if(leftTapDone == true && rightTapDone == true)
        {
            return true;
        }
        return false;
    }

    public void resetPartOne()
    {
        // The tutorial manager calls this when the player dies, so part one needs two new taps.
        leftTapDone = false;
        rightTapDone = false;
    }
}
