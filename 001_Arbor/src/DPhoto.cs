/*
 * Turns a selfie object on or off at the deer's position and hides the listed objects while it is
 * active, showing them again when it is turned off.
 */
using System.Collections.Generic;
using UnityEngine;

//鹿の自撮り時の動き
public class DPhoto : UpdateFromEx
{
    [SerializeField]
    public GameObject SelfieObj;    //自撮りの元データ

    [SerializeField]
    private List<GameObject> HideObjsInPhoto;   //隠すべきオブジェクト

    private void Awake()
    {
        order = 4;
    }

    public void DoSelfie(bool active)
    {
        SelfieObj.SetActive(active);
        // Moved on both enabling and disabling, after the active flag is set.
        SelfieObj.transform.position = DeeeerManager.DPosition;

        foreach (GameObject _go in HideObjsInPhoto)
        {
            _go.SetActive(!active);
        }
    }
}
