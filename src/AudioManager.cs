using UnityEngine;

/// <summary>
/// One AudioManager serves every scene: the first one to wake stays across scene loads and later
/// ones remove themselves. Each sound type plays its own clip once on sfx.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public enum SFXType
    {
        Roll,
        PlayerHit,
        PlayerDeath,
        Interact,
        SavePoint,
        DoorOpen,
        ButtonHover,
        ButtonClick,
        OpenChest,
        ItemBought,
        CollectItem
    }

    public static AudioManager instance;
    public static AudioSource sfx;

    [Tooltip("One clip for each SFXType, in the order of the enum")]
    public AudioClip[] clips;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        sfx = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySFX(SFXType type, string clipName = "")
    {
        sfx.PlayOneShot(clips[(int)type]);
    }
}
