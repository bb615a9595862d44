using UnityEngine;

public class ShurikenBehaviour : MonoBehaviour
{
	Vector3 direction;

	[Tooltip("Speed at which the shuriken will fly")]
	public float speed = 1f;

	[Tooltip("When shuriken will die")]
	public float lifeTime = 1f;

	/// <summary>
	/// The direction is read once at spawn, so the player's later turning does not steer the
	/// shuriken. If the player has never moved, the direction is zero and the shuriken stays in
	/// place until lifeTime ends.
	/// </summary>
	void Start ()
	{
        // gather the position that the player was facing when they shot the shuriken
		direction = PlayerBehaviour.instance.GetDirection ();

        // sets the amount of time for thei shuriken will live before being destoryed
		Destroy (gameObject, lifeTime);
	}
	
	/// <summary>
	/// Translate defaults to local space. It spawns with identity rotation, so local and world
	/// directions match.
	/// </summary>
	void Update ()
	{
        // move the shuriken base in the direction from start
		transform.Translate (direction * speed * Time.deltaTime);
	}
}
