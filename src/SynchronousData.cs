/*
 * Applies game events received over the network to the local scene. Each handler exists twice: a
 * [PunRPC] version ending in P for Photon, and an [RPC] version for Unity's built-in networking
 * that passes its arguments unchanged to the P version. Handlers create heroes, creeps, bullets
 * and dropped items from the prefab lists set on this component. Later messages reach existing
 * objects only by name, through Modules.characterContain, bulletContain and itemDropContain, and
 * skip silently when the name is not found, so an object must be created before any message that
 * refers to it. Per-player skill state and the local player index live in Modules and are shared
 * across handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class SynchronousData : MonoBehaviour
{
    /// <summary>
    /// Creep prefabs returned by GetTypeCreep. Each one is selected by a fixed code string, and
    /// creepRoshan is also the fallback for any code that matches nothing.
    /// </summary>
    public GameObject creepHumanALevel1,creepHumanALevel2,creepHumanALevel3;
    public GameObject creepHumanBLevel1,creepHumanBLevel2,creepHumanBLevel3;
    public GameObject creepHumanC,creepDeathALevel1,creepDeathALevel2,creepDeathALevel3,creepDeathBLevel1;
    public GameObject creepDeathBLevel2,creepDeathBLevel3,creepDeathC,creepRoshan;
    public GameObject titleCharacterHero;
    public GameObject titleCharacterOther;
    public GameObject effectDestroyHero, effectLevelUp;
    /// <summary>
    /// Forest creep prefabs in code order: code "F1" selects element 0, "F2" element 1, and so on.
    /// </summary>
    public List<GameObject> creepForest = new List<GameObject>();
    /// <summary>
    /// Bullet prefabs are matched by GameObject name. This list is searched before listBulletSkill,
    /// so a regular bullet hides a skill bullet that has the same name.
    /// </summary>
    public List<GameObject> listBullet = new List<GameObject>();
    public List<GameObject> listBulletSkill = new List<GameObject>();
    /// <summary>
    /// The same list instance is handed to every hero created in SendCreateHeroP as its map icon
    /// set.
    /// </summary>
    public List<Texture2D> mapHeroIcon = new List<Texture2D>();
    /// <summary>
    /// Shop objects whose ChaController.itemsGame lists are the catalogue that GetItemGame searches
    /// by EquipInGame id.
    /// </summary>
    public List<GameObject> listShopGame = new List<GameObject>();

    /// <summary>
    /// Turns a creep code into a prefab. The fixed codes are checked first, then forest codes
    /// "F1".."Fn" where n is creepForest.Count. Anything else, including an empty string or "F5"
    /// when only four forest prefabs exist, gives creepRoshan.
    /// </summary>
    GameObject GetTypeCreep(string code) {
        GameObject forCreep = creepRoshan;
        if(code == "HA1") {
            forCreep = creepHumanALevel1;
        } else if(code == "HA2") {
            forCreep = creepHumanALevel2;
        } else if(code == "HA3") {
            forCreep = creepHumanALevel3;
        } else if(code == "HB1") {
            forCreep = creepHumanBLevel1;
        } else if(code == "HB2") {
            forCreep = creepHumanBLevel2;
        } else if(code == "HB3") {
            forCreep = creepHumanBLevel3;
        } else if(code == "HC") {
            forCreep = creepHumanC;
        } else if(code == "DA1") {
            forCreep = creepDeathALevel1;
        } else if(code == "DA2") {
            forCreep = creepDeathALevel2;
        } else if(code == "DA3") {
            forCreep = creepDeathALevel3;
        } else if(code == "DB1") {
            forCreep = creepDeathBLevel1;
        } else if(code == "DB2") {
            forCreep = creepDeathBLevel2;
        } else if(code == "DB3") {
            forCreep = creepDeathBLevel3;
        } else if(code == "DC") {
            forCreep = creepDeathC;
        } else {
            // The forest code is rebuilt for each index to compare with the input: i = 2 builds
            // "F3", so "F3" returns creepForest[2].
            for(int i = 0; i < creepForest.Count; i++) {
                if(code == ("F" + (i + 1).ToString())) {
                    forCreep = creepForest[i];
                    break;
                }
            }
        }
        return forCreep;
    }

    /// <summary>
    /// Returns the first prefab whose name equals code, searching listBullet and then
    /// listBulletSkill. Returns null if neither list has a match.
    /// </summary>
    GameObject GetTypeBullet(string code) {
        GameObject forBullet = null;
        foreach (GameObject itemBullet in listBullet) {
            if(itemBullet.name == code) {
                forBullet = itemBullet;
                break;
            }
        }
        if(forBullet == null) {
            foreach (GameObject itemBullet in listBulletSkill) {
                if(itemBullet.name == code) {
                    forBullet = itemBullet;
                    break;
                }
            }
        }
        return forBullet;
    }

    /// <summary>
    /// Looks through every shop's item list for an object whose EquipInGame.id equals code and
    /// returns the first match. Returns null when nothing matches. Shops without a ChaController,
    /// and items without EquipInGame, are skipped.
    /// </summary>
    GameObject GetItemGame(string code) {
        GameObject forItem = null;
        foreach (GameObject itemShop in listShopGame) {
            ChaController forChaConShop = itemShop.GetComponent<ChaController>();
            if(forChaConShop != null) {
                foreach (GameObject itemInGame in forChaConShop.itemsGame) {
                    if(itemInGame.GetComponent<EquipInGame>() != null && itemInGame.GetComponent<EquipInGame>().id == code) {
                        forItem = itemInGame;
                        break;
                    }
                }
            }
            // The inner break only leaves the item loop, so this check stops the search over the
            // remaining shops once an item is found.
            if(forItem != null) {
                break;
            }
        }
        return forItem;
    }

    #region RPC
    
	[PunRPC]
    void SendSysnCharactersP(string nameCharacter, int idViewPhoton, NetworkViewID idViewUnity)
    {
        Transform forCharacter = Modules.characterContain.Find(nameCharacter);
        if(forCharacter != null) {
            if(Modules.onlineMode) {
                GameObject forHeroSyn = PhotonView.Find(idViewPhoton).gameObject;
                // worldPositionStays is false, so the sync object keeps its local transform
                // relative to the character rather than its world position.
                forHeroSyn.transform.SetParent(forCharacter.transform, false);
                forHeroSyn.GetComponent<UpdateStatePhoton>().chaCon = forCharacter.GetComponent<ChaController>();
            } else {
                GameObject forHeroSyn = NetworkView.Find(idViewUnity).gameObject;
                forHeroSyn.transform.SetParent(forCharacter.transform, false);
                forHeroSyn.GetComponent<UpdateStateUnity>().chaCon = forCharacter.GetComponent<ChaController>();
            }
        }
    }

    [PunRPC]
    void SendCreateHeroP(string id, string name, int team, string codeEquip, float experience, Vector3 point, Quaternion rotate, float speedGame, string idItemsOld) {
        // Each hero creation appends one slot to the three per-player skill lists. A player index
        // n used later (indexPlayerAtk, indexPlayer) exists only after n+1 heroes have been
        // created on this machine.
        Modules.nameHeroSkillUsing.Add(string.Empty);
        Modules.nameButSkillUsing.Add(string.Empty);
        Modules.codeSkillUsing.Add(-1);

        bool isMy = false;
        // The hero belongs to the local player only when the sender's id equals the address stored
        // for Modules.indexMyPlayer.
        if(Modules.addressPlay[Modules.indexMyPlayer] == id) {
            isMy = true;
        }

        // codeEquip is comma-separated. Each piece, including empty ones from doubled commas,
        // becomes one entry in the equipment list passed to CreateCharacter.
        string[] arrayEquip = codeEquip.Split(',');
        List<string> listEquip = new List<string>();
		for(int i = 0; i < arrayEquip.Length; i ++) {
			listEquip.Add(arrayEquip[i]);	
		}
        GameObject heroInput = Camera.main.transform.GetComponent<ChaConstruction>().CreateCharacter(name, point, listEquip, false);
        heroInput.tag = Modules.tagHero;
        // This layer is overwritten at the end of the layer check below. The final value decides
        // whether the local player can select the hero.
        heroInput.layer = LayerMask.NameToLayer("MCG-Character");
        heroInput.transform.rotation = rotate;
        heroInput.transform.parent = Modules.characterContain;
        ChaController forChaCon = heroInput.GetComponent<ChaController>();
        forChaCon.inforCharacterNow.team = team;
        forChaCon.inforCharacterNow.active = isMy;
        forChaCon.inforCharacterNow.name = name;
        forChaCon.inforCharacterNow.experience = experience;
        forChaCon.inforCharacterNow.iconMap = mapHeroIcon;
        forChaCon.effectDestroy = effectDestroyHero;

        string forLayer =  "MCG-Select";
        // The hero stays selectable (MCG-Select) only if Modules.checkInfor is false and the
        // hero's team equals Modules.GetTeamNow(). Otherwise it uses MCG-Character.
        if(Modules.checkInfor || forChaCon.inforCharacterNow.team != Modules.GetTeamNow()) {
            forLayer = "MCG-Character";
        }
        heroInput.layer = LayerMask.NameToLayer(forLayer);

        TitleCharacter forTitle = heroInput.gameObject.AddComponent<TitleCharacter>();
        forTitle.radiusActive = 5.0f;
        forTitle.titleCharacterHero = titleCharacterHero;
        forTitle.titleCharacterOther = titleCharacterOther;
        forTitle.effectLevelUp = effectLevelUp;
		// Name colour per team number: team 1 is drawn green and team 2 red.
		forTitle.nameColor = new List<InputColorNameTeam> {
			new InputColorNameTeam(1, Color.green), 	
			new InputColorNameTeam(2, Color.red), 	
		};

        RegisterFogOfWar forFog = heroInput.gameObject.AddComponent<RegisterFogOfWar>();
        forFog.numberTeam = team;
        forFog.radiusFog = 5.0f;

        // Only the local player's own hero gets the camera focus and selection.
        if(isMy) {
			CameraController forCamera = Camera.main.GetComponent<CameraController>();
			if(forCamera != null) {
				forCamera.SetPointFocus(heroInput.transform);
                forCamera.SelectObjectComman(heroInput);
			}
		}

        // The speed is rounded to two decimals before use: 1.237 becomes RoundToInt(123.7) = 124,
        // then 1.24.
        Modules.valueSpeed = Mathf.RoundToInt(speedGame * 100.0f) / 100.0f;
        Modules.SetSpeedGame();

        // idItemsOld is a ';'-separated list of item ids that is restored onto the new hero. Each
        // item is added to itemsGame, its itemSetup is registered in inforCharacterUse, and the
        // effects are recalculated after every item.
        if(idItemsOld != string.Empty) {
            string[] listItemGame = idItemsOld.Split(';');
            for(int i = 0; i < listItemGame.Length; i ++) {
                GameObject forItem = GetItemGame(listItemGame[i]);
                forChaCon.itemsGame.Add(forItem);
                EquipInGame forEquip = forItem.GetComponent<EquipInGame>();
                forChaCon.inforCharacterUse.Add(forEquip.itemSetup, true);
                forChaCon.UpdateAllEffect(true);
            }
        }
    }

    [PunRPC]
	void SendCreateCreepP(Vector3 point, Quaternion rotate, string codeCreep, string nameCreep) {
		GameObject creepInput = Instantiate(GetTypeCreep(codeCreep), point, rotate) as GameObject;
        creepInput.tag = Modules.tagCreep;
        creepInput.name = nameCreep;

        string forLayer = "MCG-Select";
		// The team is read from the freshly spawned prefab's ChaController, because this handler
		// does not set it. The selectable/not-selectable rule is the same one used for heroes.
		if(Modules.checkInfor || creepInput.GetComponent<ChaController>().inforCharacterNow.team != Modules.GetTeamNow()) {
			forLayer = "MCG-Character";
		}
		creepInput.layer = LayerMask.NameToLayer(forLayer);
        creepInput.transform.parent = Modules.characterContain;
	}

    [PunRPC]
	void SendCreateRoshanP(Vector3 point, Quaternion rotate) {
		GameObject roshanInput = Instantiate(creepRoshan, point, rotate) as GameObject;
        roshanInput.tag = Modules.tagRoshan;
        roshanInput.name = "Roshan";
        roshanInput.transform.parent = Modules.characterContain;
    }

    [PunRPC]
	void SendCreateCreepForestP(Vector3 point, Quaternion rotate, string codeCreep, string nameCreep) {
		GameObject forCreep = Instantiate(GetTypeCreep(codeCreep), point, rotate) as GameObject;
        forCreep.tag = Modules.tagCreepForest;
        forCreep.name = nameCreep;
        forCreep.transform.parent = Modules.characterContain;
	}

    [PunRPC]
	void SendCreateBulletP(Vector3 point, Quaternion rotate, string codeBullet, string nameBullet, 
    string nameShootBegin, string nameShootEnd, int indexPlayerAtk, string nameButSkill, int cooldownSkill, int idViewPhoton, NetworkViewID idViewUnity) {
    	GameObject bulletInput = Instantiate(GetTypeBullet(codeBullet), point, rotate) as GameObject;
        bulletInput.name = nameBullet;
        bulletInput.transform.parent = Modules.bulletContain;
        Transform forBegin = Modules.characterContain.Find(nameShootBegin);
        Transform forEnd = Modules.characterContain.Find(nameShootEnd);
        bool forShow = false;
        // The bullet is shown only if both the shooter and the target exist under characterContain
        // and at least one of them has inforCharacterNow.show set. In every other case its
        // children are deactivated and no shot sound plays.
        if(forBegin != null && forEnd != null) {
            if(forBegin.GetComponent<ChaController>().inforCharacterNow.show || forEnd.GetComponent<ChaController>().inforCharacterNow.show) {
                forShow = true;
            }
        }
        if(!forShow) {
            Modules.DisbleActiveChild(bulletInput.transform, false, true);
        } else {
            Modules.PlayAudioClipRange(bulletInput.GetComponent<Bullet>().audioShoot, bulletInput.transform.position);
        }
        // nameButSkill is empty for plain attacks. Only the machine of the player who fired clears
        // the skill slots and touches its buttons.
        if(nameButSkill != string.Empty && Modules.indexMyPlayer == indexPlayerAtk) {
            Modules.nameHeroSkillUsing[indexPlayerAtk] = string.Empty;
            Modules.nameButSkillUsing[indexPlayerAtk] = string.Empty;
            Modules.codeSkillUsing[indexPlayerAtk] = -1;
            Buttons[] forButs = Camera.main.GetComponents<Buttons>();
            foreach (Buttons itemBtn in forButs) {
                bool forMatch = itemBtn.btnName == nameButSkill;
                if(!forMatch) {
                    // Button names starting with "ClientAI" are mapped to a numbered in-game
                    // button one higher than their suffix: "ClientAI0" matches "InGameButSkill1".
                    if(nameButSkill.Substring(0, 8) == "ClientAI") {
                        forMatch = itemBtn.btnName == ("InGameButSkill" + (int.Parse(nameButSkill.Replace("ClientAI", string.Empty)) + 1).ToString());
                    }
                }
                if(forMatch) {
                    // Only the first matching button is reset and given the cooldown.
                    itemBtn.ResetButton(false);
                    itemBtn.SetButtonCooldown(cooldownSkill);
                    break;
                }
            }
        }
        // As with characters, the sync object is parented to the bullet with its local transform
        // kept, and only the ID for the current mode is used.
        if(Modules.onlineMode) {
            GameObject forShootSyn = PhotonView.Find(idViewPhoton).gameObject;
            forShootSyn.transform.SetParent(bulletInput.transform, false);
            forShootSyn.GetComponent<UpdateBulletPhoton>().bullet = bulletInput.GetComponent<Bullet>();
        } else {
            GameObject forShootSyn = NetworkView.Find(idViewUnity).gameObject;
            forShootSyn.transform.SetParent(bulletInput.transform, false);
            forShootSyn.GetComponent<UpdateBulletUnity>().bullet = bulletInput.GetComponent<Bullet>();
        }
	}
    
    [PunRPC]
    void SendPointCharacterP(string nameCharacter, Vector3 point, Quaternion rotate, float health, 
    float mana, float experience, int idAniHero, int idAniHorse, int speedHero, int speedHorse)
    {
        Transform forCharacter = Modules.characterContain.Find(nameCharacter);
        if(forCharacter != null) {
            forCharacter.transform.GetComponent<ChaController>().SetValueMove(point, rotate);
            forCharacter.transform.GetComponent<ChaController>().SetCodeSynAni(idAniHero, idAniHorse, speedHero, speedHorse);
            forCharacter.transform.GetComponent<ChaController>().inforCharacterNow.health = health;
            forCharacter.transform.GetComponent<ChaController>().inforCharacterNow.mana = mana;
            forCharacter.transform.GetComponent<ChaController>().inforCharacterNow.experience = experience;
        }
    }

    [PunRPC]
    void SendRidingOnHorseP(string nameCharacter, bool onHorse, Vector3 pointBox, Vector3 sizeBox, Vector3 heightHorse, string codeHorse) {
        Transform forCharacter = Modules.characterContain.Find(nameCharacter);
        if(forCharacter != null) {
            // The collider centre and size come from the sender, so the collider is set to the
            // sender's values in both directions.
            forCharacter.GetComponent<BoxCollider>().center = pointBox;
            forCharacter.GetComponent<BoxCollider>().size = sizeBox;
            ChaController forCha = forCharacter.transform.GetComponent<ChaController>();
            if(!onHorse) {
                if(forCha.horseUse != null) {
                    Destroy(forCha.horseUse);
                }
                // The body is lowered by the same heightHorse that raised it when mounting. The
                // two messages must carry the same value, or the body ends up offset.
                forCha.body.transform.localPosition -= heightHorse;
                forCha.SetOnHorse(false);
            } else {
                // The horse is created at the character's position and rotation. Its scale is the
                // prefab scale multiplied by the character's scale, and it is then parented to the
                // character.
                forCha.horseUse = Instantiate(forCha.horse, forCharacter.transform.position, Quaternion.identity) as GameObject;
                forCha.horseUse.name = "MyHorse";
                forCha.horseUse.transform.rotation = forCharacter.transform.rotation;
                forCha.horseUse.transform.localScale = Modules.MultiplyVector3(forCha.horseUse.transform.localScale, forCharacter.transform.localScale);
                forCha.horseUse.transform.parent = forCharacter.transform;
                forCha.aniHorse = forCha.horseUse.GetComponent<Animation>();
                forCha.body.transform.localPosition += heightHorse;
                forCha.SetOnHorse(true);
                // The new horse is hidden along with the rest of the character when
                // inforCharacterNow.show is false.
                Modules.DisbleActiveChild(forCha.gameObject.transform, forCha.inforCharacterNow.show, true);
            }
            GameObject forCircle = Modules.GetChildGameObject(forCharacter.transform.gameObject, "CircleSelect");
            if(forCircle != null) {
                // The selection projector is sized from the new collider's x and z extents.
                forCircle.GetComponent<Projector>().orthographicSize = Modules.GetMinMaxTwoNum(true, sizeBox.x, sizeBox.z);
            }
            // The first child of the fake shadow carries its renderer. It is turned off while
            // mounted and back on after dismounting.
            if(forCha.fakeShadow != null) {
                if(onHorse) {
                    forCha.fakeShadow.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                } else {
                    forCha.fakeShadow.transform.GetChild(0).GetComponent<Renderer>().enabled = true;
                }
            }
            forCha.SetCodeSynInfor(codeHorse);
        }
    }

    [PunRPC]
    void AskedMoveCharacterP(string nameCharacter, Vector3 point, string nameItemDrop, string idItemPickUp) {
        Transform forCharacter = Modules.characterContain.Find(nameCharacter);
        if(forCharacter != null) {
            Transform forItem = Modules.itemDropContain.Find(nameItemDrop);
            GameObject forItemDrop = null;
            if(forItem != null) {
                forItemDrop = forItem.gameObject;
            }
            forCharacter.transform.GetComponent<ChaController>().MoveObject(point, false, forItemDrop, GetItemGame(idItemPickUp));
        }
    }

    [PunRPC]
    void AskedAttackCharacterP(string attackerName, string objectAtkName, Vector3 pointAtk, int indexPlayer) {
        Transform forCharacter = Modules.characterContain.Find(attackerName);
        Transform forAtkObject = Modules.characterContain.Find(objectAtkName);
        if(forCharacter != null && forAtkObject != null) {
            forCharacter.transform.GetComponent<ChaController>().AttackEnemy(pointAtk, forAtkObject.gameObject, indexPlayer);
        }
    }

    [PunRPC]
    void AskedUpdateStatusSkillP(int indexPlayer, string nameHeroSkill, string nameButSkill, int codeSkill) {
        Modules.nameHeroSkillUsing[indexPlayer] = nameHeroSkill;
        Modules.nameButSkillUsing[indexPlayer] = nameButSkill;
        Modules.codeSkillUsing[indexPlayer] = codeSkill;
    }

    [PunRPC]
    void AskedCreateHorseP(string nameCharacter) {
        Transform forCharacter = Modules.characterContain.Find(nameCharacter);
        if(forCharacter != null) {
            forCharacter.transform.GetComponent<ChaController>().CuoiNgua();
        }
    }

    /// <summary>
    /// Passes an item-add request to the character's AddItemsGame with the item looked up from the
    /// catalogue, the optional ground item to consume, its cost and the player index.
    /// </summary>
    [PunRPC]
    void AskedAddItemGameP(string nameCharacter, string idItem, string nameItemDestroy, int indexPlay, float costItem) {
        Transform forCharacter = Modules.characterContain.Find(nameCharacter);
        if(forCharacter != null) {
            Transform forItem = Modules.itemDropContain.Find(nameItemDestroy);
            GameObject forItemDestroy = null;
            if(forItem != null) {
                forItemDestroy = forItem.gameObject;
            }
            forCharacter.transform.GetComponent<ChaController>().AddItemsGame(GetItemGame(idItem), forItemDestroy, costItem, indexPlay, false);
        }
    }

    [PunRPC]
    void SendAddItemGameP(string nameCharacter, string idItem, string nameItemDestroy, string code) {
        Transform forCharacter = Modules.characterContain.Find(nameCharacter);
        if(forCharacter != null) {
            ChaController forCha = forCharacter.GetComponent<ChaController>();
            if(forCha != null) {
                forCha.itemsGame.Add(GetItemGame(idItem));
                forCha.SetCodeSynInfor(code);
                BoardInforSetting[] forBoards = Camera.main.GetComponents<BoardInforSetting>();
                foreach (BoardInforSetting itemBoard in forBoards) {
                    if(itemBoard.typeBoard == "inforCharacter" && itemBoard.characterInput != null && itemBoard.characterInput.name == forCharacter.gameObject.name) {
                        itemBoard.RemoveItemSelect();
                    }
                }
            }
            // The ground item is destroyed whenever the character is found, even if it has no
            // ChaController.
            Transform forItem = Modules.itemDropContain.Find(nameItemDestroy);
            if(forItem != null) {
                Destroy(forItem.gameObject);
            }
        }
    }

    [PunRPC]
    void AskedRemoveItemGameP(string nameCharacter, int index, bool dropItem, int indexPlay, float costItem) {
        Transform forCharacter = Modules.characterContain.Find(nameCharacter);
        if(forCharacter != null) {
            forCharacter.transform.GetComponent<ChaController>().RemoveItemsGame(index, dropItem, costItem, indexPlay, false);
        }
    }

    [PunRPC]
    void SendRemoveItemGameP(string nameCharacter, int index, bool dropItem, string nameItemDrop, Vector3 point, Quaternion rotate, string code) {
        Transform forCharacter = Modules.characterContain.Find(nameCharacter);
        if(forCharacter != null) {
            ChaController forCha = forCharacter.GetComponent<ChaController>();
            if(forCha != null) {
                if(dropItem) {
                    // The drop is created from itemsGame[index] before RemoveAt. Reversing the
                    // order would spawn the item that follows it instead.
                    GameObject itemDrop = Instantiate(forCha.itemsGame[index], point, rotate) as GameObject;
                    itemDrop.name = nameItemDrop;
                    itemDrop.transform.parent = Modules.itemDropContain;
                }
                BoardInforSetting[] forBoards = Camera.main.GetComponents<BoardInforSetting>();
                foreach (BoardInforSetting itemBoard in forBoards) {
                    if(itemBoard.typeBoard == "inforCharacter" && itemBoard.characterInput != null && itemBoard.characterInput.name == forCharacter.gameObject.name) {
                        itemBoard.RemoveItemSelect();
                    }
                }
                forCha.itemsGame.RemoveAt(index);
                forCha.SetCodeSynInfor(code);
            }
        }
    }
    
    [PunRPC]
    void AskedGetInforTrophyP(int indexPlay) {
        if(Modules.onlineMode) {
            if(Modules.networkManager != null) {
                Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendInforTrophyP", PhotonTargets.Others, indexPlay, Modules.GetInforTrophyGame(indexPlay));
            }
        } else {
            if(Modules.networkManager != null) {
                Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendInforTrophy", RPCMode.Others, indexPlay, Modules.GetInforTrophyGame(indexPlay));
            }
        }
    }
    
    [PunRPC]
    void SendInforTrophyP(int indexPlay, string data) {
        if(Modules.indexMyPlayer == indexPlay) {
            Modules.ShowQuickInforBox(Camera.main.transform, data, Vector2.zero, 550);
            Invoke("UpdateQuickInforBoxClient", 1.0f);
            Modules.trophyShow = true;
        }
    }

    /// <summary>
    /// Each call asks the master client (Photon) or server (Unity networking) for fresh trophy
    /// data. The reply lands in SendInforTrophyP, which schedules this method again after one
    /// second, so the box keeps refreshing. The cycle ends when trophyShow is false or the box is
    /// no longer shown, and trophyShow is then cleared.
    /// </summary>
    void UpdateQuickInforBoxClient() {
        if(Modules.trophyShow && Modules.QuickInforIsShow(Camera.main.transform)) {
            if(Modules.onlineMode) {
                if(Modules.networkManager != null) {
                    Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedGetInforTrophyP", PhotonTargets.MasterClient, Modules.indexMyPlayer);
                }
            } else {
                if(Modules.networkManager != null) {
                    Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedGetInforTrophy", RPCMode.Server, Modules.indexMyPlayer);
                }
            }
        } else {
            Modules.trophyShow = false;
            return;
        }
    }
    

    [PunRPC]
    void SendMesRebornHeroP(int cooldown, int indexHero) {
        if(indexHero == Modules.indexMyPlayer) {
            Camera.main.GetComponent<PageMapDota>().CreateButtonReborn(cooldown, indexHero);
        }
    }

    [PunRPC]
    void AskedRebornHeroP(int indexHero) {
        Camera.main.GetComponent<PageMapDota>().RebornHero(indexHero);
    }

    [PunRPC]
    void AskedHandleAutoP(string listNameActive, string autoHandle, int indexPlayer) {
        Modules.autoHandle[indexPlayer] = autoHandle;
        Modules.ChangehandleAuto(Modules.characterContain, listNameActive, autoHandle);
    }

    [PunRPC]
    void SendPauseGameP() {
        Modules.PauseGame();
    }

    [PunRPC]
    void SendResumeGameP() {
        Modules.ResumeGame();
    }

    [PunRPC]
    void SendMoveBulletP(string nameBullet, Vector3 point, Quaternion rotate, int speedAni) {
        Transform forBullet = Modules.bulletContain.Find(nameBullet);
        if(forBullet != null) {
            forBullet.transform.GetComponent<Bullet>().SetValueMove(point, rotate);
            forBullet.transform.GetComponent<Bullet>().SetCodeSynAni(speedAni);
        }
    }

    [PunRPC]
    void SendDestroyBulletP(string nameBullet, string nameObjAtk, string nameShooter, int indexEffect, Vector3 pointDestroy, bool messageMiss, 
    Vector3 pointShowShooter, float totalXDame, bool lastHit, int indexBonus, int bonusMoney, int changeTeam, int codeSlowDamage) {
        Transform forBullet = Modules.bulletContain.Find(nameBullet);
        if(forBullet != null) {
            ChaController forCharacterAtk = null;
            Transform forShooter = Modules.characterContain.Find(nameShooter);
            if(forShooter != null) {
                forCharacterAtk = forShooter.GetComponent<ChaController>();
                if(forCharacterAtk != null) {
                    // The miss text is drawn at pointShowShooter, in the current language, only if
                    // the shooter is visible.
                    if(forCharacterAtk.inforCharacterNow.show && messageMiss) {
                        ShowMessageHit.RunMessageHit(pointShowShooter, AllTextLanguage.gameMessageMiss[Modules.language], new Color(1.0f, 0.0f, 0.0f, 1.0f), 0.9f, true);
                    }
                    // Gold from a last hit is shown only to the player whose index equals
                    // indexBonus.
                    if(lastHit && indexBonus == Modules.indexMyPlayer) {
                        ShowMessageHit.RunMessageHit(pointShowShooter, "+" + bonusMoney.ToString(), new Color(1.0f, 1.0f, 0.0f, 1.0f), 0.9f, true);
                    }
                }
            }
            Transform forHit = Modules.characterContain.Find(nameObjAtk);
            if(forHit != null) {
                ChaController forCharacterHit = forHit.GetComponent<ChaController>();
                if(forCharacterHit != null) {
                    // The damage number is shown only for a visible target and a positive
                    // totalXDame.
                    if(forCharacterHit.inforCharacterNow.show && totalXDame > 0) {
                        ShowMessageHit.RunMessageHit(pointDestroy, totalXDame + "!", new Color(1.0f, 0.0f, 0.0f, 1.0f), 0.9f, true);
                    }

                    List<EffectColliderTag> forListEffect = forBullet.GetComponent<Bullet>().effectCollider;
                    bool forShowVpfx = false;
                    // The impact effect needs four things: pointDestroy inside the camera view, a
                    // valid, non-null entry at indexEffect, no miss, and either the target or the
                    // shooter visible.
                    if(Modules.InCameraCanSee(pointDestroy) && forListEffect != null && forListEffect.Count > indexEffect && forListEffect[indexEffect] != null) {
                        if(!messageMiss) {
                            if(forCharacterHit.inforCharacterNow.show) {
                                forShowVpfx = true;
                            }
                            if(!forShowVpfx && forCharacterAtk != null && forCharacterAtk.inforCharacterNow.show) {
                                forShowVpfx = true;
                            }
                        }
                    }
                    if(forShowVpfx) {
                        Instantiate(forListEffect[indexEffect].effectRun, pointDestroy, Quaternion.identity);
                    }
                    // A changeTeam of -1 means no team change. Any other value moves the target to
                    // that team.
                    if(changeTeam != -1) {
                        forCharacterHit.inforCharacterNow.team = changeTeam;
                        if(forCharacterAtk != null) {
                            // With a known shooter, the target takes the shooter's name and active
                            // flag, and SkillBrainwash is added with the shooter as its chaCon.
                            forCharacterHit.inforCharacterNow.name = forCharacterAtk.inforCharacterNow.name;
                            forCharacterHit.inforCharacterNow.active = forCharacterAtk.inforCharacterNow.active;
                            forCharacterHit.layerCopy = LayerMask.NameToLayer("MCG-Character");
                            // Visible target: MCG-Character if it is active or on a team other
                            // than the local player's, otherwise the shooter's layer. Hidden
                            // target: on the local team, MCG-Character when active and MCG-Select
                            // when not; on any other team, Default.
                            if(forCharacterHit.inforCharacterNow.show) {
                                if(forCharacterHit.inforCharacterNow.active || forCharacterHit.inforCharacterNow.team != Modules.teamPlay[Modules.indexMyPlayer]) {
                                    forCharacterHit.gameObject.layer = LayerMask.NameToLayer("MCG-Character");
                                } else {
                                    forCharacterHit.gameObject.layer = forCharacterAtk.gameObject.layer;
                                }
                            } else {
                                if(forCharacterHit.inforCharacterNow.team == Modules.teamPlay[Modules.indexMyPlayer]) {
                                    if(forCharacterHit.inforCharacterNow.active) {
                                        forCharacterHit.gameObject.layer = LayerMask.NameToLayer("MCG-Character");
                                    } else {
                                        forCharacterHit.gameObject.layer = LayerMask.NameToLayer("MCG-Select");
                                    }
                                } else {
                                    forCharacterHit.gameObject.layer = LayerMask.NameToLayer("Default");
                                }
                            }
                            SkillBrainwash forBrain = forCharacterHit.gameObject.AddComponent<SkillBrainwash>();
                            forBrain.chaCon = forCharacterAtk;
                        }
                        // The fog-of-war team follows changeTeam even when the shooter is not
                        // found.
                        RegisterFogOfWar forFog = forCharacterHit.gameObject.GetComponent<RegisterFogOfWar>();
                        if(forFog != null) {
                            forFog.numberTeam = changeTeam;
                        }
                    }
                    // A codeSlowDamage of -1 means no slow. Otherwise a SkillSlowDamage component
                    // is added, using element 1 of the skill's bullet data as its effect.
                    if(codeSlowDamage != -1) {
                        SkillSlowDamage forSlow = forCharacterHit.gameObject.AddComponent<SkillSlowDamage>();
                        forSlow.chaConHit = forCharacterHit;
                        forSlow.chaConShoot = forCharacterAtk;
                        forSlow.idSkill = codeSlowDamage;
                        forSlow.effectSkill = DataSkills.GetBulletSkill(codeSlowDamage)[1];
                    }
                }
            }
            Destroy(forBullet.gameObject);
        }
    }

    [PunRPC]
    void SendBonusGoldP(string nameCharacter, int indexPlayer, int totalGold) {
        if(indexPlayer != Modules.indexMyPlayer) {
            return;
        }
        Transform forCharacter = Modules.characterContain.Find(nameCharacter);
        if(forCharacter != null) {
            ShowMessageHit.RunMessageHit(Modules.PointShowMessage(forCharacter.gameObject), "+" + totalGold.ToString(), new Color(1.0f, 1.0f, 0.0f, 1.0f), 0.9f, true);
        }
    }

    [PunRPC]
    void SendDeathDataP(string nameCharacter, string codeAnimation, int ranIndexAudio) {
        Transform forCharacter = Modules.characterContain.Find(nameCharacter);
        if(forCharacter != null) {
            forCharacter.transform.GetComponent<ChaController>().SetCodeAniDeath(codeAnimation, ranIndexAudio);
        }
    }

    [PunRPC]
    void SendCreateItemGameP(string idItem, string nameItem, Vector3 point, Quaternion rotate) {
        GameObject itemDrop = Instantiate(GetItemGame(idItem), point, rotate) as GameObject;
        itemDrop.name = nameItem;
        itemDrop.transform.parent = Modules.itemDropContain;
    }

    [PunRPC]
    void SendNoEnoughConditionP(int indexPlayer, int idCondition) {
        if(Modules.indexMyPlayer == indexPlayer) {
            List<string> forMessage = new List<string>(); 
            if(idCondition == 0) {
                forMessage = AllTextLanguage.boardNotEnoughSlot;
            } else if(idCondition == 1) {
                forMessage = AllTextLanguage.boardNotEnoughGold;
            } else {
                forMessage = AllTextLanguage.boardNotEnoughItem;
            }
            BoardInforSetting[] forBoards = Camera.main.GetComponents<BoardInforSetting>();
            foreach (BoardInforSetting itemBoard in forBoards) {
                if(itemBoard.typeBoard == "inforShop") {
                    itemBoard.SetContentInfor(forMessage, true);
                }
            }
        }
    }

    [PunRPC]
    void AskedRunSkillActiveP(string dataValue, string nameSkiller, int indexPlayer) {
        Transform forHero = Modules.characterContain.Find(nameSkiller);
        if(forHero != null) {
            string[] forArray = dataValue.Split(';');
            List<string> forList = new List<string>();
            foreach (string item in forArray) {
                forList.Add(item);
            }
            DataSkills.RunSkillActive(forList, forHero.gameObject, indexPlayer, true, 0);
        }
    }

    [PunRPC]
    void SendRunSkillActiveP(string dataValue, string nameSkiller, int indexPlayer, float valueShow) {
        Transform forHero = Modules.characterContain.Find(nameSkiller);
        if(forHero != null) {
            string[] forArray = dataValue.Split(';');
            List<string> forList = new List<string>();
            foreach (string item in forArray) {
                forList.Add(item);
            }
            DataSkills.RunSkillActive(forList, forHero.gameObject, indexPlayer, false, valueShow);
        }
    }

    [PunRPC]
    void SendLockSmoothP(string nameSkiller) {
        Transform forHero = Modules.characterContain.Find(nameSkiller);
        if(forHero != null) {
            ChaController forCha = forHero.gameObject.GetComponent<ChaController>();
            if(forCha != null) {
                forCha.SetTeleportSkill(true);
            }
        }
    }

    [PunRPC]
    void AskedRunSkillTargetP(string nameSkiller, Vector3 pointTarget, int indexPlayer, string nameSkillHero, string nameButHero, int codeSkillHero) {
        if(Modules.onlineMode) {
            if(Modules.codeSkillUsing[indexPlayer] == 5) {
                Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendLockSmoothP", PhotonTargets.Others, nameSkiller);
            }
        } else {
            if(Modules.codeSkillUsing[indexPlayer] == 5) {
                Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendLockSmooth", RPCMode.Others, nameSkiller); 
            }
        }
        DataSkills.RunSkillTarget(pointTarget, indexPlayer, nameSkillHero, nameButHero, codeSkillHero);
    }

    [PunRPC]
    void SendRunSkillTargetP(Vector3 pointTarget, int indexPlayer, string nameSkillHero, string nameButHero, int codeSkillHero) {
        DataSkills.RunSkillTarget(pointTarget, indexPlayer, nameSkillHero, nameButHero, codeSkillHero);
    }

    [PunRPC]
    void SendHeroHasBeenKillP(int teamLose, string contentMes) {
        Color forColor = Color.yellow;
        if(teamLose == Modules.teamPlay[Modules.indexMyPlayer]) {
            forColor = Color.red;
        }
        ShowMessageButton.RunMessageButton(contentMes, forColor , 1.9f);
    }

    [PunRPC]
    void SendRemoveInviSkillP(string nameSkiller) {
        Transform forHero = Modules.characterContain.Find(nameSkiller);
        if(forHero != null && forHero.GetComponent<SkillInvisible>() != null) {
            Destroy(forHero.GetComponent<SkillInvisible>());
        }
    }

    [PunRPC]
    void SendInfoGameOverP(int teamLose, int timePlay, string eatHero, string eatCreep, bool withdrawal) {
        if(Modules.gameOver) {
            return;
        } else {
            Modules.gameOver = true;
        }
        Modules.HandleGameOver(teamLose, timePlay, eatHero, eatCreep, withdrawal);
    }

    #endregion

    #region unity_Intergra

    /// <summary>
    /// Unity networking entry points. Each method name matches the string used with
    /// NetworkView.RPC, and forwards all its arguments unchanged to the P handler of the same name.
    /// </summary>
    [RPC]
    void SendSysnCharacters(string name, int idViewPhoton, NetworkViewID idViewUnity) {
        SendSysnCharactersP(name, idViewPhoton, idViewUnity);
    }

    [RPC]
    void SendCreateHero(string id, string name, int team, string codeEquip, float experience, Vector3 point, Quaternion rotate, float speedGame, string idItemsOld) {
        SendCreateHeroP(id, name, team, codeEquip, experience, point, rotate, speedGame, idItemsOld);
    }

    [RPC]
	void SendCreateCreep(Vector3 point, Quaternion rotate, string codeCreep, string nameCreep) {
		SendCreateCreepP(point, rotate, codeCreep, nameCreep);
    }

    [RPC]
	void SendCreateRoshan(Vector3 point, Quaternion rotate) {
        SendCreateRoshanP(point, rotate);
    }

    [RPC]
	void SendCreateCreepForest(Vector3 point, Quaternion rotate, string codeCreep, string nameCreep) {
		SendCreateCreepForestP(point, rotate, codeCreep, nameCreep);
    }

    [RPC]
	void SendCreateBullet(Vector3 point, Quaternion rotate, string codeBullet, string nameBullet, 
    string nameShootBegin, string nameShootEnd, int indexPlayerAtk, string nameButSkill, int cooldownSkill, int idViewPhoton, NetworkViewID idViewUnity) {
    	SendCreateBulletP(point, rotate, codeBullet, nameBullet, nameShootBegin, nameShootEnd, indexPlayerAtk, nameButSkill, cooldownSkill, idViewPhoton, idViewUnity);
    }
    
    [RPC]
    void SendPointCharacter(string nameCharacter, Vector3 point, Quaternion rotate, float health, 
    float mana, float experience, int idAniHero, int idAniHorse, int speedHero, int speedHorse)
    {
        SendPointCharacterP(nameCharacter, point, rotate, health, mana, experience, idAniHero, idAniHorse, speedHero, speedHorse);
    }

    [RPC]
    void SendRidingOnHorse(string nameCharacter, bool onHorse, Vector3 pointBox, Vector3 sizeBox, Vector3 heightHorse, string codeHorse) {
        SendRidingOnHorseP(nameCharacter, onHorse, pointBox, sizeBox, heightHorse, codeHorse);
    }

    [RPC]
    void AskedMoveCharacter(string nameCharacter, Vector3 point, string nameItemDrop, string idItemPickUp) {
        AskedMoveCharacterP(nameCharacter, point, nameItemDrop, idItemPickUp);
    }

    [RPC]
    void AskedAttackCharacter(string attackerName, string objectAtkName, Vector3 pointAtk, int indexPlayer) {
        AskedAttackCharacterP(attackerName, objectAtkName, pointAtk, indexPlayer);
    }

    [RPC]
    void AskedUpdateStatusSkill(int indexPlayer, string nameHeroSkill, string nameButSkill, int codeSkill) {
        AskedUpdateStatusSkillP(indexPlayer, nameHeroSkill, nameButSkill, codeSkill);
    }

    [RPC]
    void AskedCreateHorse(string nameCharacter) {
        AskedCreateHorseP(nameCharacter);
    }

    [RPC]
    void AskedAddItemGame(string nameCharacter, string idItem, string nameItemDestroy, int indexPlay, float costItem) {
        AskedAddItemGameP(nameCharacter, idItem, nameItemDestroy, indexPlay, costItem);
    }

    [RPC]
    void SendAddItemGame(string nameCharacter, string idItem, string nameItemDestroy, string code) {
        SendAddItemGameP(nameCharacter, idItem, nameItemDestroy, code);
    }

    [RPC]
    void AskedRemoveItemGame(string nameCharacter, int index, bool dropItem, int indexPlay, float costItem) {
        AskedRemoveItemGameP(nameCharacter, index, dropItem, indexPlay, costItem);
    }

    [RPC]
    void SendRemoveItemGame(string nameCharacter, int index, bool dropItem, string nameItemDrop, Vector3 point, Quaternion rotate, string code) {
        SendRemoveItemGameP(nameCharacter, index, dropItem, nameItemDrop, point, rotate, code);
    }

    /// <summary>
    /// This is the target of the request sent to RPCMode.Server in UpdateQuickInforBoxClient.
    /// </summary>
    [RPC]
    void AskedGetInforTrophy(int indexPlay) {
        AskedGetInforTrophyP(indexPlay);
    }

    /// <summary>
    /// This is the target of the reply sent to RPCMode.Others in AskedGetInforTrophyP.
    /// </summary>
    [RPC]
    void SendInforTrophy(int indexPlay, string data) {
        SendInforTrophyP(indexPlay, data);
    }

    [RPC]
    void SendMesRebornHero(int cooldown, int indexHero) {
        SendMesRebornHeroP(cooldown, indexHero);
    }

    [RPC]
    void AskedRebornHero(int indexHero) {
        AskedRebornHeroP(indexHero);
    }

    [RPC]
    void AskedHandleAuto(string listNameActive, string autoHandle, int indexPlayer) {
        AskedHandleAutoP(listNameActive, autoHandle, indexPlayer);
    }

    [RPC]
    void SendPauseGame() {
        SendPauseGameP();
    }

    [RPC]
    void SendResumeGame() {
        SendResumeGameP();
    }

    [RPC]
    void SendMoveBullet(string nameBullet, Vector3 point, Quaternion rotate, int speedAni) {
        SendMoveBulletP(nameBullet, point, rotate, speedAni);
    }

    [RPC]
    void SendDestroyBullet(string nameBullet, string nameObjAtk, string nameShooter, int indexEffect, Vector3 pointDestroy, bool messageMiss, 
    Vector3 pointShowShooter, float totalXDame, bool lastHit, int indexBonus, int bonusMoney, int changeTeam, int codeSlowDamage) {
        SendDestroyBulletP(nameBullet, nameObjAtk, nameShooter, indexEffect, pointDestroy, messageMiss, pointShowShooter, totalXDame, lastHit, indexBonus, bonusMoney, changeTeam, codeSlowDamage);
    }

    [RPC]
    void SendBonusGold(string nameCharacter, int indexPlayer, int totalGold) {
        SendBonusGoldP(nameCharacter, indexPlayer, totalGold);
    }

    [RPC]
    void SendDeathData(string nameCharacter, string codeAnimation, int ranIndexAudio) {
        SendDeathDataP(nameCharacter, codeAnimation, ranIndexAudio);
    }

    [RPC]
    void SendCreateItemGame(string idItem, string nameItem, Vector3 point, Quaternion rotate) {
        SendCreateItemGameP(idItem, nameItem, point, rotate);
    }

    [RPC]
    void SendNoEnoughCondition(int indexPlayer, int idCondition) {
        SendNoEnoughConditionP(indexPlayer, idCondition);
    }

    [RPC]
    void AskedRunSkillActive(string dataValue, string nameSkiller, int indexPlayer) {
        AskedRunSkillActiveP(dataValue, nameSkiller, indexPlayer);
    }

    [RPC]
    void SendRunSkillActive(string dataValue, string nameSkiller, int indexPlayer, float valueShow) {
        SendRunSkillActiveP(dataValue, nameSkiller, indexPlayer, valueShow);
    }

    /// <summary>
    /// This is the target of the lock broadcast sent by AskedRunSkillTargetP when Unity networking
    /// is in use.
    /// </summary>
    [RPC]
    void SendLockSmooth(string nameSkiller) {
        SendLockSmoothP(nameSkiller);
    }

    [RPC]
    void AskedRunSkillTarget(string nameSkiller, Vector3 pointTarget, int indexPlayer, string nameSkillHero, string nameButHero, int codeSkillHero) {
        AskedRunSkillTargetP(nameSkiller, pointTarget, indexPlayer, nameSkillHero, nameButHero, codeSkillHero);
    }

    [RPC]
    void SendRunSkillTarget(Vector3 pointTarget, int indexPlayer, string nameSkillHero, string nameButHero, int codeSkillHero) {
        SendRunSkillTargetP(pointTarget, indexPlayer, nameSkillHero, nameButHero, codeSkillHero);
    }

    [RPC]
    void SendHeroHasBeenKill(int teamLose, string contentMes) {
        SendHeroHasBeenKillP(teamLose, contentMes);
    }

    [RPC]
    void SendRemoveInviSkill(string nameSkiller) {
        SendRemoveInviSkillP(nameSkiller);
    }

    [RPC]
    void SendInfoGameOver(int teamLose, int timePlay, string eatHero, string eatCreep, bool withdrawal) {
        SendInfoGameOverP(teamLose, timePlay, eatHero, eatCreep, withdrawal);
    }
    #endregion
}
