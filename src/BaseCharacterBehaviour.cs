using UnityEngine;

/// <summary>
/// Base of the player, the NPCs and the ghost. The subclasses define Update themselves, so movement
/// runs from FixedUpdate, once a frame.
/// </summary>
public class BaseCharacterBehaviour : MonoBehaviour
{
	public string characterName;

	protected Animator animator;
	protected float movementSpeed;

	protected virtual void Start ()
	{
		animator = GetComponent<Animator> ();
	}

	void FixedUpdate ()
	{
		Movement ();
	}

	// Characters that stand still keep this; the player walks and the ghost turns.
	protected virtual void Movement ()
	{
	}
}
