/*
 * Drives a unit's automatic attacks, but only on the authoritative peer: the Photon master client
 * online, or the Network server offline. Start schedules AttackAuto to run repeatedly. Each tick
 * first retaliates against the unit's last attacker if that attacker is a valid enemy. Otherwise
 * it collects enemies among the direct children of inTheMap and picks a target, the nearest one
 * or, for hero AIs, possibly the weakest hero. In AFK mode a hero AI may cast a skill first
 * through UsingAttackSkills or UsingMagicSkills, and the skill index returned decides whether a
 * plain attack follows.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIAutoAttack : MonoBehaviour {
	/// <summary>
	/// Parent whose direct children are scanned as candidate targets; left null, Start replaces it
	/// with this object's parent.
	/// </summary>
	public Transform inTheMap = null;
	private ChaController chaCon;
	private AIHeroController aiHero;
	/// <summary>
	/// Seconds used both as the delay before the first AttackAuto call and as the repeat interval.
	/// </summary>
	public float timeRequest = 1.0f;
	/// <summary>
	/// Fraction of the target's BoxCollider size.y added to the aim point's height; a collider 2
	/// high with 0.75 aims 1.5 above the target's pivot.
	/// </summary>
	public float heightPointAtk = 0.75f;
	/// <summary>
	/// The value "LockAuto" makes every tick return without acting.
	/// </summary>
	public string usingNow = "AutoAttack";
	
	private void Start () {
		// On non-authoritative peers Start returns before any setup, so AttackAuto is never
		// scheduled and chaCon stays null.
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
		
		this.chaCon = this.transform.GetComponent<ChaController>();
		this.aiHero = this.transform.GetComponent<AIHeroController>();
		
		if(this.inTheMap == null){
			this.inTheMap = this.transform.parent;
		}
		// The method is invoked by its name as a string, so renaming AttackAuto breaks the
		// schedule without a compile error.
		this.InvokeRepeating("AttackAuto", this.timeRequest, this.timeRequest);
	}
	
	private void AttackAuto(){
		if(Modules.gameOver){
			return;
		}
		
		if(this.usingNow == "LockAuto"){
			return;
		}
		
		if(this.chaCon != null && this.inTheMap != null){
			// The tick is skipped while an attack is under way, or while the unit runs under
			// movement that is not AI-driven; AI-driven runs can be interrupted.
			if(this.chaCon.IsAttack() || (this.chaCon.IsRun() && !this.chaCon.IsAiRun())){
				return;
			}
			
			// Retaliation bypasses the fog-radius range check and the target ranking below. The
			// attacker must have a BoxCollider and a ChaController, be on another team and allow
			// attacks.
			if(this.chaCon.objectAttackMe != null){
				if(this.chaCon.objectAttackMe.gameObject.GetComponent<BoxCollider>() != null
				   && this.chaCon.objectAttackMe.gameObject.GetComponent<ChaController>() != null 
				   && this.chaCon.inforCharacterNow.team != this.chaCon.objectAttackMe.GetComponent<ChaController>().inforCharacterNow.team
				   && this.chaCon.objectAttackMe.gameObject.GetComponent<ChaController>().inforCharacterNow.allowAtk){
					Vector3 targetPos = this.chaCon.objectAttackMe.gameObject.transform.position;
					targetPos.y += this.chaCon.objectAttackMe.gameObject.GetComponent<BoxCollider>().size.y * this.heightPointAtk;
					
					this.chaCon.AttackEnemy(targetPos, this.chaCon.objectAttackMe.gameObject, -1);
					return;
				}
			}
			
			var listEnemy = new List<GameObject>();
			// This unit's own RegisterFogOfWar radius is the search radius. A child qualifies only
			// if it has RegisterFogOfWar, is on another team, allows attacks, has no
			// AICreepForestMove or AIRoshanMove, lies within the radius and has a BoxCollider.
			var temFogOfWarObj = this.transform.GetComponent<RegisterFogOfWar>();
			foreach (Transform child in this.inTheMap) {
				var temFogOfWarEnemy = child.GetComponent<RegisterFogOfWar>();
				if(temFogOfWarEnemy != null){
					if(this.chaCon.inforCharacterNow.team != temFogOfWarEnemy.numberTeam 
					   && child.GetComponent<ChaController>().inforCharacterNow.allowAtk){
						if(child.GetComponent<AICreepForestMove>() == null && child.GetComponent<AIRoshanMove>() == null){
							// Distance is measured on the XZ plane with y zeroed, so height
							// differences are ignored: (0,5,0) and (3,0,4) are 5 apart.
							var temPosOne = Vector3.zero;
							temPosOne.x = this.transform.position.x;
							temPosOne.z = this.transform.position.z;
							
							var temPosTwo = Vector3.zero;
							temPosTwo.x = child.transform.position.x;
							temPosTwo.z = child.transform.position.z;
							
							if(Vector3.Distance(temPosOne, temPosTwo) <= temFogOfWarObj.radiusFog){
								var tempTrigger = child.gameObject.GetComponent<BoxCollider>();
								if(tempTrigger != null){
									listEnemy.Add(child.gameObject);
								}
							}
						}
					}
				}
			}
			
			if(listEnemy.Count > 0){
				GameObject objHit = null;
				// Units with an AIHeroController use the ranking in GetObjectAttackAI; all others
				// take the nearest candidate.
				if(this.aiHero != null){
					objHit = this.GetObjectAttackAI(listEnemy);
				}
				else{
					objHit = this.GetObjectAttackNormal(listEnemy);
				}
				
				Vector3 targetPos = objHit.transform.position;
				targetPos.y += objHit.GetComponent<BoxCollider>().size.y * this.heightPointAtk;
				// Stays -1 unless a skill helper picks an index.
				int skillIndexChoose = -1;
				
				if(this.aiHero != null){
					if(this.aiHero.usingNow == "AFKMode"){
						if(this.chaCon.inforCharacterNow.isHero){
							if(this.chaCon.gameObject.GetComponent<SkillClone>() == null){
								DataSkills.UpdateStatusSkill(null, null, this.aiHero.indexHero, false, false);
								
								var tempChaCon = objHit.GetComponent<ChaController>();
								
								// This is the target's health divided by Modules.HandleNumPer of
								// its buffHealth. It is compared against 0.5 in UsingAttackSkills
								// and against 0.9 in UsingMagicSkills.
								float percentEnemy = tempChaCon.inforCharacterNow.health / Modules.HandleNumPer(tempChaCon.inforCharacterUse.buffHealth);
								// Heroes that are not clones get attack skills chosen with the
								// flat distance. Non-hero, non-house units without AIRoshanMove
								// get magic skills. Any other target leaves skillIndexChoose at
								// -1.
								if(tempChaCon.inforCharacterNow.isHero 
								   && tempChaCon.gameObject.GetComponent<SkillClone>() == null){
									float tempDis = Vector3.Distance(new Vector3(this.transform.position.x, 0, this.transform.position.z), 
			                                                         new Vector3(objHit.transform.position.x, 0, objHit.transform.position.z));
									skillIndexChoose = this.UsingAttackSkills(tempDis, percentEnemy, objHit.transform.position);
								}
								else if(!tempChaCon.inforCharacterNow.isHero && !tempChaCon.houseType){
									if(tempChaCon.gameObject.GetComponent<AIRoshanMove>() == null){
										skillIndexChoose = this.UsingMagicSkills(percentEnemy);
									}
								}
							}
						}
					}
				}
				
				// A plain attack still follows when no skill fired (-1) or the skill used rides the
				// next shot (0, 1, 4, 11, 12, 14). All other skills replace the attack this tick.
				var listAtk = new List<int>();
				listAtk.Add(-1);
				listAtk.Add(0);
				listAtk.Add(1);
				listAtk.Add(4);
				listAtk.Add(11);
				listAtk.Add(12);
				listAtk.Add(14);
				if(listAtk.Contains(skillIndexChoose)){
					if(this.aiHero != null){
						if(this.aiHero.usingNow == "AFKMode"){
							// In AFK mode no plain attack is issued on a tick where UsingHorse
							// returns true.
							if(!this.aiHero.UsingHorse(this.chaCon.IsOnHorse())){
								this.chaCon.AttackEnemy(targetPos, objHit, -1);
							}	
						}
						else{
							this.chaCon.AttackEnemy(targetPos, objHit, -1);
						}
					}
					else{
						this.chaCon.AttackEnemy(targetPos, objHit, -1);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Walks a fixed priority list. The first index for which CheckCanUseSkill returns a non-empty
	/// name ends the loop and is returned. Skill 2 casts only within distance 2, and skill 9 only
	/// when percentEnemy is at most 0.5.
	/// </summary>
	private int UsingAttackSkills(float distanceEnemy, float percentEnemy, Vector3 pointTrap){
		int isIndexHave = -1;
		var listAtk = new List<int>();
		listAtk.Add(0);
		listAtk.Add(1);
		listAtk.Add(2);
		listAtk.Add(4);
		listAtk.Add(9);
		listAtk.Add(10);
		listAtk.Add(12);
		listAtk.Add(13);
		listAtk.Add(14);
		listAtk.Add(15);
		var listAtkClone = listAtk;
		for (int i = 0; i < listAtkClone.Count; i++) {
			string nameBut = this.aiHero.CheckCanUseSkill(listAtkClone[i]);
			if(nameBut != string.Empty){
				var listText = new List<string>();
				listText.Add(nameBut);
				listText.Add(listAtkClone[i].ToString());
				
				// Skills 2, 10, 13 and 15 go through RunSkillActive, and skill 9 through
				// RunSkillTarget at the target's position. All the rest go through
				// CallSkillBullet.
				if(listAtkClone[i] == 2){
					if(distanceEnemy <= 2){
						DataSkills.RunSkillActive(listText, this.aiHero.gameObject, this.aiHero.indexHero, true, 0);
					}
				}
				else if(listAtkClone[i] == 9){
					if(percentEnemy <= 0.5f){
						DataSkills.RunSkillTarget(pointTrap, this.aiHero.indexHero, this.aiHero.gameObject.name, nameBut, listAtkClone[i]);
					}
				}
				else if(listAtkClone[i] == 10 || listAtkClone[i] == 13 || listAtkClone[i] == 15){
					DataSkills.RunSkillActive(listText, this.aiHero.gameObject, this.aiHero.indexHero, true, 0);
				}
				else{
					DataSkills.CallSkillBullet(listText, this.aiHero.gameObject, this.aiHero.indexHero);
				}
				
				isIndexHave = listAtkClone[i];
				break;
			}
		}
		return isIndexHave;
	}
	
	/// <summary>
	/// Checks 11 before 10; the first ready one ends the loop and is returned. Skill 11 casts only
	/// when percentEnemy is at least 0.9.
	/// </summary>
	private int UsingMagicSkills(float percentEnemy){
		int isIndexHave = -1;
		var listAtk = new List<int>();
		listAtk.Add(11);
		listAtk.Add(10);
		var listAtkClone = listAtk;
		for (int i = 0; i < listAtkClone.Count; i++) {
			string nameBut = this.aiHero.CheckCanUseSkill(listAtkClone[i]);
			if(nameBut != string.Empty){
				var listText = new List<string>();
				listText.Add(nameBut);
				listText.Add(listAtkClone[i].ToString());
				
				if(listAtkClone[i] == 10){
					DataSkills.RunSkillActive(listText, this.aiHero.gameObject, this.aiHero.indexHero, true, 0);
				}
				else if(listAtkClone[i] == 11){
					if(percentEnemy >= 0.9f){
						DataSkills.CallSkillBullet(listText, this.aiHero.gameObject, this.aiHero.indexHero);
					}
				}
				else{
					DataSkills.CallSkillBullet(listText, this.aiHero.gameObject, this.aiHero.indexHero);
				}
				
				isIndexHave = listAtkClone[i];
				break;
			}
		}
		return isIndexHave;
	}
	
	/// <summary>
	/// Returns the candidate nearest on the XZ plane; on a tie the earlier entry wins. It reads
	/// listObj[0], so the list must be non-empty, which the caller ensures.
	/// </summary>
	private GameObject GetObjectAttackNormal(List<GameObject> listObj){
		GameObject objEnemyReturn = listObj[0];
		float tempDis = Vector3.Distance(new Vector3(this.transform.position.x, 0, this.transform.position.z), 
		                                 new Vector3(objEnemyReturn.transform.position.x, 0, objEnemyReturn.transform.position.z));
		
		for (int i = 1; i < listObj.Count; i++){
			float temTempDis = Vector3.Distance(new Vector3(this.transform.position.x, 0, this.transform.position.z), 
			                                    new Vector3(listObj[i].transform.position.x, 0, listObj[i].transform.position.z));
			if(temTempDis < tempDis){
				tempDis = temTempDis;
				objEnemyReturn = listObj[i];
			}
		}
		return objEnemyReturn;
	}
	
	/// <summary>
	/// With attackRange of 3 or more, the candidate hero with the lowest current health wins:
	/// heroes at 300 and 120 yield the one at 120, and on a tie the earlier one wins. With no
	/// heroes, or a shorter range, it falls back to the nearest candidate.
	/// </summary>
	private GameObject GetObjectAttackAI(List<GameObject> listObj){
		GameObject objEnemyReturn = listObj[0];
		if(this.chaCon.attackRange >= 3){
			var listHeroPlay = new List<GameObject>();
			for (int i = 0; i < listObj.Count; i++){
				if(listObj[i].GetComponent<ChaController>().inforCharacterNow.isHero){
					listHeroPlay.Add(listObj[i]);
				}
			}
			
			if(listHeroPlay.Count > 0){
				int tempIndex = 0;
				float healthHeroEnemy = listHeroPlay[0].GetComponent<ChaController>().inforCharacterNow.health;
				
				for (int i = 1; i < listHeroPlay.Count; i++){
					float temTempHealth = listHeroPlay[i].GetComponent<ChaController>().inforCharacterNow.health;
					if(temTempHealth < healthHeroEnemy){
						healthHeroEnemy = temTempHealth;
						tempIndex = i;
					}
				}
				objEnemyReturn = listHeroPlay[tempIndex];
			}
			else{
				objEnemyReturn = this.GetObjectAttackNormal(listObj);
			}
		}
		else{
			objEnemyReturn = this.GetObjectAttackNormal(listObj);
		}
		
		return objEnemyReturn;
	}
	
	private void OnDestroy () {
		// Stops the repeating AttackAuto calls so none arrive after destruction.
		this.CancelInvoke();
	}
}
