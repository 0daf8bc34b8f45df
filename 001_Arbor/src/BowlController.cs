/*
 * Records each bowl's starting position in Start, then, on the P key or a ReturnBowls call, tweens
 * every bowl back to that position and zero rotation with DOTween. Each Rigidbody is made
 * kinematic for the tween so physics does not fight it, and is released when the rotation tween
 * completes; BowlPositions is matched to BowlObjs by index.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

// Bowlは頭領の呼称

public class BowlController : MonoBehaviour
{
    [SerializeField]
    List<GameObject> BowlObjs;
    List<Vector3> BowlPositions = new List<Vector3>();

    [SerializeField]
    float returnTime = 1f;

    private void Start()
    {
        foreach(var bowl in BowlObjs) { BowlPositions.Add(bowl.transform.position); }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            ReturnBowls();
        }
    }

    public void ReturnBowls()
    {
        for(int i = 0; i < BowlObjs.Count; i++)
        {
            var rig = BowlObjs[i].GetComponent<Rigidbody>();
            rig.isKinematic = true;

            var t = BowlObjs[i].transform;

            t.DOMove(BowlPositions[i], returnTime)
                .SetEase(Ease.InQuad);
            t.DORotate(Vector3.zero, returnTime)
              .SetEase(Ease.InQuad)
              .OnComplete(() => { rig.isKinematic = false;});
            
        }
    }
}
