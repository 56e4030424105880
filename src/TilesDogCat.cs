using UnityEngine;

public class TilesDogCat : MonoBehaviour
{
    /// <summary>
    /// Id carried by a tile piece; nothing here reads or sets it.
    /// </summary>
    public int tiledogcatId;

    // Start is called before the first frame update
    void Start()
    {
        
    }
}
