/*
 * Turns mouse and touch presses on four UI buttons into car input. Pointer events record, per
 * pointer slot, whether it is down and the name of the object under it. Each frame, Update folds
 * all slots into left, right, down and up flags and sends them to CarUIController as pressed or
 * unpressed, using indices 0 to 3.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MultiTouchUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
    private CarUIController carUIController;

    /// <summary>
    /// Eight slots indexed by pointerId + 3, each holding whether that pointer is down and the
    /// object name it last reported.
    /// </summary>
    private bool[] pointersDown = new bool[8];
    private string[] pointersObject = { string.Empty , string.Empty , string.Empty , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, };

    private void Start() {
        carUIController = GameObject.Find("SceneManager").GetComponent<CarUIController>();
    }

    private void Update() {
        bool left = false;
        bool right = false;
        bool down = false;
        bool up = false;

        // A direction stays pressed while any slot still names its button, so with two fingers on
        // LEFT, lifting one keeps left pressed.
        for (var i = 0; i < pointersDown.Length; i++) {
            if (pointersDown[i] && pointersObject[i] == "LEFT") left = true;
            if (pointersDown[i] && pointersObject[i] == "RIGHT") right = true;
            if (pointersDown[i] && pointersObject[i] == "DOWN") down = true;
            if (pointersDown[i] && pointersObject[i] == "UP") up = true;
        }

        if (left) {
            carUIController.CarInputButtonPressed(0);
        }
        else {
            carUIController.CarInputButtonUnPressed(0);
        }
        if (right) {
            carUIController.CarInputButtonPressed(1);
        }
        else {
            carUIController.CarInputButtonUnPressed(1);
        }
        if (down) {
            carUIController.CarInputButtonPressed(2);
        }
        else {
            carUIController.CarInputButtonUnPressed(2);
        }
        if (up) {
            carUIController.CarInputButtonPressed(3);
        }
        else {
            carUIController.CarInputButtonUnPressed(3);
        }
    }

    public void OnPointerDown(PointerEventData pointerEventData) {
        // The offset of 3 puts pointer id -3 in slot 0 and id 4 in slot 7.
        UpdatePointer(pointerEventData.pointerId + 3, pointerEventData.pointerCurrentRaycast.gameObject.name);
    }

    public void OnPointerUp(PointerEventData pointerEventData) {
        DeletePointer(pointerEventData.pointerId + 3);
    }

    public void OnDrag(PointerEventData pointerEventData) {
        GameObject over = pointerEventData.pointerCurrentRaycast.gameObject;
        // Dragging off a button renames the slot, so that direction unpresses even while the
        // pointer is still down.
        UpdatePointer(pointerEventData.pointerId + 3, over ? over.name : string.Empty);
    }

    public void UpdatePointer(int id, string objectName) {
        // Ids past slot 7 are ignored.
        if (id >= pointersDown.Length) return;
        pointersDown[id] = true;
        pointersObject[id] = objectName;
    }

    public void DeletePointer(int id) {
        if (id >= pointersDown.Length) return;
        pointersDown[id] = false;
        pointersObject[id] = string.Empty;
    }
}
