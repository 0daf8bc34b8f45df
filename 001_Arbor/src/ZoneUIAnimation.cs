/*
 * Declares an empty MonoBehaviour component that holds no state or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class ZoneUIAnimation : MonoBehaviour
{
    
}
