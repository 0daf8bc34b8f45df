/*
 * Holds a vehicle's selectable meshes and its ride and get-off points. MeshChange shows the mesh
 * at the given index and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 乗れる乗り物。見た目の切り替えと、乗る位置・降りる位置（VehicleChanger が使う）。
/// </summary>
public class DVehicleController : MonoBehaviour
{
    /// <summary>
    /// 見た目の候補。止まっていた車と同じ番号のものを出す。
    /// </summary>
    [SerializeField] List<GameObject> meshes = new List<GameObject>();

    [SerializeField] Transform ridePosition;
    [SerializeField] Transform getOffPosition;

    public Transform RidePosition
    {
        get { return ridePosition; }
    }

    /// <summary>
    /// 無ければ乗り物の位置で降りる。
    /// </summary>
    public Transform GetOffPosition
    {
        get { return getOffPosition; }
    }

    public void MeshChange(int meshIndex)
    {
        // 範囲外なら今の見た目のまま
        if (meshIndex < 0 || meshIndex >= meshes.Count) return;

        // For example, index 2 with four meshes enables only the third. Null entries are skipped.
        for (int i = 0; i < meshes.Count; i++)
        {
            if (meshes[i]) meshes[i].SetActive(i == meshIndex);
        }
    }
}
