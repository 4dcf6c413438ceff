/*
 * Draws a floating UI bar over a character. Start picks the hero or plain prefab and calls
 * UpdateTitle every timeRequest seconds. CreateTitle builds the bar once under
 * Modules.canvasContain and caches its child widgets by name. Update moves the bar each frame
 * through ConvertPoint3DTo2D. UpdateTitle detects level-ups and refreshes the fills and colors,
 * and RemoveTitle together with OnDestroy removes the bar. InputColorNameTeam pairs a team number
 * with the color used for hero names.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Serializable lets the nameColor list be edited in the Inspector.
/// </summary>
[System.Serializable]
public class InputColorNameTeam
{
    public int team;
    public Color color;

    public InputColorNameTeam(int teamInput, Color colorInput)
    {
        team = teamInput;
        color = colorInput;
    }
}

public class TitleCharacter : MonoBehaviour
{
    public GameObject titleCharacterHero;
    public GameObject titleCharacterOther;

    public GameObject effectLevelUp;

    private GameObject objContent = null;
    private GameObject objShow = null;

    private Text textName;
    private Text textLevel;
    private Image imgHealthHero;
    private Image imgManaHero;
    private Image imgExpHero;

    private Image imgHealthOther;

    private bool isHeroNow = false;

    public float radiusActive = 5f;
    public float timeRequest = 0.5f;

    public Color colorMaxHealth = Color.green;
    public Color colorMinHealth = Color.red;
    public Color colorMaxMana = Color.blue;
    public Color colorMinMana = Color.blue;

    public float numHeight = 0.5f;

    public List<InputColorNameTeam> nameColor = new List<InputColorNameTeam>();

    /// <summary>
    /// Per-axis scale from GetPercentageScenes; screen pixels are divided by it to get scene units.
    /// </summary>
    private Vector2 tyle = new Vector2(1f, 1f);
    private float tyleHeight = 1f;

	void Start ()
    {
        //  Save tyle Scenes
        tyle = Modules.GetPercentageScenes();
        // Vertical correction factor comparing the screen's shape with Modules.GetRatioWidthHeigh;
        // y offsets are divided by it.
        tyleHeight = Screen.width / Modules.GetRatioWidthHeigh() / Screen.height;

        //  Start Update
        objContent = titleCharacterOther;
        // Without a ChaController, or for a character that is not a hero, the plain prefab is used
        // and isHeroNow stays false.
        ChaController chaConNow = transform.GetComponent<ChaController>();
        if (chaConNow != null)
        {
            if (chaConNow.inforCharacterNow.isHero)
            {
                objContent = titleCharacterHero;
                isHeroNow = true;
            }
        }
        // The first UpdateTitle call runs immediately.
        InvokeRepeating("UpdateTitle", 0f, timeRequest);
	}

    /// <summary>
    /// Creates the title.
    /// </summary>
    public void CreateTitle()
    {
        if (Modules.gameOver)
        {
            return;
        }

        // At most one bar exists per character at a time.
        if (objShow != null)
        {
            return;
        }
        // Characters that cannot be attacked (allowAtk false) never get a bar.
        if (objContent == null || transform.GetComponent<ChaController>() == null || !transform.GetComponent<ChaController>().inforCharacterNow.allowAtk)
        {
            return;
        }
        objShow = Instantiate(objContent, objContent.transform.position, Quaternion.identity) as GameObject;
        if (Modules.canvasContain != null)
        {
            // Passing false keeps the prefab's local layout instead of its world position.
            objShow.transform.SetParent(Modules.canvasContain.transform, false);
        }
        // Children are matched by name, so the hero prefab needs children named Name, Level,
        // Health, Mana and Exp, and the plain prefab needs one named Health. UpdateTitle writes to
        // all of them.
        foreach (Transform tr in objShow.transform)
        {
            if (isHeroNow)
            {
                if (tr.name == "Name")
                {
                    textName = tr.GetComponent<Text>();
                }
                else if (tr.name == "Level")
                {
                    textLevel = tr.GetComponent<Text>();
                }
                else if (tr.name == "Health")
                {
                    imgHealthHero = tr.GetComponent<Image>();
                }
                else if (tr.name == "Mana")
                {
                    imgManaHero = tr.GetComponent<Image>();
                }
                else if (tr.name == "Exp")
                {
                    imgExpHero = tr.GetComponent<Image>();
                }
                if (textName != null)
                {
                    // The first nameColor entry whose team matches the character's team sets the
                    // name color; with no match the prefab's own color is kept.
                    for (int i = 0; i < nameColor.Count; i++)
                    {
                        if (nameColor[i].team == transform.GetComponent<ChaController>().inforCharacterNow.team)
                        {
                            textName.color = nameColor[i].color;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (tr.name == "Health")
                {
                    imgHealthOther = tr.GetComponent<Image>();
                }
            }
        }
        // Fills the bar right away rather than waiting for the next repeating tick.
        UpdateTitle();
    }

    /// <summary>
    /// Removes the title.
    /// </summary>
    public void RemoveTitle()
    {
        if (objShow != null)
        {
            // Once destroyed, objShow compares equal to null, which lets CreateTitle build a new
            // bar.
            Destroy(objShow);
        }
    }

    /// <summary>
    /// Converts the point3 d to2 d.
    /// </summary>
    /// <returns>The point3 d to2 d.</returns>
    /// <param name="point">Point.</param>
    public Vector3 ConvertPoint3DTo2D(Vector3 point)
    {
        // Converts world to screen pixels and divides by tyle to get scene units. It then
        // subtracts half of GetKTCScenes so the scene centre maps to (0, 0), and scales y by
        // tyleHeight. A point at exactly half the KTC size comes out as 0.
        Vector3 pointScreen = Camera.main.WorldToScreenPoint(point);
        Vector3 pointToShow = new Vector3(pointScreen.x / tyle.x, pointScreen.y / tyle.y, 0);
        return new Vector3(pointToShow.x - Modules.GetKTCScenes().x / 2, (pointToShow.y - Modules.GetKTCScenes().y / 2) / tyleHeight, 0);
    }

    void Update()
    {
        if (objShow == null)
        {
            return;
        }
        ChaController chaConNow = transform.GetComponent<ChaController>();
        if (chaConNow == null || !chaConNow.inforCharacterNow.allowAtk)
        {
            return;
        }

        //  Update
        Vector3 pointPosition = transform.position;
        if (transform.GetComponent<BoxCollider>() != null)
        {
            // Places the bar above the collider's height plus numHeight; without a BoxCollider it
            // sits at the character's pivot.
            pointPosition.y += transform.GetComponent<BoxCollider>().size.y + numHeight;
        }
        objShow.transform.localPosition = ConvertPoint3DTo2D(pointPosition);
    }

    void UpdateLevelTrophy(ChaController chaCon, int newLevel)
    {
        // Only names listed in Modules.namePlay are tracked, and the trophy keeps the highest
        // level seen.
        if (Modules.namePlay.Contains(chaCon.inforCharacterNow.name))
        {
            int index = (Modules.namePlay.IndexOf(chaCon.inforCharacterNow.name));
            if (newLevel > Modules.inforTrophy[index].levelHero)
            {
                Modules.inforTrophy[index].levelHero = newLevel;
            }
        }
    }

    /// <summary>
    /// Starts at 0, so the first tick whose level is above 0 counts as a level-up.
    /// </summary>
    private int oldLevel = 0;
    void UpdateTitle()
    {
        if (Modules.gameOver)
        {
            // With no return here, the level tracking below still runs after game over.
            RemoveTitle();
        }

        ChaController chaConNow = transform.GetComponent<ChaController>();
        if (chaConNow == null || !chaConNow.inforCharacterNow.allowAtk)
        {
            return;
        }
        int level = Modules.GetLevelFromExp(chaConNow.inforCharacterNow.experience, true);
        if (level > oldLevel)
        {
            oldLevel = level;
            // The level-up effect plays only for a visible hero that has no SkillClone, and is
            // parented to the character so it follows it.
            if (isHeroNow && effectLevelUp != null && chaConNow.inforCharacterNow.show && chaConNow.gameObject.GetComponent<SkillClone>() == null)
            {
                GameObject obj = Instantiate(effectLevelUp, transform.position, Quaternion.identity) as GameObject;
                obj.transform.SetParent(transform, true);
            }

            // Only the authority records trophies, so the update happens once rather than on every
            // peer.
            if (Modules.onlineMode)
            {
                if (PhotonNetwork.isMasterClient)
                {
                    UpdateLevelTrophy(chaConNow, level);
                }
            }
            else
            {
                if (Network.isServer)
                {
                    UpdateLevelTrophy(chaConNow, level);
                }
            }
           
        }

        if (objShow == null)
        {
            return;
        }

        float healthValue = chaConNow.inforCharacterNow.health;
        // Health is clamped to between 0 and HandleNumPer of buffHealth, so per stays between 0
        // and 1. For example, 150 health against a maximum of 100 gives per = 1.
        float healthValuemax = Modules.HandleNumPer(chaConNow.inforCharacterUse.buffHealth);
        if (healthValue <= 0f)
        {
            healthValue = 0f;
        }
        if (healthValue > healthValuemax)
        {
            healthValue = healthValuemax;
        }

        float per = healthValue / healthValuemax;
        // With the default colors, half health gives a color halfway between red and green.
        Color col = Color.Lerp(colorMinHealth, colorMaxHealth, per);
       
        if (isHeroNow)
        {
            float manaValue = chaConNow.inforCharacterNow.mana;
            float manaValuemax = Modules.HandleNumPer(chaConNow.inforCharacterUse.buffMana);
            if (manaValue <= 0f)
            {
                manaValue = 0f;
            }
            if (manaValue > manaValuemax)
            {
                manaValue = manaValuemax;
            }
           
            float perMana = manaValue / manaValuemax;
            Color colMana = Color.Lerp(colorMinMana, colorMaxMana, perMana);

            string nameShow = chaConNow.inforCharacterNow.name;
            // Names longer than Modules.maxTextLenght are cut and followed by "...".
            if (nameShow.Length > Modules.maxTextLenght)
            {
                nameShow = nameShow.Substring(0, Modules.maxTextLenght) + "...";
            }

            // Progress within the current level. With thresholds of 100 and 300 and 200
            // experience, the bar fills to 0.5. When the next threshold is not above the current
            // one, the bar shows full.
            float expMinRange = Modules.GetExpFromLevel(level);
            float expMaxRange = Modules.GetExpFromLevel(level + 1);
            float expValueShow = 0;
            float totalExpLevel = expMaxRange - expMinRange;
            if (totalExpLevel <= 0)
            {
                expValueShow = 1f;
            }
            else
            {
                expValueShow = (chaConNow.inforCharacterNow.experience - expMinRange) / totalExpLevel;
            }

            textName.text = nameShow;
            textLevel.text = level.ToString();
            imgHealthHero.color = col;
            imgHealthHero.fillAmount = per;
            imgManaHero.color = colMana;
            imgManaHero.fillAmount = perMana;

            imgExpHero.fillAmount = expValueShow;
        }
        else
        {
            imgHealthOther.color = col;
            imgHealthOther.fillAmount = per;
        }
    }

    public bool CheckRangeTile()
    {
        // Delegates to CameraController with radiusActive around this character.
        return CameraController.CheckInRangeCamera(transform.position, radiusActive);
    }

    void OnDestroy()
    {
        // Stops the repeating UpdateTitle.
        CancelInvoke();
        // The bar lives under the canvas, so it goes with its character.
        RemoveTitle();
    }
}
