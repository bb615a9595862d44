using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's UI, kept across scene loads: health, gold, the save text, the dialogue text box,
/// the item tooltip, the ghost's bubble, the fade screen, the charge bar and the inventory, which
/// the Inventory button opens and closes unless a dialogue or the pause menu is up.
/// </summary>
public class PlayerUIManager : MonoBehaviour
{
	public static PlayerUIManager instance;

	[HideInInspector]
	public GameObject inventory;

	[Header("Player Status")]
	public Text healthText;
	public Text goldText;
	public GameObject saveText;
	public ChargeBarBehaviour chargeBar;

	[Header("Dialogue")]
	public GameObject textBox;
	public Text nameText;
	public Image portrait;
	public Text dialogueText;

	[Header("Item Tooltip")]
	public GameObject toolTip;
	public Text toolTipText;

	[Header("Ghost")]
	public GameObject ghostBubble;
	public Text bubbleText;

	public CanvasGroup fadeScreen;

	void Awake ()
	{
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Start ()
	{
		UpdateMaxHealth ();
		UpdateCoin ();
	}

	void Update ()
	{
		if (Input.GetButtonDown ("Inventory") && !textBox.activeSelf && Time.timeScale == 1f) {
			inventory.SetActive (!inventory.activeSelf);
		}
	}

	// the change itself is already in the player's data, so the health shown is read from there
	public void UpdateHealthUI (int points)
	{
		PlayerData data = PlayerBehaviour.instance.playerData;
		healthText.text = data.CurrentHealth + "/" + data.maxHealth;
	}

	public void UpdateMaxHealth ()
	{
		UpdateHealthUI (0);
	}

	public void UpdateCoin ()
	{
		goldText.text = PlayerBehaviour.instance.playerData.currentGold + "G";
	}

	public static void SetSaveTextActive (bool isActive)
	{
		instance.saveText.SetActive (isActive);
	}

	public void DisableInventory ()
	{
		inventory.SetActive (false);
	}

	public void SetItemToolTip (Item item)
	{
		toolTipText.text = item.itemName + "\n" + item.itemMessage.Trim () + "\n" + item.price + "G";
	}

	public bool GetTextBoxActive ()
	{
		return textBox.activeSelf;
	}

	public void SetTextBoxActive (bool isActive)
	{
		textBox.SetActive (isActive);
	}

	public void SetName (string characterName)
	{
		nameText.text = characterName;
	}

	public void SetPortrait (Sprite sprite)
	{
		portrait.sprite = sprite;
	}

	public static bool CheckStamina (float cost)
	{
		return instance.chargeBar.CheckStamina (cost);
	}
}
