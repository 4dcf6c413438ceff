/*
 * Photon observer for a character. The owner sends position, rotation, health, mana, experience
 * and four animation codes, and other clients apply them through SetValueMove, the
 * inforCharacterNow fields and SetCodeSynAni. Nothing is written or read while allowAtk is false.
 */
using UnityEngine;

public class UpdateStatePhoton : Photon.MonoBehaviour
{
    public ChaController chaCon;

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (chaCon == null)
        {
            return;
        }
        if (!chaCon.inforCharacterNow.allowAtk)
        {
            return;
        }
        if (stream.isWriting)
        {
            stream.SendNext(chaCon.transform.position);
            stream.SendNext(chaCon.transform.rotation);
            stream.SendNext(chaCon.inforCharacterNow.health);
            stream.SendNext(chaCon.inforCharacterNow.mana);
            stream.SendNext(chaCon.inforCharacterNow.experience);
            // GetCodeSynAni must return at least four entries.
            int[] syn = chaCon.GetCodeSynAni();
            stream.SendNext(syn[0]);
            stream.SendNext(syn[1]);
            stream.SendNext(syn[2]);
            stream.SendNext(syn[3]);
        }
        else
        {
            Vector3 newPosition = (Vector3)stream.ReceiveNext();
            Quaternion newRotation = (Quaternion)stream.ReceiveNext();
            chaCon.SetValueMove(newPosition, newRotation);
            // The casts must match the sent types: three floats, then four ints, in this exact
            // order.
            chaCon.inforCharacterNow.health = (float)stream.ReceiveNext();
            chaCon.inforCharacterNow.mana = (float)stream.ReceiveNext();
            chaCon.inforCharacterNow.experience = (float)stream.ReceiveNext();
            int syn1 = (int)stream.ReceiveNext();
            int syn2 = (int)stream.ReceiveNext();
            int syn3 = (int)stream.ReceiveNext();
            int syn4 = (int)stream.ReceiveNext();
            chaCon.SetCodeSynAni(syn1, syn2, syn3, syn4);
        }
    }
}
