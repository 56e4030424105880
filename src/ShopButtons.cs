/*
 * Toggles a shop category tab between its neutral and highlight sprites and shows or hides that
 * tab's list to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButtons : MonoBehaviour
{

    public GameObject achievementList;
    public Sprite neutral;
    public Sprite highlight;
    Image sprite;
    // Use this for initialization
    void Awake()
    {
        sprite = GetComponent<Image>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CategoryButtonClick()
    {
        // Any sprite other than neutral counts as highlighted, so the next click reverts it.
        if (sprite.sprite == neutral)
        {
            sprite.sprite = highlight;
            achievementList.SetActive(true);
        }
        else
        {
            sprite.sprite = neutral;
            achievementList.SetActive(false);
        }
    }

}
