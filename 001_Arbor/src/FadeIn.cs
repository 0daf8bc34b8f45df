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
        Image i = GetComponent<Image>();
        // Forcing full alpha first makes every fade start from opaque.
        i.color = new Color(i.color.r, i.color.g, i.color.b, 1);
        // SetUpdate(true) ignores timeScale, so the fade runs even with time stopped.
        i.DOFade(0, duration).SetUpdate(true);
    }
}
