/*
 * Rotates a target object by mouse drag. Pressing the left button snapshots the target's local
 * Euler angles and the cursor position. Each frame the button is held, the cursor movement since
 * the last frame, scaled per axis by rotationSpeed, is added to that stored angle. The reverse
 * flag, toggled by DirectionChange, flips both axes.
 */
using UnityEngine;

public class GameObjectRotator : MonoBehaviour
{
    public GameObject target;
    public Vector2 rotationSpeed;

    Vector2 newAngle = new Vector2(0, 0);
    Vector2 lastMousePosition;

    public bool reverse;

    void Update()
    {
        //マウスを押した箇所の座標をlastMousePositionに格納する。次の処理で使うためと、処理中におけるマウスの位置を分かるようにするため。
        if (Input.GetMouseButtonDown(0))
        {
            newAngle = target.transform.localEulerAngles;
            lastMousePosition = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))//クリックし続けている間の処理
        {
            // In the normal direction, moving the cursor 10 pixels right with rotationSpeed.y 0.5
            // raises newAngle.y by 5 degrees, and vertical movement turns around X.
            if (!reverse)
            {
                //マウスが動いている度に現在の座標と直前の座標から縦横どれだけ動いたかを計算しrotationSpeedをかける。
                newAngle.y -= (lastMousePosition.x - Input.mousePosition.x) * rotationSpeed.y;//localEulerAnglesにマウスを動かした分を足す。
                newAngle.x -= (Input.mousePosition.y - lastMousePosition.y) * rotationSpeed.x;
                target.transform.localEulerAngles = newAngle;//対象を回転
                lastMousePosition = Input.mousePosition;//次の処理で使うため、ここで現在の座標をlastMousePositionに格納する
            }
            else if (reverse)
            {
                // Same deltas with their signs swapped, so the same drag turns the target the
                // opposite way.
                newAngle.y -= (Input.mousePosition.x - lastMousePosition.x) * rotationSpeed.y;//localEulerAnglesにマウスを動かした分を足す。
                newAngle.x -= (lastMousePosition.y - Input.mousePosition.y) * rotationSpeed.x;
                target.transform.localEulerAngles = newAngle;//対象を回転
                lastMousePosition = Input.mousePosition;//次の処理で使うため、ここで現在の座標をlastMousePositionに格納する
            }
        }
    }

    //レバーを押したときに逆方向に回転させる用
    public void DirectionChange()
    {
        if (!reverse)
        {
            reverse = true;
        }
        else
        {
            reverse = false;
        }
    }
}
