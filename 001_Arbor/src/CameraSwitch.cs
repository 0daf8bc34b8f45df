/*
 * Cycles through a set of camera objects, keeping just one active and showing its name in a UI
 * text; the index starts at 0, so OnEnable shows the first object's name.
 */
using UnityEngine;
using UnityEngine.UI;


public class CameraSwitch : MonoBehaviour
{
    public GameObject[] objects;        // 切り替える対象のカメラオブジェクトたち
    public Text text;                   // カメラオブジェクトの名前表示用

    private int m_CurrentActiveObject;  // アクティブにする対象カメラのインデックス


    void OnEnable()
    {
        text.text = objects[m_CurrentActiveObject].name;
    }

    public void NextCamera()
    {
        // Wraps past the end: with three objects and index 2, the next index is 0.
        int nextactiveobject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(i == nextactiveobject);
        }

        m_CurrentActiveObject = nextactiveobject;
        text.text = objects[m_CurrentActiveObject].name;
    }
}
