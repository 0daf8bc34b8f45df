/*
 * Finds the point the antlers can stick to and shows an aiming mark for it. Each update it checks
 * the RaycastDraw children in order, and the first hit whose tag is not in IgnoreTagList and whose
 * layer is not Ground becomes the stick point, normal and object, while the mark eases toward its
 * screen position. With no such hit, the mark is hidden and eased back to its local origin, and
 * the point and object are cleared. HeadController reads the result through IsStickable and the
 * Stick accessors.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RayController : UpdateFromEx
{
    [Serializable]
    public class Marks
    {
        public Sprite Mark_Normal;
        public Sprite Mark_CanStuck;
        public Sprite Mark_CanGrab;
        public void MarkChange(Image image, Sprite sprite)
        {
            // Assigns only when the sprite differs.
            if (image.sprite != sprite)
                image.sprite = sprite;
        }
    }

    [SerializeField] Marks marks;
    [SerializeField] LayerMask ignoreLayer;
    [SerializeField] List<string> IgnoreTagList;
    [SerializeField] Transform fromTra;          //角を表示する起点
    [SerializeField] public Transform toTra;     //基本的な角を表示する終点
    [SerializeField] Transform toTra_min;        //角の表示が短い時の終点．基本的にはここにはつき刺さらない。上で指定されている長さより近い時に差す。どちらかというとつき刺さったときの帰り用
    [SerializeField] float TargetBackSpeed = 10;
    private Image TargetMark;
    Vector3 stickPosi = Vector3.zero;
    /// <summary>
    /// Not cleared when no hit is found, so it keeps the last hit's normal; read it only after
    /// IsStickable.
    /// </summary>
    Vector3 stickNormal = Vector3.zero;
    float distance;
    float distance_min;
    GameObject stickObj;

    [SerializeField] Transform raycastDrawsParent;
    [SerializeField] Transform lightningEnd;

    List<RaycastDraw> RaycastDrawsList = new List<RaycastDraw>();
    void Start()
    {
        distance = Vector3.Distance(fromTra.position, toTra.position);
        distance_min = Vector3.Distance(fromTra.position, toTra_min.position);
        this.TargetMark = UIManager.Instance.ShotTargetImage;
        // Each RaycastDraw under raycastDrawsParent gets this ignoreLayer; list order follows the
        // hierarchy and sets the priority used in RayCheck.
        foreach (RaycastDraw raycastDraw in raycastDrawsParent.GetComponentsInChildren<RaycastDraw>())
        {
            raycastDraw.IgnoreLayer = ignoreLayer;
            RaycastDrawsList.Add(raycastDraw);
        }
    }

    public override void UpdateMe()
    {
        RayCheck();
    }

    private void RayCheck()
    {
        foreach (var raycastDraw in RaycastDrawsList)
        {
            if(raycastDraw.RayCheck())
            {
                var hitTransform = raycastDraw.Hit.transform;
                if (!(IgnoreTagList.Contains(hitTransform.tag) || hitTransform.gameObject.layer == LayerMask.NameToLayer("Ground")))
                {
                    stickPosi = raycastDraw.Hit.point;
                    stickNormal = raycastDraw.Hit.normal;
                    stickObj = hitTransform.gameObject;
                    // The mark is shown only in Normal and Ragdoll, the states in which
                    // HeadController allows a launch.
                    if (DeeeerManager.StateEquals(DSTATE.Normal) || DeeeerManager.StateEquals(DSTATE.Ragdoll))
                    {
                        TargetMark.enabled = true;
                    }
                    else
                    {
                        TargetMark.enabled = false;
                    }
                    marks.MarkChange(TargetMark, marks.Mark_CanStuck);

                    var screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, raycastDraw.Hit.point);
                    // Eases toward the hit's screen point by TargetBackSpeed * deltaTime of the
                    // remaining gap per frame, for example 10 * 0.016 = 0.16.
                    TargetMark.rectTransform.position=Vector3.Lerp(TargetMark.rectTransform.position, screenPoint, TargetBackSpeed * Time.deltaTime); 
                    // Returning here skips the clearing below, so only the first valid hit counts.
                    return;
                }
            }
        }
        TargetMark.enabled = false;
        TargetMark.rectTransform.localPosition = Vector3.Lerp(TargetMark.rectTransform.localPosition, Vector3.zero, TargetBackSpeed * Time.deltaTime);
        marks.MarkChange(TargetMark,marks.Mark_Normal);
        // Zeroing stickPosi and nulling stickObj makes IsStickable false.
        stickPosi = Vector3.zero;
        stickObj = null;
    }


    public bool CanGrab(GameObject target)
    {
        return false;
    }

    public Vector3 StickPosition()
    {
        return this.stickPosi;
    }
    public Vector3 StickNormal()
    {
        return this.stickNormal;
    }
    public GameObject StickObj()
    {
        return this.stickObj;
    }
    public bool IsStickable()
    {
        // A hit exactly at the world origin has zero magnitude and is treated as no hit.
        return Vector3.Magnitude(this.stickPosi) > Mathf.Epsilon && stickObj;
    }
}
