using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chains attacks: firing one adds its links to the available list, and the list goes back to
/// initialAttacks once buttonCooldown runs out.
/// </summary>
public class ComboManager : MonoBehaviour
{
    #region Variables

    [Tooltip("List of combo attacks")]
    public List<CombatAttack> attacks;
    [Tooltip("List of initial attacks")]
    public List<string> initialAttacks;
    List<string> availableAttacks;
    Animator animator;
    CombatAttack previousAttack;
    float buttonCooldown = 0.5f;

    #endregion

    #region Unity Functions

    // Start is called before the first frame update
    void Start()
    {
        // Initialize the avaiable attacks with the initial attacks
        ResetAttacks();
        animator = GetComponent<Animator>();
        previousAttack = null;
    }

    // Update is called once per frame
    void Update()
    {
        // Check if the attacks are avaiable, then check if the player pressed the matching key
        foreach (var atkName in availableAttacks)
        {
            CombatAttack attack = GetCombatAttack(atkName);
            // An attack fires only if it is available, stamina covers its cost, its button was
            // just pressed and the Death flag is off.
            if (attack != null && PlayerUIManager.CheckStamina(attack.staminaCost) && Input.GetButtonDown(attack.input) && !animator.GetBool("Death"))
            {
                // Play the correct animation for the button pressed
                animator.Play(attack.stateName);
                // Play takes effect at the animator's next update; updating it now makes the
                // attack's state the current one.
                animator.Update(0f);
                // Calculate a random damage between the min and max damage
                // Integer Random.Range excludes the max, so minDamage 5 and maxDamage 10 give 5 to
                // 9.
                PlayerBehaviour.instance.playerData.damage = Random.Range(attack.minDamage, attack.maxDamage);
                PlayerUIManager.instance.chargeBar.DecreaseCharge(attack.staminaCost);

                AudioManager.sfx.PlayOneShot(attack.sfxSound);
                // The combo window lasts one length of the current animator state on layer 0.
                buttonCooldown = animator.GetCurrentAnimatorStateInfo(0).length;
                // Clear the list (except the base initial attacks)
                if (previousAttack != null)
                {
                    // Remove drops one occurrence per link, so a name that is both an initial
                    // attack and a link can still stay in the list.
                    foreach (var link in previousAttack.links)
                        availableAttacks.Remove(link);
                }
                // Add the new avaiable attacks
                availableAttacks.AddRange(attack.links);
                // Remove the current attack from the list
                availableAttacks.Remove(atkName);

                previousAttack = attack;

                // The break is required: availableAttacks was just changed, and continuing a
                // foreach over a changed List throws.
                break;
            }
        }

        // This is sent before the decrement, so the animator sees this frame's starting value.
        animator.SetFloat("buttonCooldown", buttonCooldown);

        // Resets the list when there's no more inputs.
        if (buttonCooldown > 0f)
        {
            // Reduce the cooldown
            buttonCooldown -= Time.deltaTime;
        }
        else
        {
            ResetAttacks();
        }
    }

    #endregion

    #region Functions

    /// <summary>
    /// Get the combat attack from all the attacks in the list with the given name
    /// </summary>
    /// <param name="atkName">the name of the ability</param>
    /// <returns> A combat attack </returns>
    CombatAttack GetCombatAttack(string atkName)
    {
        // The first attack with a matching attackName wins. An unknown name returns null, which
        // Update skips.
        foreach (var atk in attacks)
            if (atk.attackName == atkName)
                return atk;

        return null;
    }

    /// <summary>
    /// Reset the attacks list based by clearing it and adding the intial attacks
    /// </summary>
    void ResetAttacks()
    {
        // Copies the list, so removing from availableAttacks never changes initialAttacks.
        availableAttacks = new List<string>(initialAttacks.ToArray());
    }

    #endregion
}
