/*
 * Animator state behaviour that exposes a forward amount and a duration as inspector fields.
 */
using UnityEngine;

public class StateGoForward : StateMachineBehaviour
{
    [SerializeField] private float forward = 1f;
    [SerializeField] private float duration = 0.1f;
}
