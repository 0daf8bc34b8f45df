/*
 * Records each target's local position and rotation in Start, and PositionInit puts them back,
 * matching by list index.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehiclePostionSetter : MonoBehaviour
{
    [SerializeField] List<Transform> Targets;
    List<Vector3> InitLocalPositions = new List<Vector3>();
    List<Quaternion> InitLocalRotations = new List<Quaternion>();

    // Start is called before the first frame update
    void Start()
    {
        foreach(Transform t in Targets)
        {
            InitLocalPositions.Add(t.localPosition);
            InitLocalRotations.Add(t.localRotation);
        }
    }

    // 初期化
    public void PositionInit()
    {
        // A target list that changed size since Start, or a call before Start, skips the restore
        // so the indexes never point to the wrong pose.
        if (Targets.Count != InitLocalPositions.Count)
            return;

        print("PositionInit");
        for (int i = 0; i < Targets.Count; i++)
        {
            Targets[i].localPosition = InitLocalPositions[i];
            Targets[i].localRotation = InitLocalRotations[i];
        }
    }
}
