using UnityEngine;

/// <summary>
/// 子オブジェクトランダムでSetActiveする。
/// </summary>
public class RandomActiveChildren : UpdateFromEx
{
    /// <summary>
    /// rect表示確率 / 100
    /// </summary>
    [SerializeField]
    private int percent = 50;

    /// <summary>
    /// Shows each child with the percent field's chance.
    /// </summary>
    private void Start()
    {
        InactiveChildren(100 - percent);
    }

    /// <summary>
    /// 親オブジェクトの子オブジェクトランダムでSetActiveする。
    /// </summary>
    /// <param name="inactivePercent">非有効になる確率。50なら50%</param>
    private void InactiveChildren(int inactivePercent)
    {
        foreach (Transform item in transform)
        {
            // Random.Range with ints excludes 100, so inactivePercent of 50 hides each child with 50% chance.
            if (UnityEngine.Random.Range(0, 100) < inactivePercent) item.gameObject.SetActive(false);
        }
    }
}
