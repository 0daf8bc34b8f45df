/*
 * At start, sets cursor lock and visibility from LockCursor. Each frame that the input row fires
 * (N by default), it invokes this object's Button onClick.
 */
using MalbersAnimations;
using UnityEngine;
using UnityEngine.UI;

public class NextScene : MonoBehaviour
{
    public InputRow Input = new InputRow(KeyCode.N);
    public bool LockCursor;

    void Start()
    {
        Cursor.lockState = LockCursor ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = !LockCursor;
    }

    void Update()
    {
        if (Input.GetInput)
        {
            GetComponent<Button>().onClick.Invoke();
        }
    }
}
