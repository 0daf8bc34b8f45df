/*
 * Once StartCreditSuspendingHospital has hidden the hospital scene, scrolls the credits upward in
 * unscaled time and loads the title scene on reaching endPositionY.
 */
using UnityEngine;

/// <summary>
/// 病院のエンディングのクレジット。
/// いつもはタイムラインが流すが、途中でアプリに戻ってきた時（Hospital.AppFocusEvent）は
/// 病院の場面を飛ばして、ここからスクロールを始める。
/// </summary>
public class CreditScroller2 : UpdateFromEx
{
    [SerializeField] RectTransform credits;
    /// <summary>
    /// 飛ばす病院の場面。
    /// </summary>
    [SerializeField] GameObject hospital;
    [SerializeField] float speed = 60f;
    /// <summary>
    /// ここまで上がったら止まり、タイトルに戻る。
    /// </summary>
    [SerializeField] float endPositionY = 3000f;

    bool isScrolling;

    public void StartCreditSuspendingHospital()
    {
        if (hospital) hospital.SetActive(false);
        if (credits) credits.gameObject.SetActive(true);
        isScrolling = true;
    }

    public override void UpdateMe()
    {
        if (!isScrolling || !credits) return;

        Vector2 position = credits.anchoredPosition;
        // Unscaled time keeps the credits moving while the time scale is zero. At speed 60, a
        // climb from y 0 to 3000 takes 50 seconds.
        position.y += speed * Time.unscaledDeltaTime;
        if (position.y >= endPositionY)
        {
            // The position is clamped to the end, and switching isScrolling off means the title
            // scene loads only once.
            position.y = endPositionY;
            isScrolling = false;
            SceneChanger.Load(SceneName.Title);
        }
        credits.anchoredPosition = position;
    }
}
