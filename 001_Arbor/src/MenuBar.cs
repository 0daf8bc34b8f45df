/*
 * Tab bar whose Buttons, ButtonsChildren and Panels lists are parallel and share one index, so
 * they need equal lengths. Left-stick presses, polled in UpdateMe, step currentIndex with
 * wraparound. Change does not select directly: it sends a pointer click to the button at the new
 * index, so any handlers on that button run. Selected recolours the tabs and shows only the panel
 * that matches the given image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuBar : UpdateFromEx
{
    [SerializeField]
    Color color_Normal;

    [SerializeField]
    Color color_Selected;

    [SerializeField]
    List<Image> Buttons;

    [SerializeField]
    List<Image> ButtonsChildren;

    [SerializeField]
    List<GameObject> Panels;

    int currentIndex;

    private void Start()
    {
        // Start selects the first button, so an empty Buttons list throws here.
        Selected(Buttons[0]);
    }

    public override void UpdateMe()
    {
        if (StickInputManager.IsPressed_LeftStick_Right)
        {
            Change(true);
        }

        if (StickInputManager.IsPressed_LeftStick_Left)
        {
            Change(false);
        }
    }

    public void Change(bool next)
    {
        if (next)
            currentIndex++;
        else
            currentIndex--;

        // With three buttons, next from index 2 gives 3, which wraps to 0; previous from 0 gives
        // -1, which wraps to 2.
        if (currentIndex >= Buttons.Count)
            currentIndex = 0;
        if (currentIndex < 0)
            currentIndex = Buttons.Count - 1;

        ExecuteEvents.Execute(
            Buttons[currentIndex].gameObject,
            new PointerEventData(EventSystem.current),
            ExecuteEvents.pointerClickHandler);
    }

    public void Selected(Image obj)
    {
        int index = Buttons.IndexOf(obj);

        // An image not in Buttons is ignored, and the current selection stays.
        if (index < 0) return;

        currentIndex = index;

        for (int i = 0; i < Buttons.Count; i++)
        {
            Buttons[i].color = color_Normal;
            // Child colours are the inverse of their button's, so the chosen tab's child gets
            // color_Normal while the others get color_Selected.
            ButtonsChildren[i].color = color_Selected;

            Panels[i].SetActive(false);
        }            

        Buttons[currentIndex].color = color_Selected;
        ButtonsChildren[currentIndex].color = color_Normal;

        Panels[currentIndex].SetActive(true);
    }
}
