/*
 * Keeps a child ETCImage's alpha texture in step with a child Button by calling UpdateAlphaTexture
 * on pointer down, up, enter and exit, and whenever the button's interactable flag changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ETCButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {

    //use GetComponentInChildren, assume the 1st child component will be the type of that component
    ETCImage img;
    Button button;
    /// <summary>
    /// Last seen interactable value, so Update refreshes the texture only when the flag flips, not
    /// every frame.
    /// </summary>
    bool interact;

    private void Awake() {
        img = GetComponentInChildren<ETCImage>();
        button = GetComponentInChildren<Button>();
        // Seeding from the current state keeps the first Update from triggering a needless
        // refresh.
        interact = button.interactable;
    }

    public void OnPointerDown(PointerEventData eventData) {
        img.UpdateAlphaTexture();
    }
    public void OnPointerUp(PointerEventData eventData) {
        img.UpdateAlphaTexture();
    }

    public void OnPointerEnter(PointerEventData eventData) {
        img.UpdateAlphaTexture();
    }

    public void OnPointerExit(PointerEventData eventData) {
        img.UpdateAlphaTexture();
    }

    public void Update() {
        if (button.interactable != interact) {
            interact = button.interactable;
            img.UpdateAlphaTexture();
        }
    }
}
