using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinHandler : MonoBehaviour
{
    Vector3 position;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Any collider entering this trigger is ignored; nothing runs here.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {


    }
}
