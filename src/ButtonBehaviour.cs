/*
 * Hovering the pointer over this element makes it the EventSystem's current selection, so mouse
 * hover and keyboard navigation agree.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonBehaviour : EventTrigger
{
    
    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        EventSystem.current.SetSelectedGameObject(gameObject);
    }

}
