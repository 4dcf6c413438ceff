/*
 * Spawns lane creep waves on the authoritative peer, first after timeBegin seconds, then every
 * timeRepeat. Each wave creates limitObject creeps scattered around the first child of pointRoute.
 * The prefab and its code are taken from creepObject and codeCreep at the same tier index, chosen
 * from which groups in listHouse are fully destroyed. Both lists must therefore hold at least as
 * many entries as listHouse has groups, and at least one. Each creep gets an AICreepMove and is
 * announced to the other peers by RPC.
 */
using UnityEngine;
using System.Collections.Generic;

public class AICreateCreepLan : MonoBehaviour {
	public List<GameObject> creepObject = new List<GameObject>();
	public List<string> codeCreep = new List<string>();
	/// <summary>
	/// Unity does not serialize nested lists, so this field is not set in the Inspector.
	/// </summary>
	public List<List<GameObject>> listHouse = new List<List<GameObject>>();
	public float timeBegin = 60;
	public float timeRepeat = 24;
	public Transform tranParent = null;
	public Transform pointRoute = null;
	public float timeBeginMove = 1f;
	public int limitObject = 2;
	public float radiusCreate = 0.5f;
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
		this.InvokeRepeating("CreepCreate", this.timeBegin, this.timeRepeat);
	}
	
	private void CreepCreate(){
		if(Modules.gameOver){
			return;
		}
		
		// Groups are scanned from the last one backward, and the highest index whose entries are
		// all null becomes the tier. Destroyed Unity objects compare equal to null, and an empty
		// group counts as destroyed. With three groups where only group 1 is fully destroyed, the
		// tier is 1; if none is, the tier stays 0.
		int tier = 0;
		
		for (int i = this.listHouse.Count - 1; i >= 0; i--) {
			bool allDestroyed = true;
			foreach (GameObject objCheck in this.listHouse[i]) {
				if(objCheck != null){
					allDestroyed = false;
					break;
				}
			}
			
			if(allDestroyed){
				tier = i;
				break;
			}
		}

		for (int i = 0; i < this.limitObject; i++) {
			Vector3 startPosition = this.pointRoute.GetChild(0).localPosition;
			// Each axis is drawn within plus or minus radiusCreate of the centre: x 10 with radius
			// 0.5 yields 9.5 to 10.5.
			Vector3 endPosition = new Vector3(Random.Range(startPosition.x - this.radiusCreate, startPosition.x + this.radiusCreate),
			                                  Random.Range(startPosition.y - this.radiusCreate, startPosition.y + this.radiusCreate),
			                                  Random.Range(startPosition.z - this.radiusCreate, startPosition.z + this.radiusCreate));
			
			if(this.onGround){
				if(Physics.Raycast(endPosition, Vector3.down, out this.hit, Mathf.Infinity, this.groundCollider)){
					if(this.hit.collider.gameObject != null){
						endPosition.y = this.hit.point.y;
					}
				}
			}
			
			GameObject objRes = Instantiate(this.creepObject[tier], endPosition, Quaternion.identity) as GameObject;
			objRes.tag = Modules.tagCreep;
			
			// The instance ID makes each name distinct, and the same name is sent in the RPC.
			string nameObj = "Creep" + objRes.GetInstanceID();
			objRes.name = nameObj;
			objRes.transform.eulerAngles = new Vector3(objRes.transform.eulerAngles.x, Random.Range(0, 360), objRes.transform.eulerAngles.z);
			
			string layerName = "MCG-Select";
			// The layer is "MCG-Select" only when checkInfor is false and the creep's team equals
			// Modules.GetTeamNow(); otherwise it is "MCG-Character".
			if(Modules.checkInfor || objRes.GetComponent<ChaController>().inforCharacterNow.team != Modules.GetTeamNow()){
				layerName = "MCG-Character";
			}
			objRes.layer = LayerMask.NameToLayer(layerName);
			
			objRes.transform.parent = this.tranParent;
			// Movement is attached at runtime: the route, a start delay of timeBeginMove and a
			// 1-second repeat.
			AICreepMove creepMove = objRes.AddComponent<AICreepMove>();
			creepMove.routePoint = this.pointRoute;
			creepMove.timeBegin = this.timeBeginMove;
			creepMove.timeRepeat = 1;
			
			if(Modules.onlineMode){
				if(Modules.networkManager != null){
			        Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendCreateCreepP", PhotonTargets.Others, 
			                                                                        objRes.transform.position, 
			                                                                        objRes.transform.rotation, 
			                                                                        this.codeCreep[tier], 
			                                                                        nameObj);
				}
			}
			else{
				if(Modules.networkManager != null){
			        Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendCreateCreep", RPCMode.Others, 
			                                                                         objRes.transform.position, 
			                                                                         objRes.transform.rotation, 
			                                                                         this.codeCreep[tier],
			                                                                         nameObj);
				}
			}
		}
	}
	
	private void OnDestroy () {
		this.CancelInvoke();
	}
}
