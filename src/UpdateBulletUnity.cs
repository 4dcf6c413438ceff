/*
 * Syncs a bullet over the legacy NetworkView with the same three values as the Photon version.
 * BitStream.Serialize(ref) writes when sending and fills the variable when receiving, so both
 * branches share one set of locals.
 */
using UnityEngine;

public class UpdateBulletUnity : MonoBehaviour
{
    public Bullet bullet;

    void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        if (bullet == null)
        {
            return;
        }

        Vector3 newPosition = Vector3.zero;
        Quaternion newRotation = new Quaternion();
        int syn = 0;
        if (stream.isWriting)
        {
            newPosition = bullet.transform.position;
            stream.Serialize(ref newPosition);
            newRotation = bullet.transform.rotation;
            stream.Serialize(ref newRotation);
            syn = bullet.GetCodeSynAni();
            stream.Serialize(ref syn);
        }
        else
        {
            // The order must match the writing side: position, rotation, then the code.
            stream.Serialize(ref newPosition);
            stream.Serialize(ref newRotation);
            bullet.SetValueMove(newPosition, newRotation);

            stream.Serialize(ref syn);
            bullet.SetCodeSynAni(syn);
        }
    }
}
