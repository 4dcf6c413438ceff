/*
 * Lowers the character's attack-speed buff as soon as the component starts, and restores it after
 * value.z seconds before removing itself. The cut is value.x plus value.y percent of HandleNumPer
 * of the buff.
 */
using UnityEngine;

public class SkillSlowAttack : MonoBehaviour
{
    public string nameSkill = "SlowAttack";

    public ChaController chaCon;
    public Vector3 value;

    private float valueUsing;

	void Start ()
    {
        AddSlow();
        Invoke("RemoveSlow", value.z);
	}

    public void AddSlow()
    {
        float perValue = Modules.HandleNumPer(chaCon.inforCharacterUse.buffAttackSpeed);
        valueUsing = value.x + perValue * value.y / 100f;

        float lastValue = chaCon.inforCharacterUse.buffAttackSpeed.x - valueUsing;
        // If the cut exceeds the current x, only x is taken, so x stops at 0. For example, with x
        // = 3 and a computed cut of 5, valueUsing becomes 3 and RemoveSlow adds back exactly 3.
        if (lastValue < 0f)
        {
            valueUsing = chaCon.inforCharacterUse.buffAttackSpeed.x;
            lastValue = 0f;
        }
        Vector2 valueChange = new Vector2(lastValue, chaCon.inforCharacterUse.buffAttackSpeed.y);
        chaCon.UpdateSpeedAttack(valueChange);
    }

    public void RemoveSlow()
    {
        // Adds the amount to the current x, so other changes made to x while the slow was active
        // are kept.
        Vector2 valueChange = new Vector2(chaCon.inforCharacterUse.buffAttackSpeed.x + valueUsing, chaCon.inforCharacterUse.buffAttackSpeed.y);
        chaCon.UpdateSpeedAttack(valueChange);
        Destroy(this);
    }
}
