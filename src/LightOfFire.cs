using UnityEngine;

/// <summary>
/// Flickers a light by moving its intensity to a random target in small steps at random intervals.
/// </summary>
public class LightOfFire : MonoBehaviour
{
    /// <summary>
    /// The time change.
    /// </summary>
    public Vector2 timeChange = new Vector2(10f, 50f);

    /// <summary>
    /// The time change current.
    /// </summary>
    private int timeChangeCurrent = 25;

    /// <summary>
    /// The intensity change.
    /// </summary>
    public Vector2 intensityChange = new Vector2(1f, 3f);

    /// <summary>
    /// The time run change.
    /// </summary>
    public int timeRunChange = 5;
    
    private int runTimeStep = 1;

    /// <summary>
    /// The step change.
    /// </summary>
    private float stepChange = 1f;

    /// <summary>
    /// The my light.
    /// </summary>
    private Light myLight;

    /// <summary>
    /// The message run change.
    /// </summary>
    private bool messageRunChange = false;

    /// <summary>
    /// The run time.
    /// </summary>
    private int runTime = 0;

	void Start ()
    {
        myLight = transform.GetComponent<Light>();
	}

    void FixedUpdate()
    {
        //  Check Timeout to change
        if (messageRunChange)
        {
            // Moves intensity by stepChange per fixed step, timeRunChange steps in all, then goes
            // back to waiting.
            if (runTimeStep >= timeRunChange)
            {
                messageRunChange = false;
            }
            else
            {
                runTimeStep += 1;
                myLight.intensity += stepChange;
            }
            return;
        }

        //  Check Random Run Change
        if (runTime >= timeChangeCurrent)
        {
            runTime = 0;
            // The next wait is a whole number of fixed steps between timeChange.x and
            // timeChange.y.
            timeChangeCurrent = (int)Random.Range(timeChange.x, timeChange.y);
            float intenChange = Random.Range(intensityChange.x, intensityChange.y);

            // Even steps to the target, e.g. from 1 to 3 over 5 steps gives 0.4 per step.
            stepChange = (intenChange - myLight.intensity) / timeRunChange;
            runTimeStep = 0;
            messageRunChange = true;

        }
        else
        {
            runTime += 1;
        }
    }
}
