using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer positions are in screen pixels. This matches the window's position only where that
/// position is also in screen pixels, as on a Screen Space - Overlay canvas.
/// </summary>
public class MoveUIWindow : MonoBehaviour, IDragHandler, IBeginDragHandler {
	Vector3 distanceFromMouse;

	public void OnBeginDrag (PointerEventData eventData)
	{
		// The grab offset is stored once per drag.
		distanceFromMouse = (Vector3)eventData.position - transform.position;
	}

    // apply the distance to the mouse so that the ui does not snap to the position of the mouse
	public void OnDrag (PointerEventData eventData)
	{
		transform.position = (Vector3)eventData.position - distanceFromMouse;
	}
}
