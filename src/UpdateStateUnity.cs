using UnityEngine;

/// <summary>
/// Syncs a character's state over Unity networking, in the same field order as the Photon version.
/// </summary>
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
        // Serialize writes from or reads into these locals, so each gets a default first.
        Vector3 newPosition = Vector3.zero;
        Quaternion newRotation = new Quaternion();
        float syn1 = 0;
        float syn2 = 0;
        float syn3 = 0;
        int syn4 = 0;
        int syn5 = 0;
        int syn6 = 0;
        int syn7 = 0;
        // Writing and reading must serialize the same fields in the same order and types.
        if (stream.isWriting)
        {
            newPosition = chaCon.transform.position;
            stream.Serialize(ref newPosition);
            newRotation = chaCon.transform.rotation;
            stream.Serialize(ref newRotation);
            syn1 = chaCon.inforCharacterNow.health;
            stream.Serialize(ref syn1);
            syn2 = chaCon.inforCharacterNow.mana;
            stream.Serialize(ref syn2);
            syn3 = chaCon.inforCharacterNow.experience;
            stream.Serialize(ref syn3);
            // Four animation codes go out as separate ints, in index order.
            int[] syn = chaCon.GetCodeSynAni();
            syn4 = syn[0];
            stream.Serialize(ref syn4);
            syn5 = syn[1];
            stream.Serialize(ref syn5);
            syn6 = syn[2];
            stream.Serialize(ref syn6);
            syn7 = syn[3];
            stream.Serialize(ref syn7);
        }
        else
        {
            // Each value is applied only after it is read, in write order.
            stream.Serialize(ref newPosition);
            stream.Serialize(ref newRotation);
            chaCon.SetValueMove(newPosition, newRotation);
            stream.Serialize(ref syn1);
            chaCon.inforCharacterNow.health = syn1;
            stream.Serialize(ref syn2);
            chaCon.inforCharacterNow.mana = syn2;
            stream.Serialize(ref syn3);
            chaCon.inforCharacterNow.experience = syn3;
            stream.Serialize(ref syn4);
            stream.Serialize(ref syn5);
            stream.Serialize(ref syn6);
            stream.Serialize(ref syn7);
            chaCon.SetCodeSynAni(syn4, syn5, syn6, syn7);
        }
    }
}
