/*
 * Holds a free-text note that the Inspector shows in a ten-line text box.
 */
using UnityEngine;

public class Memo : MonoBehaviour
{
    [Multiline(10)]
    public string test;
}
