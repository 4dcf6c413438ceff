/*
 * Syncs a character over the legacy NetworkView with the same nine values and order as the Photon
 * version. Serialize(ref) writes when sending and fills the local when receiving. The received
 * values go to SetValueMove, the health, mana and experience fields, and SetCodeSynAni. Nothing is
 * serialized while allowAtk is false.
 */
using UnityEngine;

public class UpdateStateUnity : MonoBehaviour
{
    public ChaController chaCon;

    void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        if (chaCon == null)
        {
            return;
        }
        if (!chaCon.inforCharacterNow.allowAtk)
        {
            return;
        }
        // The locals are declared before the branch because Serialize works by reference in both
        // directions and needs a variable of the right type each time.
        Vector3 newPosition = Vector3.zero;
        Quaternion newRotation = new Quaternion();
        float health = 0;
        float mana = 0;
        float experience = 0;
        int syn1 = 0;
        int syn2 = 0;
        int syn3 = 0;
        int syn4 = 0;
        if (stream.isWriting)
        {
            newPosition = chaCon.transform.position;
            stream.Serialize(ref newPosition);
            newRotation = chaCon.transform.rotation;
            stream.Serialize(ref newRotation);
            health = chaCon.inforCharacterNow.health;
            stream.Serialize(ref health);
            mana = chaCon.inforCharacterNow.mana;
            stream.Serialize(ref mana);
            experience = chaCon.inforCharacterNow.experience;
            stream.Serialize(ref experience);
            // The four animation codes are copied into separate ints because Serialize cannot take
            // array elements.
            int[] syn = chaCon.GetCodeSynAni();
            syn1 = syn[0];
            stream.Serialize(ref syn1);
            syn2 = syn[1];
            stream.Serialize(ref syn2);
            syn3 = syn[2];
            stream.Serialize(ref syn3);
            syn4 = syn[3];
            stream.Serialize(ref syn4);
        }
        else
        {
            // The read order mirrors the writing branch; changing either side alone would put
            // values into the wrong fields.
            stream.Serialize(ref newPosition);
            stream.Serialize(ref newRotation);
            chaCon.SetValueMove(newPosition, newRotation);
            stream.Serialize(ref health);
            chaCon.inforCharacterNow.health = health;
            stream.Serialize(ref mana);
            chaCon.inforCharacterNow.mana = mana;
            stream.Serialize(ref experience);
            chaCon.inforCharacterNow.experience = experience;
            // All four codes are read before SetCodeSynAni is called, so they are applied
            // together.
            stream.Serialize(ref syn1);
            stream.Serialize(ref syn2);
            stream.Serialize(ref syn3);
            stream.Serialize(ref syn4);
            chaCon.SetCodeSynAni(syn1, syn2, syn3, syn4);
        }
    }
}
