using UnityEngine;

/// <summary>
/// Particles play only while the player is inside the trigger. The actual saving happens in
/// PlayerBehaviour on the SavePoint tag.
/// </summary>
public class SavePointBehaviour : MonoBehaviour {

	ParticleSystem particleSys;

	void Start () {
		particleSys = GetComponent<ParticleSystem> ();
	}

    // turn the animation on when the player is within the range of the save point
    private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			particleSys.Play();
		}
	}

    // turn the animation off when the player has left the range of the save point
    private void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			particleSys.Stop();
		}
	}
}
