/*
 * At start, when Modules.setOnlyMid is set, turns off allowAtk for every tower in listTowerLock.
 */
using UnityEngine;
using System.Collections.Generic;

public class LockTowerOnlyMid : MonoBehaviour
{
	public List<ChaController> listTowerLock = new List<ChaController>();
	
	void Start()
	{
		if(Modules.setOnlyMid)
		{
			// Lock list tower
			foreach(ChaController obj in listTowerLock)
			{
				obj.inforCharacterNow.allowAtk = false;
			}
		}
	}
}
