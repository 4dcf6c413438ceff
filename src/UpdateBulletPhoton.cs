/*
 * Photon observer for a bullet: the owner writes position, rotation and animation code, and other
 * clients read them back in the same order. The values go to SetValueMove and SetCodeSynAni.
 */
using UnityEngine;

public class UpdateBulletPhoton : Photon.MonoBehaviour
{
    public Bullet bullet;

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (bullet == null)
        {
            return;
        }

        if (stream.isWriting)
        {
            stream.SendNext(bullet.transform.position);
            stream.SendNext(bullet.transform.rotation);
            stream.SendNext(bullet.GetCodeSynAni());
        }
        else
        {
            // Reads must follow the write order exactly: position, rotation, then the int code.
            Vector3 newPosition = (Vector3)stream.ReceiveNext();
            Quaternion newRotation = (Quaternion)stream.ReceiveNext();

            bullet.SetValueMove(newPosition, newRotation);

            int syn = (int)stream.ReceiveNext();
            bullet.SetCodeSynAni(syn);
        }
    }
}
