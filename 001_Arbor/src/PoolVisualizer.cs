/*
 * A component that only holds a list of PoolData entries, which starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PoolVisualizer : MonoBehaviour
{
    public List<PoolData> allPoolData = new List<PoolData>();
}
