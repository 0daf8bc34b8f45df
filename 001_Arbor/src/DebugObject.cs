/*
 * Holds two arrow-key arrays, two counters starting at zero and a serialized Weapons object; the
 * class declares no methods.
 */
using UnityEngine;

/// <summary>
/// 　 　∧＿∧
/// 　　（｡･ω･｡)つ━✫・*。
/// 　＼　⊃　　 　　　/＼
/// 　　 　しーＪ　　　＼／
///  DebugObjectクラス
/// </summary>
public class DebugObject : UpdateFromEx
{
    private UnityEngine.KeyCode[] keyCodes = new KeyCode[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow };
    /// <summary>
    /// Eight keys long: two ups, two downs, then left and right twice.
    /// </summary>
    private UnityEngine.KeyCode[] KONMAICommand = new KeyCode[] { KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightArrow };
    private int cmdSeq = 0;
    private int kcnt = 0;
    [SerializeField]
    private GameObject Weapons = null;

}
