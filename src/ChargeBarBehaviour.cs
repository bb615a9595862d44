/*
 * Keeps stamina in a UI slider: the bar starts full at the player's maximum stamina and refills
 * every frame, while other code checks and spends it.
 */
using UnityEngine;

using UnityEngine.UI;

public class ChargeBarBehaviour : MonoBehaviour
{
    public Slider chargeBar;
    [Tooltip("Rate at which stamina recharges")]
    public float rechargeRate;

    void Start()
    {
        // PlayerBehaviour.instance and its playerData must already exist when this Start runs.
        chargeBar.maxValue = PlayerBehaviour.instance.playerData.maxStamina;
        chargeBar.value = chargeBar.maxValue;
    }

    // Update is called once per frame
    void Update()
    {
        //recharge staimina over time
        PassiveRecharge();
    }

    void PassiveRecharge()
    {
        //passive recharge
        if (chargeBar.value < chargeBar.maxValue)
        {
            // The refill is scaled by frame time: with rechargeRate 10 and a 0.02 s frame the bar
            // gains 0.2, and the slider clamps any overshoot to maxValue.
            chargeBar.value += rechargeRate * Time.deltaTime;

        }
    }

    /// <summary>
    /// When the cost exceeds current stamina nothing is deducted at all, so callers use
    /// CheckStamina first to know whether the action can happen.
    /// </summary>
    public void DecreaseCharge(float cost)
    {
        //use stamina
        if (chargeBar.value >= cost)
        {
            chargeBar.value -= cost;
        }
    }


    public float GetCurrentStamina()
    {
        return chargeBar.value;
    }

    public bool CheckStamina(float cost)
    {
        if (chargeBar.value >= cost)
            return true;
        else
            return false;
    }
}
