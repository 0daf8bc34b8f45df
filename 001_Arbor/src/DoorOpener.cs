/*
 * Opens a door bone with a DOTween rotation when any collider enters the trigger, then closes it
 * after a delay once the trigger has been exited; isClosed links the two trigger callbacks and the
 * closing coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DoorOpener : UpdateFromEx
{
    private float openAngle = 120;

    [SerializeField]
    private Transform doorBoneTra;

    [SerializeField]
    private float openSpeed = 0.5f;

    [SerializeField]
    private float closeDelay = 1.0f;

    private bool isClosed = true;

    private void OnTriggerEnter(Collider other)
    {
        if (isClosed)
        {
            isClosed = false;
            // The closing coroutine starts only when the opening tween completes, so the delay
            // counts from the fully open pose.
            doorBoneTra.transform.DOLocalRotate(new Vector3(0, openAngle, -90), openSpeed).OnComplete(()=>StartCoroutine(waitAndClose()));
        }
    }

    IEnumerator waitAndClose()
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so the delay runs even while the game is
        // paused.
        yield return new WaitForSecondsRealtime(closeDelay);
        // The door swings shut after the delay, once whatever opened it has left the trigger.
        while (!isClosed) yield return null;
        {
            doorBoneTra.transform.DOLocalRotate(new Vector3(0, 0, -90), openSpeed);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        isClosed = true;
    }
}
