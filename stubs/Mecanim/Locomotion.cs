// Stand-in for the Mecanim locomotion sample class (drives an Animator's speed and direction): plain, keeps values.
using UnityEngine;

public class Locomotion
{
    public Animator Animator { get; }
    public float Speed { get; private set; }
    public float Direction { get; private set; }

    public Locomotion(Animator animator) => Animator = animator;

    public void Do(float speed, float direction)
    {
        Speed = speed;
        Direction = direction;
    }
}
