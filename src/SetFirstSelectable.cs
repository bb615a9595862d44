/*
 * Makes this object the EventSystem's selected object every time it is enabled, waiting frame by
 * frame until an EventSystem exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.EventSystems;
public class SetFirstSelectable : MonoBehaviour
{
    EventSystem eSystem;

    void OnEnable()
    {
        //every time activate, reset selected first button
        StartCoroutine(SetSelectable());
    }

    IEnumerator SetSelectable()
    {
        while (eSystem == null)
        {
            eSystem = EventSystem.current;
            if (eSystem == null)
                yield return null;
        }

        // Clearing first deselects whatever was selected before, and this object is selected one
        // frame later.
        eSystem.SetSelectedGameObject(null);
        yield return null;

        eSystem.SetSelectedGameObject (gameObject);
    }
}
