/*
 * Pause menu toggle for scenes without a UIManager, using its own MenuParent. Opening sets the
 * time scale to zero and closing sets it to one.
 */
using UnityEngine;

public class MenuManagerWithoutUIManager : SingletonSerializedMonoBehaviour<MenuManagerWithoutUIManager>
{
    [SerializeField] public SelectableButtonParent MenuParent;

    public static bool IsOpen
    {
        // False when no instance exists.
        get { return MenuManagerWithoutUIManager.Instance ? MenuManagerWithoutUIManager.Instance.MenuParent.IsOpen : false; }
    }
    
    public void DoMenu(bool open)
    {
        MenuParent.SetActive(open);

        if (open)
        {
            TimeScaleManager.ToZero();
        }
        else
        {
            TimeScaleManager.ToOne();
        }
    }
}
