/*
 * Makes a character translucent for the lifetime that skill 7 gives. Start gathers materials under
 * this transform through Modules.GetAllMaterial, with nameStop passed along, switches them to
 * Modules.shaderInvisible with the faded colour, and plays an effect if the character is shown.
 * When the timer ends or the component is destroyed, OnDestroy restores the normal shader and
 * oldColor. On the authority peer, it also tells the other peers to remove the invisibility,
 * naming the character's object.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillInvisible : MonoBehaviour
{
    public ChaController chaCon;
    public GameObject effectSkill;
    public Color oldColor = new Color(0.59f, 0.59f, 0.59f, 1);
    /// <summary>
    /// Same grey as oldColor. Only the alpha differs: 0.3 against 1.
    /// </summary>
    public Color newColor = new Color(0.59f, 0.59f, 0.59f, 0.3f);
    List<string> nameStop = new List<string>() { "PreFakeShadowNew" };
    List<Material> materShader = new List<Material>();
    float timeExist = 3f;

    // Use this for initialization
    void Start()
    {
        Modules.GetAllMaterial(transform, nameStop, materShader);
        foreach(Material mat in materShader)
        {
            mat.shader = Modules.shaderInvisible;
            mat.SetColor("_Color", newColor);
        }

        if (effectSkill != null && chaCon.inforCharacterNow.show)
        {
            Instantiate(effectSkill, chaCon.transform.position, Quaternion.identity);
        }

        timeExist = DataSkills.GetNumberSkill(7, chaCon.inforCharacterNow.experience, "TimeExist");
        Invoke("DestroySkill", timeExist);
    }

    void DestroySkill()
    {
        // OnDestroy is called directly so the materials are restored at once, before the deferred
        // Destroy removes the component.
        OnDestroy();
        Destroy(this);
    }

    void OnDestroy()
    {
        // Every collected material gets Modules.shaderNormal and oldColor, whatever shader and
        // colour it had before Start.
        foreach (Material mat in materShader)
        {
            mat.shader = Modules.shaderNormal;
            mat.SetColor("_Color", oldColor);
        }

        CancelInvoke();
        if (Modules.onlineMode)
        {
            if (!PhotonNetwork.isMasterClient)
            {
                return;
            }
            if (Modules.networkManager != null)
            {
                // Only the master client online, or the server offline, sends the removal to the
                // others, keyed by the character's object name.
                Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRemoveInviSkillP", PhotonTargets.Others, chaCon.gameObject.name);
            }
        }
        else
        {
            if (!Network.isServer)
            {
                return;
            }
            if (Modules.networkManager != null)
            {
                Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRemoveInviSkill", RPCMode.Others, chaCon.gameObject.name);
            }
        }
    }
}
