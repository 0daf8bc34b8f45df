/*
 * Spins this object in world space at a speed proportional to the number of children SlaveParent
 * still has. When none remain, it stops for good and tells PowerPlant to turn off the cables.
 * Start sets IsPushing on each child that has an EnemyController.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlaveRotator : UpdateFromEx
{
    public Vector3 RotationSpeed = new Vector3(0f, 0.0f, 0.0f);

    private Vector3 CurrentSpeed;

    [SerializeField]
    private Transform SlaveParent;

    [SerializeField]
    private List<MeshRenderer> Cables;

    /// <summary>
    /// 停止済みか
    /// </summary>
    private bool isStoped = false;

    void Start()
    {
        //ちょうど良い位置にいるEnemyを押しモードにしておく。

        foreach (Transform slave in SlaveParent)
        {
            var eCon = slave.GetComponent<EnemyController>();
            if (eCon) { eCon.IsPushing = true; }
        }
    }

    public override void UpdateMe()
    {

        if (isStoped) { return; }

        //子オブジェクトが無くなったとき

        if (SlaveParent.childCount == 0)
        {
            isStoped = true;
            if (PowerPlant.Instance) { PowerPlant.Instance.OFF(Cables); }
            return;
        }

        //回転
        CurrentSpeed = RotationSpeed * SlaveParent.childCount;

        // For example, RotationSpeed (0, 30, 0) with three children turns 90 degrees per second
        // around world Y.
        transform.Rotate(CurrentSpeed*Time.deltaTime, Space.World);
    }
}
