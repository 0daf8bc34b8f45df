/*
 * Drives a virtual UI cursor from the left stick or the mouse and dispatches UI events by hand.
 * Each frame while not paused, it moves the cursor, raycasts the UI under it, and sends click,
 * drag and enter/exit events to the hit objects, front first.
 */
using System.Collections.Generic;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CursorController : UpdateFromEx {
    public bool IsEnable = true;
    RectTransform cursor;
    Image image;
    // 移動速度
    float speed = 500;
    List<RaycastResult> results = new List<RaycastResult>();

    [SerializeField]
    RectTransform canvas;

    // Use this for initialization
    void Start() {
        image = GetComponent<Image>();
        Cursor.lockState = CursorLockMode.None;
        cursor = GetComponent<RectTransform>();
        cursor.anchoredPosition = Vector2.zero;
        // Seeding this means the mouse takes over only after it actually moves.
        lastMousePosition = Input.mousePosition;
        // A single PointerEventData is reused for every raycast and event.
        ev = new PointerEventData(EventSystem.current);
    }

    Vector2 moveDelta;
    Vector2 clamp;
    PointerEventData ev;
    PointerEventData lastEv;
    GameObject lastEvObj;
    Vector3 lastMousePosition;
    // Update is called once per frame
    public override void UpdateMe()
    {
        if (IsEnable)
            UpdateCursor();
    }

    void UpdateCursor()
    {
        if (TimeScaleManager.TimeScale == 0) return;
        Cursor.visible = false;
        UpdatePosition();
        CheckUI();
    }


    void UpdatePosition()
    {
        // Stick deflection is scaled by speed and deltaTime; a full right push over a 0.02 s frame
        // moves the cursor 10 units.
        moveDelta = InputUtility.ActiveDevice.LeftStick;
        moveDelta *= speed * Time.deltaTime;
        cursor.anchoredPosition += moveDelta;
        // Any mouse movement snaps the cursor to the mouse. Only on frames without mouse movement
        // is the stick-driven position clamped to half the canvas size each way; a 1920-wide
        // canvas allows x from -960 to 960.
        if (!Mathf.Approximately(Input.mousePosition.x, lastMousePosition.x) || !Mathf.Approximately(Input.mousePosition.y, lastMousePosition.y))
        {
            lastMousePosition = Input.mousePosition;
            cursor.position = Input.mousePosition;
        }
        else
        {

            clamp.x = Mathf.Clamp(cursor.anchoredPosition.x, -canvas.sizeDelta.x / 2, canvas.sizeDelta.x / 2);
            clamp.y = Mathf.Clamp(cursor.anchoredPosition.y, -canvas.sizeDelta.y / 2, canvas.sizeDelta.y / 2);
            cursor.anchoredPosition = clamp;
        }
    }
    void CheckUI()
    {
        ev.position = cursor.position;
        // A new list is made every frame, replacing the field's earlier one.
        results = new List<RaycastResult>();
        // スクリーン上にポインタがある衝突したオブジェクトを配列にして取得
        EventSystem.current.RaycastAll(ev, results);

        if (results.Count > 0)
        {
            // A mouse click over any UI hit plays the click sound.
            if (Input.GetMouseButtonDown(0)) SoundManager.PlaySound(0, 1, Vector3.zero);
        }
        // 一番手前にあるオブジェクトを取得
        foreach (var result in results)
        {
            // A Jump press sends a click to each hit in turn; the first one that handles it plays
            // the sound and ends the loop.
            if (InputUtility.GetButtonDown("Jump"))
            {
                ExecuteEvents.EventFunction<IPointerClickHandler> clickHandler = delegate (IPointerClickHandler handler, BaseEventData ev)
                {
                    handler.OnPointerClick((PointerEventData)ev);
                };
                if (ExecuteEvents.Execute(result.gameObject, ev, clickHandler))
                {
                    SoundManager.PlaySound(0, 1, Vector3.zero);
                    break;
                }
            }
            // While Jump is held, a drag goes to the first hit that handles it.
            if (InputUtility.GetButton("Jump"))
            {
                ExecuteEvents.EventFunction<IDragHandler> dragHandler = delegate (IDragHandler handler, BaseEventData ev)
                {
                    handler.OnDrag((PointerEventData)ev);
                };
                if (ExecuteEvents.Execute(result.gameObject, ev, dragHandler))
                {
                    break;
                }
            }
            // For a new hover target, enter is sent. Once a hit accepts it, the previous object
            // gets exit and becomes the new remembered one. When nothing is under the cursor the
            // loop does not run, so no exit is sent.
            if (!lastEvObj || lastEvObj != result.gameObject)
            {
                ExecuteEvents.EventFunction<IPointerEnterHandler> handlerEnter = delegate (IPointerEnterHandler handler, BaseEventData ev) {
                    handler.OnPointerEnter((PointerEventData)ev);
                    
                };
                if (ExecuteEvents.Execute(result.gameObject, ev, handlerEnter))
                {
                    if (lastEvObj)
                    {
                        ExecuteEvents.EventFunction<IPointerExitHandler> handlerExit = delegate (IPointerExitHandler handler, BaseEventData lastEv)
                        {
                            handler.OnPointerExit((PointerEventData)lastEv);
                        };
                        ExecuteEvents.Execute(lastEvObj, this.lastEv, handlerExit);
                    }
                    this.lastEv = ev;
                    lastEvObj = result.gameObject;
                    break;
                    
                }
            }
            else
            {
                // The hovered object is still the frontmost that takes the enter: nothing behind it
                // gets one.
                break;
            }
        }
    }
}
