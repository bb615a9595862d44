/*
 * Controls the single persistent player. Awake keeps the first instance as the static instance and
 * either reuses the saved PlayerData from SaveLoadManager.saveSlot or creates fresh data and puts
 * it there. While the player is alive, Update turns input into currentState through Controls, and
 * StateUpdate then applies block, run or roll. All health changes go through AdjustHealth, which
 * updates the UI and either plays a hit or starts death, and death loads the GameOver scene after
 * a delay. PlayerData holds the stats and stores the position as three floats.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class PlayerBehaviour : BaseCharacterBehaviour
{
	[System.NonSerialized]
	public static int previousWaypoint;

	[HideInInspector]
	public PlayerData playerData;

	[Header("Speed of the player")]
	public float walkSpeed;
	public float runSpeed;

	[Space(10)]
	public float chargeDistance;

	[Tooltip("Time taken to charge")]
	public float chargeSpeed;

	public static PlayerBehaviour instance;

	[HideInInspector]
	public PlayerUIManager playerUI;

	State currentState;

	Collider2D playerCol;
	BoxCollider2D blockCol;
	ComboManager combo;
	GhostCompanion ghost;
	GameObject shuriken;

	bool triggerDown;

	Vector3 moveVec = new Vector3 ();
	Vector3 direction = new Vector3 ();

	enum State {
		Idle,
		Run,
		Block,
		Roll,
		Death,
		None
	}

	void Awake ()
	{
        // keep a single player and load its saved data if there is any
		if (instance == null) {
			instance = this;

			if (SaveLoadManager.saveSlot.playerStats != null) {
				// The saved object is shared by reference, so later stat changes are what the next
				// save writes.
				playerData = SaveLoadManager.saveSlot.playerStats;
				transform.position = playerData.LoadPosition ();
				previousWaypoint = 0;
			} else {
				// New data is placed in the save slot so that saving records this player's stats.
				playerData = new PlayerData ();
				SaveLoadManager.saveSlot.playerStats = playerData;
			}
		}

		shuriken = Resources.Load ("Prefabs/Shuriken") as GameObject;
		DontDestroyOnLoad (transform.gameObject);
	}

	protected override void Start ()
	{
		base.Start ();

		combo = GetComponent<ComboManager> ();
		playerCol = GetComponent<Collider2D> ();
		blockCol = GetComponentInChildren<BoxCollider2D> ();
		ghost = GetComponentInChildren<GhostCompanion> ();

		SetGhost (playerData.hasGhost);

		// Walking is the default speed; Run raises it to runSpeed and ResetState lowers it again.
		movementSpeed = walkSpeed;
	}

	void Update ()
	{
		// Once the Death bool is set, input is ignored and the state stays Death, which
		// StateUpdate does nothing for.
		if (!animator.GetBool ("Death")) {
			Controls ();
		}

		StateUpdate ();
	}

    // returns the ghost companion object, if there is one
	public GameObject GetGhostObj ()
	{
		if (ghost != null) {
			return ghost.gameObject;
		}

		return null;
	}

	public void SetGhost (bool isActive)
	{
		ghost.gameObject.SetActive (isActive);
	}

    // move the player based on the input axes
	protected override void Movement ()
	{
		if (!CheckCurrentAnimation ("ChargeAttack") && !animator.GetBool ("Death") && !CheckCurrentAnimation ("Blast")) {
			float horizontal = Input.GetAxis ("Horizontal");
			float vertical = Input.GetAxis ("Vertical");

			moveVec = new Vector3 (horizontal, vertical);

			if (moveVec.magnitude != 0) {
				// Direction only changes above a small input, so GetDirection keeps the last
				// facing after the stick is released.
				if (moveVec.magnitude > 0.01f) {
					direction = moveVec;
				}

				animator.SetFloat ("xPos", horizontal);
				animator.SetFloat ("yPos", vertical);
			}

			animator.SetFloat ("Speed", moveVec.magnitude);

			// Example: full right input (1,0) with walkSpeed 3 and deltaTime 0.02 moves the player
			// 0.06 units this frame.
			moveVec *= Time.deltaTime * movementSpeed;
			transform.Translate (moveVec, Space.World);
		}
	}

	bool CheckCurrentAnimation (string stateName)
	{
		return animator.GetCurrentAnimatorStateInfo (0).IsName (stateName);
	}

    // choose the state of the player based on the buttons pressed
	void Controls ()
	{
		// Order sets priority: block beats run, and run beats roll. Block needs the axis to read
		// exactly 1.
		if (Input.GetAxis ("Block") == 1 && !CheckCurrentAnimation ("Hurt")) {
			currentState = State.Block;
		} else if (Input.GetAxis ("Run") > 0) {
			currentState = State.Run;
		} else if (GetControllerTriggerDown ("Roll") && !triggerDown) {
			currentState = State.Roll;
			triggerDown = true;
		} else {
			ResetState ();
		}
	}

	bool GetControllerTriggerDown (string buttonName)
	{
		// Any nonzero raw axis counts as pressed, so trigger axes and buttons are read the same
		// way.
		if (Input.GetAxisRaw (buttonName) != 0) {
			return true;
		}

		return false;
	}

	void OnEnable ()
	{
		if (combo != null) {
			combo.enabled = true;
		}
	}

	void OnDisable ()
	{
		if (animator != null && combo != null) {
			// Idle is only played while the animator's object is active.
			if (animator.gameObject.activeSelf) {
				animator.Play ("Idle");
				animator.SetFloat ("Speed", 0);
			}

			combo.enabled = false;
		}
	}

	void StateUpdate ()
	{
		// Idle, Death and None take no action here.
		switch (currentState) {
		case State.Block:
			Block ();
			break;
		case State.Run:
			Run ();
			break;
		case State.Roll:
			Roll ();
			break;
		}
	}

	void ResetState ()
	{
		currentState = State.Idle;

		animator.SetBool ("Block", false);
		animator.SetBool ("Run", false);
		blockCol.enabled = false;

		// The latch shared by roll and saving is only released once no key at all is held.
		if (!Input.anyKey) {
			triggerDown = false;
		}

		movementSpeed = walkSpeed;
	}

	void Roll ()
	{
		// moveVec still holds the movement from the last Movement call, so rolling needs the
		// player to be moving.
		if (moveVec.magnitude != 0) {
			animator.Play ("Roll");
			AudioManager.instance.PlaySFX (AudioManager.SFXType.Roll, string.Empty);
		}
	}

	void Block ()
	{
		animator.Play ("Block");
		animator.SetBool ("Block", true);
		blockCol.enabled = true;
	}

	void Run ()
	{
		currentState = State.Run;
		animator.SetBool ("Run", true);
		movementSpeed = runSpeed;
	}

	void OnHit ()
	{
		animator.SetTrigger ("Hit");
		AudioManager.instance.PlaySFX (AudioManager.SFXType.PlayerHit, string.Empty);
	}

	void Death ()
	{
		animator.SetBool ("Death", true);
		animator.Play ("Death");
		AudioManager.instance.PlaySFX (AudioManager.SFXType.PlayerDeath, string.Empty);

		currentState = State.Death;
		playerCol.enabled = false;

		// The coroutine is started by name, so this string must match the method name.
		StartCoroutine ("LoadGameOverScreen");
	}

	IEnumerator LoadGameOverScreen ()
	{
		yield return new WaitForSeconds (1.5f);
		SceneManager.LoadScene ("GameOver");
	}

	public Vector3 GetDirection ()
	{
		return direction.normalized;
	}

	public void Shoot ()
	{
		Instantiate (shuriken, transform.position, Quaternion.identity);
	}

    // add or remove health, capped at the max health
	public void AdjustHealth (int points = 0)
	{
		int health = playerData.CurrentHealth;
		int maxHealth = playerData.maxHealth;

		health += points;

		// Only the top is clamped. Example: health 4, max 5, +3 gives 5; health 4 with -5 gives
		// -1, which then calls Death.
		if (health > maxHealth) {
			health = maxHealth;
		}

		playerData.CurrentHealth = health;
		// The UI receives the requested change, not the clamped one.
		playerUI.UpdateHealthUI (points);

		if (health <= 0) {
			Death ();
		} else if (points < 0) {
			OnHit ();
		}
	}

	public void AdjustMaxHealth (int points = 0)
	{
		playerData.maxHealth += points;
		playerUI.UpdateMaxHealth ();
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		// Enemies cannot hurt the player once health is at zero or below.
		if (collision.gameObject.tag == "Enemy" && playerData.CurrentHealth > 0) {
			AdjustHealth (-1);
		} else if (collision.gameObject.tag == "NPC") {
			animator.Play ("Idle");
			AudioManager.instance.PlaySFX (AudioManager.SFXType.Interact, string.Empty);
		} else if (collision.gameObject.tag == "Coins") {
			playerData.currentGold += 50;
			PlayerUIManager.instance.UpdateCoin ();
			Destroy (collision.gameObject);
		}
	}

    // save the game when the player presses submit at a save point
	void OnTriggerStay2D (Collider2D other)
	{
		// The triggerDown latch stops a held Submit from saving on every frame spent inside the
		// trigger.
		if (other.tag == "SavePoint" && GetControllerTriggerDown ("Submit") && !triggerDown) {
			PlayerUIManager.SetSaveTextActive (true);
			SaveLoadManager.Save ();
			AudioManager.instance.PlaySFX (AudioManager.SFXType.SavePoint, string.Empty);
			triggerDown = true;
		}
	}

	void OnTriggerExit2D (Collider2D collision)
	{
		if (collision.tag == "SavePoint") {
			PlayerUIManager.SetSaveTextActive (false);
		}
	}

	public void SetLayer (string layerName)
	{
		gameObject.layer = LayerMask.NameToLayer (layerName);
	}
}

[System.Serializable]
public class PlayerData {
	public float posX;
	public float posY;
	public float posZ;
	public string mapName;
	public bool hasGhost;

	/// <summary>
	/// Not serialized; LoadPosition rebuilds it from posX, posY and posZ.
	/// </summary>
	[System.NonSerialized]
	Vector3 savePosition;

	int currentHealth;
	
	[Tooltip("Max Health of the player")]
	public int maxHealth = 5;
	public int maxStamina = 15;
	public int currentGold = 50;
	public int damage = 1;

	public int CurrentHealth {
		get { return currentHealth; }
		set { currentHealth = value; }
	}

	public PlayerData ()
	{
		// Field initializers run before this body, so new data starts with health equal to
		// maxHealth, which is 5 by default.
		currentHealth = maxHealth;
	}

    // Called when player is about to be saved.
    // Takes the player position and the name of the scene
    // the player was in when they were saved
    public void SavePosition (Vector3 pos, string sceneName)
	{
		posX = pos.x;
		posY = pos.y;
		posZ = pos.z;
		// The scene name is saved with the position, so loading can return to the same map.
		mapName = sceneName;
	}

    // used to convert all the positions into one vector 3 coordinates
    // so that the player will spawn at the set position
    // However, sometimes the player will spawn in an un-walkable area
    public Vector3 LoadPosition ()
	{
		savePosition.x = posX;
		savePosition.y = posY;
		savePosition.z = posZ;

		return savePosition;
	}
}
