/*
 * Sets the animator's isFlying bool to true once, in Start.
 */
using UnityEngine;
public class Fly : MonoBehaviour
{
    private void Start() => GetComponent<Animator>().SetBool("isFlying", true);
}
