// Stand-in for the sea-animal packs' character controllers (Ammonite, Anomalocaris, Dunkleosteus): plain, keeps values.
using UnityEngine;

// Each action is animation: the last one asked for is recorded.
public class AmmoniteCharacter : MonoBehaviour
{
    public float forwardAcceleration;
    public float turnAcceleration;
    public float upDownAcceleration;
    public string LastAction { get; private set; }

    public void Attack() => LastAction = nameof(Attack);
    public void Hit() => LastAction = nameof(Hit);
    public void Predation() => LastAction = nameof(Predation);
    public void Death() => LastAction = nameof(Death);
    public void Rebirth() => LastAction = nameof(Rebirth);
}

public class AnomalocarisCharacterScript : MonoBehaviour
{
    public float forwardSpeed;
    public float turnSpeed;
    public float upDownSpeed;
    public string LastAction { get; private set; }

    public void Attack() => LastAction = nameof(Attack);
    public void Hit() => LastAction = nameof(Hit);
    public void Shrink() => LastAction = nameof(Shrink);
}

public class DunkleosteusCharacter : MonoBehaviour
{
    public float turnSpeed;
    public float upDownSpeed;
    public string LastAction { get; private set; }

    public void Attack() => LastAction = nameof(Attack);
}
