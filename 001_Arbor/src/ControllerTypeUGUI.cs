/*
 * Shows only the entry in UGUIs that matches the current controller type. While enabled, it
 * registers in ControllerManager's list and applies the current type at once; it unregisters when
 * disabled.
 */
using UnityEngine;
using InControl;

public class ControllerTypeUGUI : MonoBehaviour {
    [SerializeField] GameObject[] UGUIs;
    private void OnEnable()
    {
        if (ControllerManager.Instance)
        {
            ControllerManager.Instance.ControllerTypeUGUIs.Add(this);
            ChangeCTRL(ControllerManager.Instance.CurrentCTRL);
        }
    }

    private void OnDisable()
    {
        if (ControllerManager.Instance)
        {
            ControllerManager.Instance.ControllerTypeUGUIs.Remove(this);
        }
    }

    // Use this for initialization
	void Start () {
        // Expects one entry per CTRLType value, in enum order, since ChangeCTRL indexes by the
        // enum's integer.
        if (UGUIs.Length != System.Enum.GetNames(typeof(CTRLType)).Length)
        {
            Debug.LogError("エラー　ControllerTypeUGUI");
        }
	}
	

    public void ChangeCTRL(CTRLType ctrl)
    {
        foreach (GameObject UGUI in UGUIs)
        {
            if (UGUI)
                UGUI.SetActive(false);
        }
        // An index past the array or a null entry leaves every entry hidden.
        int index = (int)ctrl;
        
        
        if (UGUIs.Length > index && UGUIs[index])
            UGUIs[index].SetActive(true);
    }
}
