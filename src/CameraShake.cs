/*
 * Each method sets one named trigger on the camera Animator to start that shake animation.
 */
using UnityEngine;

// Camera anim controller with trigger.
public class CameraShake : MonoBehaviour
{
    public Animator camAnim;

    public void CamShake()
    {
        camAnim.SetTrigger("shake");
    }

    public void CamShakeLeftRight()
    {
        camAnim.SetTrigger("shakeleftright");
    }
}
