using UnityEngine;

public class Tiles : MonoBehaviour
{
    /// <summary>
    /// Id carried by a tile piece; nothing here reads or sets it.
    /// </summary>
    public int tileId;

    // Start is called before the first frame update
    void Start()
    {
        
    }
}
