/*
 * Places a map marker for the deer. Two world reference points and two canvas reference points
 * define a per-axis linear map from world X and Z to an anchored UI position. The map is set up
 * once in Start and applied each UpdateMe, and the marker is turned against the camera's yaw.
 */
using UnityEngine;
using UnityEngine.UI;
public class DeerMapPosition : UpdateFromEx
{
    Transform     target;
    RectTransform rectTransform;
    [SerializeField] Transform        world00;
    [SerializeField] Transform        world11;
    [SerializeField] RectTransform    canvas00;
    [SerializeField] RectTransform    canvas11;
    Vector2 w00;
    Vector2 w11;
    Vector2 c00;
    Vector2 c11;
    Vector2 wLength;
    Vector2 cLength;
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        w00           = new Vector2(world00.position.x,   world00.position.z);
        w11           = new Vector2(world11.position.x,   world11.position.z);
        c00           = canvas00   .anchoredPosition;
        c11           = canvas11   .anchoredPosition;
        wLength = w11 - w00;
        cLength = c11 - c00;
    }
    public override void UpdateMe()
    {
        // Example: w00 (0,0), w11 (100,200), c00 (0,0) and c11 (50,100); a deer at X 50, Z 100
        // gives (0.5,0.5) × (50,100) = (25,50).
        Vector2 newPos = (new Vector2(DeeeerManager.DPosition.x, DeeeerManager.DPosition.z) - w00) / wLength * cLength + c00;
        if (rectTransform)
        {
            rectTransform.anchoredPosition = newPos;
            rectTransform.SetEulerAngleZ(-Camera.main.transform.eulerAngles.y);
        }
    }
}
