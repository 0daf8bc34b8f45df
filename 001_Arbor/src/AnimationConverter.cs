/*
 * Copies animation parameters each UpdateMe from a source Animator, set in the inspector, to the
 * Animator on this object, so the second rig plays whatever the first one drives. The animType
 * field picks a fixed list of parameters to copy. The two public methods pass triggers and
 * cross-fades straight to the target, since triggers are never copied.
 */
using UnityEngine;

public class AnimationConverter : UpdateFromEx
{
    Animator to;
    [SerializeField] Animator from;
    enum AnimType { Normal, Human, }
    [SerializeField] AnimType animType;

    // Start is called before the first frame update
    void Start()
    {
        // The target Animator is only fetched here, so SetTrigger and CrossFadeInFixedTime check
        // it first in case they are called before Start.
        to = GetComponent<Animator>();
    }

    /// <summary>
    /// Each parameter name must exist on both controllers, or Unity only logs a warning and nothing
    /// is copied for it.
    /// </summary>
    public override void UpdateMe()
    {
        if(animType == AnimType.Normal)
        {
            to.SetFloat("Horizontal", from.GetFloat("Horizontal"));
            to.SetFloat("Vertical", from.GetFloat("Vertical"));
            to.SetBool("_Jump", from.GetBool("_Jump"));
            to.SetBool("Fall", from.GetBool("Fall"));
            to.SetBool("IsAttacking", from.GetBool("IsAttacking"));
            return;
        }

        if(animType == AnimType.Human)
        {
            to.SetFloat("Horizontal", from.GetFloat("Horizontal"));
            to.SetFloat("Vertical", from.GetFloat("Vertical"));
            to.SetFloat("Forward", from.GetFloat("Forward"));
            to.SetFloat("Turn", from.GetFloat("Turn"));
            to.SetBool("IsAttacking", from.GetBool("IsAttacking"));
            return;
        }

        // The loop runs only when animType holds a value other than Normal or Human. It copies
        // every Float and Bool parameter by name and skips Int and Trigger.
        foreach (AnimatorControllerParameter p in from.parameters)
        {
            if (p.type == AnimatorControllerParameterType.Float)
            {
                to.SetFloat(p.name, from.GetFloat(p.name));
            }
            else if (p.type == AnimatorControllerParameterType.Bool)
            {
                to.SetBool(p.name, from.GetBool(p.name));
            }
        }
    }

    public void SetTrigger(string name)
    {
        if(to)
            to.SetTrigger(name);
    }

    public void CrossFadeInFixedTime(string n, float duration, int layer)
    {
        if (to)
            to.CrossFadeInFixedTime(n, duration, layer);
    }
}
