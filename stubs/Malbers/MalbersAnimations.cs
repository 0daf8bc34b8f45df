// Stand-in for Malbers Animations (Animal Controller, Horse AnimSet Pro riding, LookAt): plain, keeps values.
using UnityEngine;
using UnityEngine.Events;

namespace MalbersAnimations
{
    public class Speeds
    {
        public float animator = 1f;
    }

    public class Animal : MonoBehaviour
    {
        public Speeds runSpeed = new Speeds();
        public bool IsInAir { get; set; }
        public float JumpHeightMultiplier { get; set; }
        public bool Up { get; set; }
        public bool Down { get; set; }
        public bool Fly { get; set; }
        public bool Attack2 { get; set; }
        public int JumpCount { get; private set; }

        Rigidbody rigidBody;
        Animator anim;

        // The animal's own rigidbody and animator, found on its object unless set.
        public Rigidbody _RigidBody
        {
            get => rigidBody ? rigidBody : (rigidBody = GetComponent<Rigidbody>());
            set => rigidBody = value;
        }

        public Animator Anim
        {
            get => anim ? anim : (anim = GetComponent<Animator>());
            set => anim = value;
        }

        // Jumping is animation; the request is only counted.
        public void SetJump() => JumpCount++;
    }

    public class MalbersInput : MonoBehaviour { }

    public class StepsManager : MonoBehaviour
    {
        public bool Active { get; set; } = true;
    }

    public interface IWayPoint
    {
        float StoppingDistance { get; }
        Transform NextTarget { get; }
    }

    public class MWayPoint : MonoBehaviour, IWayPoint
    {
        public float StoppingDistance { get; set; }
        public Transform NextTarget { get; set; }
    }
}

namespace MalbersAnimations.Events
{
    // Only so that `using MalbersAnimations.Events;` resolves.
    internal static class EventsNamespacePlaceholder { }
}

namespace MalbersAnimations.Utilities
{
    public class LookAt : MonoBehaviour
    {
        public bool Active { get; set; } = true;
        public Transform Target { get; set; }

        public virtual void Awake() { }
    }
}

namespace MalbersAnimations.HAP
{
    public class MountTriggers : MonoBehaviour { }

    public class Mountable : MonoBehaviour
    {
        public UnityEvent<bool> OnCanBeMounted = new UnityEvent<bool>();
        // Raised when a rider gets on and off; the scene wires the mount's own scripts to them.
        public UnityEvent OnMounted = new UnityEvent();
        public UnityEvent OnDismounted = new UnityEvent();
        public bool Mounted { get; set; }

        Animal animal;

        // The mount's animal, found on its object unless set.
        public Animal Animal
        {
            get => animal ? animal : (animal = GetComponent<Animal>());
            set => animal = value;
        }
    }

    public class Rider : MonoBehaviour
    {
        public bool IsRiding { get; set; }
        public bool IsMouting { get; set; }
        public Mountable Montura { get; set; }
        public MountTriggers MountTrigger { get; set; }
    }

    public class Rider3rdPerson : Rider
    {
        public bool CanMount { get; set; }
        public bool CanDismount { get; set; }
        public bool IsRidingDragon { get; set; }
        public int MountPresses { get; private set; }

        // The mounting animation is not modelled: a press gets on the mount in reach at once, or
        // off the one ridden.
        public bool GetButtonDown_Mount()
        {
            MountPresses++;
            if (!Montura) return false;
            IsRiding = CanDismount = Montura.Mounted = !IsRiding;
            (IsRiding ? Montura.OnMounted : Montura.OnDismounted).Invoke();
            return true;
        }
    }
}
