/*
 * Lowers the character's run-speed buff as soon as the component starts, and restores it after
 * value.z seconds before removing itself. The cut is value.x plus value.y percent of HandleNumPer
 * of the buff.
 */
using UnityEngine;

public class SkillSlowRun : MonoBehaviour
{
    public string nameSkill = "SlowRun";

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
        float perValue = Modules.HandleNumPer(chaCon.inforCharacterUse.buffRunSpeed);
        valueUsing = value.x + perValue * value.y / 100f;

        float lastValue = chaCon.inforCharacterUse.buffRunSpeed.x - valueUsing;
        // Clamping the cut to the current x keeps the buff at zero or above, and makes RemoveSlow
        // return only what was taken.
        if (lastValue < 0f)
        {
            valueUsing = chaCon.inforCharacterUse.buffRunSpeed.x;
            lastValue = 0f;
        }
        Vector2 valueChange = new Vector2(lastValue, chaCon.inforCharacterUse.buffRunSpeed.y);
        chaCon.UpdateSpeedRun(valueChange);
    }

    public void RemoveSlow()
    {
        // Adds back to the current x rather than restoring an old value.
        Vector2 valueChange = new Vector2(chaCon.inforCharacterUse.buffRunSpeed.x + valueUsing, chaCon.inforCharacterUse.buffRunSpeed.y);
        chaCon.UpdateSpeedRun(valueChange);
        Destroy(this);
    }
   
}
