/*
 * Moves a bird straight across the screen and lets it drop one egg once it has flown past the
 * player on its side. Start picks the direction from the spawn x, Update moves the bird and
 * removes it, and the trigger callback spawns the egg.
 */
using UnityEngine;

public class BirdController : MonoBehaviour
{
    /// <summary>
    /// 0 flies toward +x and 1 toward -x. A spawn x other than exactly -10 or 10 leaves it at the
    /// default 0.
    /// </summary>
    private int birdside;
    private TouchHandler th;
    private bool eggspawn = false;

    public GameObject egg;

    void Start()
    {
        if (transform.position.x == -10)
        {
            birdside = 0;
        }
        else if (transform.position.x == 10)
        {
            birdside = 1;
        }
    }

    void Update()
    {
        if (birdside == 0)
        {
            transform.Translate(-Vector2.left * Time.deltaTime * 2);
            if (transform.position.x > 10)
            {
                Destroy(gameObject);
            }
        }
        else if (birdside == 1)
        {
            // Turning 180° about Y flips local right, so the same Translate moves the bird toward
            // -x.
            transform.rotation = Quaternion.Euler(0, 180, 0);
            transform.Translate(-Vector2.left * Time.deltaTime * 2);
            if (transform.position.x < -10)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        TouchHandler handler = collision.GetComponent<TouchHandler>();
        if(handler != null)
        {
            if (collision.name == "Player")
            {
                if (transform.position.x > handler.LeftPlayer.transform.position.x && eggspawn == false)
                {
                    Instantiate(egg, transform.position, Quaternion.identity);
                    // Set once, so a bird spawns at most one egg in its whole flight.
                    eggspawn = true;
                }
            }
            if(collision.name == "Player_Right")
            {
                if(transform.position.x < handler.RightPlayer.transform.position.x && eggspawn == false)
                {
                    Instantiate(egg, transform.position, Quaternion.identity);
                    eggspawn = true;
                }
            }
        }
    }
}
