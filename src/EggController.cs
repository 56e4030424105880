/*
 * Makes an egg fall. When it reaches catching height on its own side while that side's player is
 * active, it grants one of three random gifts through TreeMap and removes itself. Eggs that fall
 * below the left player without being caught are removed with no gift.
 */
using UnityEngine;
using System;

public class EggController : MonoBehaviour
{
    private int eggSide;
    private int soundeffect;

    // Use this for initialization
    void Start()
    {
        // Eggs within 0.5 of the centre keep the default side 0.
        if (transform.position.x > 0.5f)
        {
            eggSide = 1;
        }
        else if (transform.position.x < -0.5f)
        {
            eggSide = 0;
        }

        // The drop sound plays only when the saved sound-effect setting is exactly 1.
        soundeffect = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getSoundeffect());
        if(soundeffect == 1)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.down * Time.deltaTime * 3);
        if(transform.position.y < (TreeMap.instance.thandler.LeftPlayer.transform.position.y + 0.76f) && TreeMap.instance.thandler.left == true && eggSide == 0)
        {
            // Random.Range with int bounds excludes the upper bound, so each of the three gifts
            // has a 1 in 3 chance.
            int newreward = UnityEngine.Random.Range(0, 3);
            if(newreward == 0)
            {
                TreeMap.instance.BubbleGift();
            }
            else if(newreward == 1)
            {
                TreeMap.instance.IceGift();
            }
            else if(newreward == 2)
            {
                TreeMap.instance.FireGift();
            }
            Destroy(gameObject);
        }
        else if(transform.position.y < (TreeMap.instance.thandler.RightPlayer.transform.position.y + 0.76f) && TreeMap.instance.thandler.right == true && eggSide == 1)
        {
            int newreward = UnityEngine.Random.Range(0, 3);
            if (newreward == 0)
            {
                TreeMap.instance.BubbleGift();
            }
            else if (newreward == 1)
            {
                TreeMap.instance.IceGift();
            }
            else if (newreward == 2)
            {
                TreeMap.instance.FireGift();
            }
            Destroy(gameObject);
        }
        else if(transform.position.y < TreeMap.instance.thandler.LeftPlayer.transform.position.y)
        {
            Destroy(gameObject);
        }
    }
}
