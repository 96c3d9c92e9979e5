/*
 * Turns pointer presses and drags on a UI background image into a direction on the x/z plane and
 * moves the child knob image to match. Releasing the pointer resets both. Horizontal and Vertical
 * read that direction and fall back to the Input axes when the matching component is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement; 

public class Joystick : MonoBehaviour,IDragHandler,IPointerUpHandler,IPointerDownHandler {
    private Image bgImg;
    private Image joystickImg;
    public Vector3 InputDirection { set; get; }
    private Vector3 inputVector;

    void Start() {
        bgImg = GetComponent<Image>();
        joystickImg = transform.GetChild(0).GetComponent<Image>();
        InputDirection = Vector3.zero;
    }

    public virtual void OnDrag(PointerEventData ped) {
        Vector2 pos = Vector2.zero;
 
        if(RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos)) {
            pos.x = (pos.x/bgImg.rectTransform.sizeDelta.x);
            pos.y = (pos.y/bgImg.rectTransform.sizeDelta.y);
 
            // The press point becomes a fraction of the background size, then a -1..1 value. For
            // example, with pivot 0 a touch at 3/4 of the width gives 0.75*2-1 = 0.5.
            float x = (bgImg.rectTransform.pivot.x == 1) ? pos.x*2 +1 : pos.x*2 - 1;
            float y = (bgImg.rectTransform.pivot.y == 1) ? pos.y*2 +1 : pos.y*2 - 1;
 
            InputDirection = new Vector3(x,0,y);
            // Limits the vector to unit length so the knob stays on a circle: (1,0,1) has length
            // about 1.41 and becomes about (0.707,0,0.707).
            InputDirection = (InputDirection.magnitude > 1) ? InputDirection.normalized : InputDirection;

            // The knob's offset from the centre is the direction times half the background size.
            joystickImg.rectTransform.anchoredPosition = new Vector3(InputDirection.x*(bgImg.rectTransform.sizeDelta.x/2),
                InputDirection.z * (bgImg.rectTransform.sizeDelta.y / 2));
            
        }
    }
    /// <summary>
    /// A press is handled as a drag, so a tap sets the direction at once.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData ped) {
        OnDrag(ped);
    }
    public virtual void OnPointerUp(PointerEventData ped) {
        InputDirection = Vector3.zero;
        joystickImg.rectTransform.anchoredPosition = Vector3.zero;
    }
    public float Horizontal() {
        // The check is for exactly zero, so the keyboard or gamepad axis is used only while the
        // on-screen stick is idle.
        if (InputDirection.x != 0) return InputDirection.x;
        else return Input.GetAxis("Horizontal");
    }
    public float Vertical() {
        if (InputDirection.z != 0) return InputDirection.z;
        else return Input.GetAxis("Vertical");
    }
}
