/*
 * When the object is destroyed, the host side spawns every prefab in the character's itemsGame at
 * the character's pose under Modules.itemDropContain. The host is the Photon master client when
 * Modules.onlineMode is set, otherwise the Network server. Each drop's id, name and pose go by RPC
 * to the other peers through Modules.networkManager.
 */
using UnityEngine;

public class DropItemWhenDie : MonoBehaviour {
	
	void OnDestroy()
	{
		if(Modules.onlineMode)
		{
			if(!PhotonNetwork.isMasterClient) return;
		}
		else
		{
			// Kiểm tra quyền
			if(!Network.isServer)
				return;
		}
		
		ChaController cScript = transform.GetComponent<ChaController>();
		
		// Only a death drops; a character removed with its scene or at quit drops nothing.
		if(cScript != null && cScript.bDeath)
		{
			for(int i=0; i<cScript.itemsGame.Count; i++)
			{
				GameObject tmpObj = Instantiate(cScript.itemsGame[i], transform.position, transform.rotation) as GameObject;
				
				// Every prefab in itemsGame must carry EquipInGame; the RPC carries its id, not
				// the prefab itself.
				string codItem = cScript.itemsGame[i].GetComponent<EquipInGame>().id;
				// The instance ID makes each drop's name distinct on this host; the same string is
				// sent to the peers.
				string nameObject = "ItemDrop" + tmpObj.GetInstanceID();
				
				tmpObj.name = nameObject;
				tmpObj.transform.parent = Modules.itemDropContain;
				
				// Send to all
				if(Modules.onlineMode)
				{
					if(Modules.networkManager != null)
					{	
						Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendCreateItemGameP",
							PhotonTargets.Others, 
							codItem, 
							nameObject, 
							transform.position,
							transform.rotation
						);
					}
				}
				else
				{
					if(Modules.networkManager != null)
					{
						Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendCreateItemGame",
							RPCMode.Others, 
							codItem, 
							nameObject, 
							transform.position,
							transform.rotation
						);
					}
				}
			}
		}
	}
}
