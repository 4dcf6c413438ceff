/*
 * Respawns a single forest creep on the authoritative peer. It first waits timeBegin seconds, then
 * repeats every timeRepeat. Each call spawns a random prefab from creepForest under tranParent,
 * named creepName, unless a child with that name still exists. It then sends the spawn's position,
 * rotation, code and name to the other peers by RPC.
 */
using UnityEngine;
using System.Collections.Generic;

public class AICreateCreepForest : MonoBehaviour {
	public List<GameObject> creepForest;
	public string creepName = "NoName";
	public string codeCreep = string.Empty;
	public float timeBegin = 120;
	public float timeRepeat = 120;
	public Vector3 pointCreate = Vector3.zero;
	public Transform tranParent = null;
	public bool onGround = false;
	public LayerMask groundCollider;
	private RaycastHit hit;
	
	private void Start () {
		if(Modules.onlineMode){
			if(!PhotonNetwork.isMasterClient){
				return;
			}
		}
		else{
			if(!Network.isServer){
				return;
			}
		}
		
		if(this.tranParent == null){
			this.tranParent = this.transform;
		}
		this.InvokeRepeating("CreepForest", this.timeBegin, this.timeRepeat);
	}
	
	private void CreepForest(){
		if(Modules.gameOver){
			return;
		}
		
		// The existing creep's name blocks a respawn until that child is gone, so at most one
		// creep from this spawner exists under tranParent.
		var tranObj = this.tranParent.Find(this.creepName);
		if(tranObj != null){
			return;
		}
		
		int indexC = Random.Range(0, this.creepForest.Count);
		// The code is one-based: prefab index 0 gives "F1", index 2 gives "F3".
		this.codeCreep = "F" + (indexC + 1);
		
		if(this.onGround){
			// The ray is cast downward with no length limit. A hit overwrites the stored
			// pointCreate.y, so the new height persists for later calls.
			if(Physics.Raycast(this.pointCreate, Vector3.down, out this.hit, Mathf.Infinity, this.groundCollider)){
				if(this.hit.collider.gameObject != null){
					this.pointCreate.y = this.hit.point.y;
				}
			}
		}
		
		GameObject temObject = Instantiate(this.creepForest[indexC], this.pointCreate, Quaternion.identity) as GameObject;
		temObject.tag = Modules.tagCreepForest;
		temObject.name = this.creepName;
		// Random.Range with int arguments gives a whole-degree yaw from 0 to 359.
		temObject.transform.eulerAngles = new Vector3(temObject.transform.eulerAngles.x, Random.Range(0, 360), temObject.transform.eulerAngles.z);
		temObject.transform.parent = this.tranParent;
		
		if(Modules.onlineMode){
			if(Modules.networkManager != null){
		        Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendCreateCreepForestP", PhotonTargets.Others, 
		                                                                        temObject.transform.position, 
		                                                                        temObject.transform.rotation, 
		                                                                        this.codeCreep, 
		                                                                        this.creepName);
			}
		}
		else{
			if(Modules.networkManager != null){
		        Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendCreateCreepForest", RPCMode.Others, 
		                                                                         temObject.transform.position, 
		                                                                         temObject.transform.rotation, 
		                                                                         this.codeCreep, 
		                                                                         this.creepName);
			}
		}
	}
	
	private void OnDestroy () {
		this.CancelInvoke();
	}
}
