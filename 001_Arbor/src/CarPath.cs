/*
 * Moves a car each update toward the current point. Once the car is within one frame's step it
 * snaps onto the point and moves on, wrapping back to the first point, until Stop is called.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 決まった道を走る車。止められる（壊された・乗られた）まで points を順に回る。
/// 走っている車だけがシカを吹き飛ばす（DBlowOff）。
/// </summary>
public class CarPath : UpdateFromEx
{
    [SerializeField] List<Transform> points = new List<Transform>();
    [SerializeField] float speed = 10f;

    int currentIndex;
    bool isStopped;

    /// <summary>
    /// 道があって、止められていない。
    /// </summary>
    public bool IsRunning
    {
        get { return !isStopped && points.Count > 0; }
    }

    public override void UpdateMe()
    {
        if (!IsRunning) return;

        Transform target = points[currentIndex];
        // A destroyed or unassigned point is skipped without moving this frame.
        if (!target)
        {
            NextPoint();
            return;
        }

        Vector3 toTarget = target.position - transform.position;
        float step = speed * Time.deltaTime;
        // For example, speed 10 at 0.02 s per frame gives a step of 0.2, so a point 0.15 away is
        // reached by snapping rather than overshot.
        if (toTarget.magnitude <= step)
        {
            transform.position = target.position;
            NextPoint();
            return;
        }

        transform.position += toTarget.normalized * step;
        transform.rotation = Quaternion.LookRotation(toTarget);
    }

    void NextPoint()
    {
        currentIndex++;
        if (currentIndex >= points.Count)
        {
            currentIndex = 0;
        }
    }

    /// <summary>
    /// 止める。止めた車はもう走らない。
    /// </summary>
    public void Stop()
    {
        isStopped = true;
    }
}
