using UnityEngine;

/// <summary>
/// Sets the animation triggers of the dragons' attack and of the achievement chest's opening.
/// </summary>
public class eventsanim : MonoBehaviour {

    public Animator animator;
    public Animator animatorright;

    public void DragonAttack() {
        animator.SetTrigger("attack");
    }
    public void rightDragonAttack() {
        animatorright.SetTrigger("attack");
    }
    public void OpenChest() {
        GetComponent<Animator>().SetTrigger("open");
    }
}
