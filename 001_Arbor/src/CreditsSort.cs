/*
 * Plays the boss-deer BGM, then reorders targetParent's children from startIndex onward by name,
 * keeping the earlier children and the final child where they were.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;

public class CreditsSort : MonoBehaviour
{
    [SerializeField] Transform targetParent;

    [SerializeField] int startIndex;

    void Start()
    {
        BGMManager.PlayBGM_BossDeer();
        Initialize();
    }

    public void Initialize()
    {
        var lastChild = targetParent.GetChild(targetParent.childCount - 1);
        lastChild.parent = null;

        var box = new GameObject().transform;

        var childCount = targetParent.childCount;

        var children = new List<Transform>();
        for (int i = startIndex; i < childCount; i++)
        {
            // Always index startIndex: moving a child into the box shifts the next one down into
            // that slot.
            var child = targetParent.GetChild(startIndex);
            children.Add(child);
            child.parent = box;
        }

        children = children.OrderBy(x => x.name).ToList();

        for (int i = 0; i < children.Count; i++)
        {
            // Reparenting appends each child at the end, so they come back in name order.
            children[i].parent = targetParent;
        }

        lastChild.parent = targetParent;

    }

}
