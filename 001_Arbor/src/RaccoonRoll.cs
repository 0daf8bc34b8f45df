using UnityEngine;
using DG.Tweening;
using System.Collections;

/// <summary>
/// Drives the rider's Walk parameter from movement input. It also switches between the deer meshes
/// and the children of humanTransform when the rider mounts or dismounts.
/// </summary>
public class RaccoonRoll : MonoBehaviour {
    [SerializeField]
    Transform humanTransform;

    [SerializeField]
    Animator humanAnimator;

    void Update()
    {
        // The Walk value ranges from 0 to 2. For example, h = 1 and v = -1 give 2.
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");

        // Either axis moving makes the rider walk, whatever their signs.
        this.humanAnimator.GetComponent<Animator>().SetFloat("Walk", Mathf.Abs(h) + Mathf.Abs(v));
    }


    public void Mounted()
    {
        // The body swap is delayed by one second in a coroutine. Mounted itself returns at once.
        StartCoroutine(waitAndBodyChange());
    }

    IEnumerator waitAndBodyChange()
    {
        yield return new WaitForSeconds(1f);

        DeeeerManager.Instance.DMeshScript.AllMeshObjectHide();
        foreach (Transform child in humanTransform)
        {
            child.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the rider's children at once. Nothing here shows the deer meshes again.
    /// </summary>
    public void DisMounted()
    {       
        foreach (Transform child in humanTransform)
        {
            child.gameObject.SetActive(false);
        }
    }
}
