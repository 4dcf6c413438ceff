/*
 * Registers this object with FogOfWarController on Start and removes it on destroy. If a
 * ChaController sits on the same object, it copies that character's team, its show flag and the
 * map icon indexed by the team. Objects without a ChaController keep the inspector values.
 */
using UnityEngine;

public class RegisterFogOfWar : MonoBehaviour
{
    [HideInInspector]
    public Texture iconInMap;
    
    [HideInInspector]
    public int numberTeam = 1;
    
    [HideInInspector]
    public bool showInMap = true;
    
    public float radiusFog = 3;

    // Use this for initialization
    void Start()
    {
        FogOfWarController.RegisterFog(this);
        ChaController chaCon = transform.GetComponent<ChaController>();
        if (chaCon != null)
        {
            numberTeam = chaCon.inforCharacterNow.team;
            // The icon list is indexed by team number, so team 2 needs at least three entries. If
            // the list is missing or too short, no icon is set.
            if (chaCon.inforCharacterNow.iconMap != null &&
                chaCon.inforCharacterNow.iconMap.Count > numberTeam)
            {
                iconInMap = chaCon.inforCharacterNow.iconMap[numberTeam];
            }
            else
            {
                iconInMap = null;
            }

            showInMap = chaCon.inforCharacterNow.show;
        }
    }

    void OnDestroy()
    {
        FogOfWarController.RemoveFog(this);
    }

    public bool CheckExitsChaController()
    {
        bool result = false;
        if (transform.GetComponent<ChaController>() != null)
        {
            result = true;
        }
        return result;
    }

    public void CommandShowHideObject(bool show)
    {
        ChaController chaCon = transform.GetComponent<ChaController>();
        if (chaCon != null)
        {
            chaCon.ShowHideCharacter(show);
            // The show flag is read back after ShowHideCharacter rather than taken from the
            // argument, so the map follows the state the character actually ends in.
            showInMap = chaCon.inforCharacterNow.show;
        }
    }
}
