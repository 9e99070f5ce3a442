/*
 * On start, takes this object's own Animator when it has one, otherwise keeps the assigned one,
 * and plays the named state. ChangeAnim later fires a trigger on it.
 */
using UnityEngine.UI;
using UnityEngine;
/// <summary>
/// Plays Animation
/// </summary>
public class PlayAnimationScript : MonoBehaviour
{
    public Animator animator;
    public string animationName;

    void Start()
    {
        if (gameObject.GetComponent<Animator>())
        {
            animator = gameObject.GetComponent<Animator>();
        }
        if (animator)
        {
            animator.Play(animationName);
        }
    }

    public void ChangeAnim(string name)
    {
        animator.SetTrigger(name);
    }
}
