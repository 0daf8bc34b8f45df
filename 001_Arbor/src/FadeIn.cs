/*
 * On Awake the Image becomes fully opaque, and DOTween then fades its alpha to zero over duration
 * seconds. SetUpdate(true) runs the tween on unscaled time, so it still plays while time scale is
 * zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
///     シーン開始時に自動でフェードインする。
/// </summary>
[RequireComponent(typeof(Image))]
public class FadeIn : MonoBehaviour
{
    [SerializeField] float duration = 5f;
    private void Awake() => FadeInStart();
    public void FadeInStart()
    {
        print("FadeIn");
        Image image = GetComponent<Image>();
        image.color = new Color(image.color.r, image.color.g, image.color.b, 1);
        image.DOFade(0, duration).SetUpdate(true);
    }
}
