/*
 * Switches the StandaloneInputModule's axis names, so navigation reads the UI axes while the
 * inventory is active and the default axes otherwise. Start polls PlayerUIManager once per frame
 * until it exposes an inventory, and only then caches the module. Until both are set, Update
 * changes nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIControls : MonoBehaviour
{
    private GameObject inventory;
    private StandaloneInputModule inputModule;
    
    private const string defaultHorizontal = "Horizontal";
    private const string defaultVertical = "Vertical";
    
    public string uiHorizontal = "HorizontalUI";
    public string uiVertical = "VerticalUI";
    
    private System.Collections.IEnumerator Start()
    {
        // Yielding each frame lets UIManager spawn the inventory in its own Start before the next
        // check.
        while (inventory == null)
        {
            inventory = PlayerUIManager.instance.inventory;
            yield return null;
        }
        
        inputModule = GetComponent<StandaloneInputModule>();
    }

    void Update()
    {
        if (inventory != null && inputModule != null)
        {
            if (inventory.activeSelf)
            {
                inputModule.horizontalAxis = uiHorizontal;
                inputModule.verticalAxis = uiVertical;
            }
            else
            {
                inputModule.horizontalAxis = defaultHorizontal;
                inputModule.verticalAxis = defaultVertical;
            }
        }
    }
}
