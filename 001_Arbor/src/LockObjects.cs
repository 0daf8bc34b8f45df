/*
 * Hides or shows every descendant object in the Hierarchy window whenever this component's values
 * change in the Inspector, depending on 編集可能.
 */
using UnityEngine;

public class LockObjects : MonoBehaviour
{
    public bool 編集可能 = true;

    private void OnValidate()
    {
        // GetComponentsInChildren includes this object's own Transform, which is skipped below. By
        // default it also leaves out inactive descendants, so their flags stay as they were.
        foreach (var item in this.GetComponentsInChildren<Transform>())
        {
            if (item != this.transform)
            {
                if (編集可能)
                {
                    item.gameObject.hideFlags = HideFlags.None;
                }
                else
                {
                    item.gameObject.hideFlags = HideFlags.HideInHierarchy;
                }
            }
        }
    }
}
