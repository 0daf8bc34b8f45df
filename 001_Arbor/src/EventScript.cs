/*
 * Lets the Inspector attach actions to Awake, Start and OnEnable; on an active object, Unity runs
 * OnEnable after Awake and before Start.
 */
using UnityEngine;
using UnityEngine.Events;
public class EventScript : MonoBehaviour
{
    [SerializeField] UnityEvent event_Awake;
    [SerializeField] UnityEvent event_Start;
    [SerializeField] UnityEvent event_OnEnable;

    private void Awake()    => event_Awake    .Invoke();
    private void Start()    => event_Start    .Invoke();
    private void OnEnable() => event_OnEnable .Invoke();
}
