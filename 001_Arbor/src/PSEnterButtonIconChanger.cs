/*
 * Holds two serialized sprites, circle and cross, set in the Inspector.
 */
using UnityEngine;

public class PSEnterButtonIconChanger : MonoBehaviour
{

    [SerializeField]
    Sprite circleSprite, crossSprite;
}
