/*
 * Moves the attached object to the mouse's screen position every frame.
 */
using UnityEngine;

public class CenterOnMouse : MonoBehaviour
{
    void Update()
    {
        MousePos();
    }

    private void MousePos()
    {
        transform.position = Input.mousePosition;
    }
}
