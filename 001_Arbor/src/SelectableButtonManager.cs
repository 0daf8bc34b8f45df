/*
 * Keeps one shared list of selectable buttons and the index of the selected one, and each frame
 * moves that selection from left-stick presses along each button's up, down, left and right
 * neighbours. Groups join through SetupButton, which selects their first button, and leave through
 * RemoveButtons, which deselects the current button and resets the index to zero. Both Change
 * overloads deselect the old button, play sound 0 and select the new one. The static overload
 * steps by an offset with wrap-around instead of jumping to a given button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectableButtonManager : SingletonMonoBehaviour<SelectableButtonManager>
{
    public List<SelectableButton> SelectableButtonList = new List<SelectableButton>();

    /// <summary>
    /// Position in SelectableButtonList, not a button reference, so it must be kept in range
    /// whenever the list changes.
    /// </summary>
    private int currentButtonIndex = 0;
    public static int CurrentButtonIndex
    {
        get => Instance.currentButtonIndex;
        set => Instance.currentButtonIndex = value;
    }

    public SelectableButton CurrentSelectedButton
    {
        get
        {
            if (SelectableButtonList.Count <= CurrentButtonIndex)
            {
                print("SelectableButtonListの数がおかしい");
                return null;
            }

            return SelectableButtonList[CurrentButtonIndex];
        }
    }

    public void Update()
    {
        UpdateInput();
    }

    public void UpdateInput()
    {
        if (ExistButtons() == false)
        {
            return;
        }

        // The selected button handles its input before the stick checks, so the button that was
        // selected at the start of the frame gets this frame's input.
        CurrentSelectedButton.UpdateInput();

        // The four checks are independent: if two directions fire in one frame, the second reads
        // the index already moved by the first and steps on from that button.
        if (StickInputManager.IsPressed_LeftStick_Down)
        {
            Change(Instance.SelectableButtonList[CurrentButtonIndex].nextDown);
        }
        if (StickInputManager.IsPressed_LeftStick_Up)
        {
            Change(Instance.SelectableButtonList[CurrentButtonIndex].nextUp);
        }
        if (StickInputManager.IsPressed_LeftStick_Left)
        {
            Change(Instance.SelectableButtonList[CurrentButtonIndex].nextLeft);
        }
        if (StickInputManager.IsPressed_LeftStick_Right)
        {
            Change(Instance.SelectableButtonList[CurrentButtonIndex].nextRight);
        }


    }

    public static void RemoveButtons(List<SelectableButton> SelectableButtons)
    {
        if (Instance == null)
        {
            return;
        }

        // The old selection is deselected only while its index still points inside the list.
        if (CurrentButtonIndex < Instance.SelectableButtonList.Count)
        {
            Instance.SelectableButtonList[CurrentButtonIndex].Deselect();
        }

        // The index is reset before any removal, so it points at whatever button ends up first
        // rather than past the shortened list.
        CurrentButtonIndex = 0;

        foreach (SelectableButton button in SelectableButtons)
        {
            // Clearing IsPointerIn stops a removed button from still counting as hovered.
            button.IsPointerIn = false;
            Instance.SelectableButtonList.Remove(button);
        }
    }

    /// <summary>
    /// Throws on an empty group; the first button of the added group becomes the selected one, in
    /// place of the button selected before.
    /// </summary>
    public static void SetupButton(List<SelectableButton> sbl)
    {
        if (Instance == null)
        {
            return;
        }

        // New buttons are appended and each one starts deselected.
        foreach (SelectableButton button in sbl)
        {
            Instance.SelectableButtonList.Add(button);
            button.Deselect();
        }
        // Appending leaves earlier entries in place, so the old index still names the button that
        // was selected before.
        Instance.SelectableButtonList[CurrentButtonIndex].Deselect();
        // IndexOf returns the first match, so if sbl[0] was already in the list, its earlier entry
        // becomes the selection.
        CurrentButtonIndex = Instance.SelectableButtonList.IndexOf(sbl[0]);
        sbl[0].Select();
    }

    public void Change(SelectableButton selectableButton)
    {
        // A null neighbour or a button not in the list gives -1, which fails the range check, so
        // nothing changes and no sound plays.
        int i = SelectableButtonList.IndexOf(selectableButton);

        if (i >= 0 && i < Instance.SelectableButtonList.Count)
        {
            SoundManager.PlaySound(0);
            Instance.SelectableButtonList[CurrentButtonIndex].Deselect();
            CurrentButtonIndex = i;
            Instance.SelectableButtonList[CurrentButtonIndex].Select();
        }
    }

    public static void Change(int next)
    {
        // An offset of zero returns before the sound plays.
        if (next == 0)
        {
            return;
        }

        if (Instance == null)
        {
            return;
        }

        if (ExistButtons() == false)
        {
            return;
        }

        SoundManager.PlaySound(0);

        // Mathf.Repeat wraps the sum into 0..Count-1. With 5 buttons, index 4 plus 1 gives 0, and
        // index 0 minus 1 gives 4.
        int nextIndex = (int)Mathf.Repeat(CurrentButtonIndex + next, Instance.SelectableButtonList.Count);
        Instance.SelectableButtonList[CurrentButtonIndex].Deselect();
        CurrentButtonIndex = nextIndex;
        Instance.SelectableButtonList[CurrentButtonIndex].Select();
    }

    public static bool ExistButtons()
    {
        if (Instance == null)
        {
            return false;
        }

        if (Instance.SelectableButtonList == null)
        {
            return false;
        }

        return Instance.SelectableButtonList.Count > 0;
    }
}
