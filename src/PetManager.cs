/*
 * Keeps the client's pet state in static fields and syncs it with the server through paired
 * request and reply handlers. When isReq is true, a Handle method builds and sends a numbered
 * Message. Otherwise it reads the reply in a fixed field order and updates allPets, petEquipment
 * or petProps. HandleGetAllPet fills the whole state and sets isHadGetInfo, while later replies
 * patch single pets or equipment entries. Derived values are recomputed from that state:
 * ModifyPetRealAttr rebuilds the iReal* stats from base stats plus equipment bonuses, and
 * ModifyAllPropCount recounts owned materials to drive the tab tips and the notify badge. Icons
 * and models are loaded and released in matching pairs keyed by strIcon or modelShow.
 */
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;


/// <summary>
/// 宠物系统
/// </summary>
/// 
public class PetManager
{

    public const int MAX_SKILL_COUNT = 8;	//技能位置
    public const int MAX_PET_COUNT = 8;		// 最大宠物数量
    public const int MAX_EQUIPMENT_PROP = 4;//装备孔攻

    public const int MAX_PET_EQUIPMENT = 6;	//宠物最大装备数

    /// <summary>
    /// Shared list of the player's pets, null until HandleGetAllPet's success reply creates it;
    /// FreeData empties it but keeps the object. Pets are identified by iRealId. Every reply that
    /// carries a whole pet removes any entry with the same id and appends the new one, so an
    /// updated pet moves to the end and list positions can shift.
    /// </summary>
    public static List<Pet> allPets = null;
    /// <summary>
    /// Set from the pet count carried by the full-info reply and reduced by one for each released
    /// pet; it is kept apart from allPets.Count.
    /// </summary>
    public static int iCurrPetCount = 0;

    /// <summary>
    /// True only after a successful full-info reply. ModifyAllPropCount reports zero while it is
    /// false, and FreeData clears it.
    /// </summary>
    public static bool isHadGetInfo = false;
  


    /// <summary>
    /// Cultivation items from the full-info reply; ModifyPetPropCount refreshes each HaveCount from
    /// the package.
    /// </summary>
    public static PetProp[] petProps = null;

    // 宠物等级上限
    public static int iMaxLevel;

    // 宠物资质最高品质
    public static int iMaxQuality;

    // 当前宠物Id(ip配表中的宠物Id)
    public static int iCurrPetId;

    //四个属性，属性分率(设一:当属性为 1  则有可能为 -0.5 或 0.5 设二:当属性为1 则有可能为 -1 或  1)
    public static float fMaxAptitudeRatio;
    /// <summary>
    /// Both ratios are read as the last two floats of the full-info reply, the minimum before the
    /// maximum.
    /// </summary>
    public static float fMinAptitudeRatio;

    /// <summary>
    /// Equipment slots shared by all pets. Each full-info reply replaces the whole array, and
    /// HandleLevelUpEquipment patches entries in place by iType. Their current bonuses reach every
    /// pet's iReal* stats through ModifyPetRealAttr.
    /// </summary>
    public static PetEquipment[] petEquipment = null;

    // 宠物生命的上限
    public static int iMinLife;

    /// <summary>
    /// Instance field read by the count and reply code. When it is null, those methods skip GUI
    /// refreshes and tip updates but still update the data. Several handlers instead look the pet
    /// GUI up through Control.guiManager into a local variable that hides this field.
    /// </summary>
    public PetGUI petGUI;

    public static DomeUnitCore currPetState;

    /// <summary>
    /// Resets the shared data so the next full-info reply starts over. FreeIcons and FreePetModels
    /// walk these same collections, so they have to run before this method; afterwards petEquipment
    /// and petProps are null and their icons can no longer be reached to be released.
    /// </summary>
    public void FreeData()
    {
        if (allPets != null)
        {
            allPets.Clear();

        }
        isHadGetInfo = false;
        petEquipment = null;
        petProps = null;
    }

    // 加载宠物图标
    public void LoadIcons()
    {
        // Every icon is requested at 60x60 from Resource.GetIcon, and FreeIcons later releases the
        // same strIcon names. Pets go through LoadIcon, which also covers their skills and
        // reset-aptitude material. Equipment, its level-up materials and the cultivation items are
        // handled inline here.
        if (allPets != null)
        {
            foreach (Pet pet in allPets)
            {
                LoadIcon(pet);
            }
        }

        if (petEquipment != null)
        {
            foreach (PetEquipment _pe in petEquipment)
            {
                _pe.icon = Resource.GetIcon(_pe.strIcon, 60, 60);
                // Level-up materials are optional per equipment entry, so a null upProps array is
                // skipped.
                if (_pe.upProps != null)
                {
                    foreach (var levelUpProp in _pe.upProps)
                    {
                        levelUpProp.icon = Resource.GetIcon(levelUpProp.strIcon, 60, 60);
                    }
                }
            }

        }

        if (petProps != null)
        {
            foreach (PetProp _pp in petProps)
            {
                _pp.icon = Resource.GetIcon(_pp.strIcon,60,60);
            }
        }
    }


    /// <summary>
    /// Asks the package manager for props in one category, picked from the three EnumManager
    /// tables, and treats any match as a reason to show the skill tab tip. It returns only 0 or 1,
    /// however many such props exist, so it adds at most one to the badge total in
    /// ModifyAllPropCount. HandleLearnSkill calls it only to refresh the tip.
    /// </summary>
    int ComputePetSkillCount()
    {
        var props = Control.packageManager.GetPoppsWithType(
            EnumManager.iEnumPropsBigType[3],
            EnumManager.iEnumDaoJuSecondType[7],
            EnumManager.iEnumPetThirdType[3]);

        if (props != null && props.Length > 0)
        {
            if (petGUI != null) petGUI.SetShowTips("技\n能", true);
            return 1;
        }
        else
        {
            if (petGUI != null) petGUI.SetShowTips("技\n能", false);
            return 0;
        }
    }

    /// <summary>
    /// Refreshes the pet's reset-aptitude material count from the package and returns 1 when that
    /// count reaches iNeedCount, else 0. A null pet or a pet without such material gives 0.
    /// Example: HaveCount 3 with iNeedCount 2 returns 1, and HaveCount 1 returns 0. HaveCount is
    /// written as a side effect even when the caller discards the result.
    /// </summary>
    int ModifyPetResetAptitudeCount(Pet pet)
    {
        if (pet != null && pet.resetAptitudeGoods != null)
        {
            pet.resetAptitudeGoods.HaveCount = Control.packageManager.GetPropsNumByID(pet.resetAptitudeGoods.iGoods);
            if (pet.resetAptitudeGoods.HaveCount >= pet.resetAptitudeGoods.iNeedCount)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        return 0;
    }

    /// <summary>
    /// Refreshes HaveCount for every cultivation item and counts how many item kinds are held at
    /// all, not how many units. Example: three items held 5, 0 and 2 times give totalCount 2, so
    /// the tip shows and the method returns 1.
    /// </summary>
    int ModifyPetPropCount()
    {
        int totalCount = 0;
        if (petProps != null)
        {
            foreach (var petProp in petProps)
            {
                petProp.HaveCount = Control.packageManager.GetPropsNumByID(petProp.iGoods);
                totalCount += petProp.HaveCount>0?1:0;
            }
        }

        if (petGUI != null) petGUI.SetShowTips("培\n养", totalCount > 0);

        return totalCount > 0 ? 1:0;
    }

    /// <summary>
    /// Rebuilds each pet's effective stats in two passes: it copies the nine base stats into their
    /// iReal* fields, then adds every equipment entry's current bonuses on top. The copy must come
    /// first, or repeated calls would stack the bonuses. Example: iAttack 100 and one equipment
    /// entry with attribute code 5 worth 20 give iRealAttack 120 however often this runs. Nothing
    /// changes until petEquipment exists and the list holds at least one pet.
    /// </summary>
    public void ModifyPetRealAttr()
    {
        if (petEquipment == null) return;
        if (allPets == null || allPets.Count <= 0)
        {
            return;
        }

        foreach (Pet pet in allPets)
        {
            pet.iRealAttack = pet.iAttack;
            pet.iRealMaxHP = pet.iMaxHP;
            pet.iRealMaxEnergy = pet.iMaxEnergy;
            pet.iRealDefense = pet.iDefense;
            pet.iRealDodge = pet.iDodge;
            pet.iRealPoFang = pet.iPoFang;
            pet.iRealCrit = pet.iCrit;
            pet.iRealTenacity = pet.iTenacity;
            pet.iRealHit = pet.iHit;
        }
        // Entries without current bonuses are skipped. This includes equipment whose bonus arrays
        // were never filled because the reply listed no positive values.
        foreach (var _pe in petEquipment)
        {
            if (_pe == null || _pe.currAffectAttr == null || _pe.currAffectAttr.Length==0)
            {
                continue;
            }
            AddEquipmentAttrToPet(_pe);
        }
    }


    /// <summary>
    /// Applies one equipment entry's bonuses to every pet in allPets, not only the one on display.
    /// currAffectAttr[i] picks the stat and currAffectValue[i] is added to it, so the two arrays
    /// must line up position by position, as the reply parsing builds them. Codes 3 through 11 each
    /// map to one iReal* field; any other code is ignored.
    /// </summary>
    void AddEquipmentAttrToPet(PetEquipment pe)
    {
        for (int i = 0; i < pe.currAffectAttr.Length; i++)
        {
            switch (pe.currAffectAttr[i])
            {
                case 3: //3:最大能量
                    foreach (var pet in allPets)
                    {
                        pet.iRealMaxEnergy += pe.currAffectValue[i];
                    }
                    break;
                case 4: //4.	最大生命
                    foreach (var pet in allPets)
                    {
                        pet.iRealMaxHP += pe.currAffectValue[i];
                    }
                    break;
                case 5: //5.	攻击
                    foreach (var pet in allPets)
                    {
                        pet.iRealAttack += pe.currAffectValue[i];
                    }
                    break;
                case 6: //6.	防御
                    foreach (var pet in allPets)
                    {
                        pet.iRealDefense += pe.currAffectValue[i];
                    }
                    break;
                case 7: //7.	破防
                    foreach (var pet in allPets)
                    {
                        pet.iRealPoFang += pe.currAffectValue[i];
                    }
                    break;
                case 8: //8.	暴击
                    foreach (var pet in allPets)
                    {
                        pet.iRealCrit += pe.currAffectValue[i];
                    }
                    break;
                case 9: //9.	韧性
                    foreach (var pet in allPets)
                    {
                        pet.iRealTenacity += pe.currAffectValue[i];
                    }
                    break;
                case 10: //10.命中
                    foreach (var pet in allPets)
                    {
                        pet.iRealHit += pe.currAffectValue[i];
                    }
                    break;
                // The value under code 11 goes into iRealDodge, the field that base iDodge is
                // copied into.
                case 11://11.	格挡
                    foreach (var pet in allPets)
                    {
                        pet.iRealDodge += pe.currAffectValue[i];
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// 修改装备数量
    /// </summary>
    /// <returns></returns>
    int ModifyAllEquipmentPropCount()
    {
        // Decides for each equipment entry whether it can be upgraded now and counts those
        // entries. canLevelUp starts true and is cleared when any material's HaveCount is below
        // its iNeedCount, when needPlayerLevel is above the player's level, or when iNextLevel is
        // not positive. Example: needPlayerLevel 30 with the player at level 25 clears it and
        // picks text color 7 instead of 1. The return value is the number of upgradable entries,
        // so several entries can each add one to the badge.
        int totalCount = 0;
        if (petEquipment != null)
        {
            foreach (var _pe in petEquipment)
            {
                if (_pe != null)
                {
                    _pe.canLevelUp = true;
                    foreach (var levelUpProp in _pe.upProps)
                    {
                        if (levelUpProp == null)
                        {
                            continue;
                        }
                        
                        levelUpProp.HaveCount = Control.packageManager.GetPropsNumByID(levelUpProp.iProp);
                        if (levelUpProp.iNeedCount > levelUpProp.HaveCount)
                        {
                            _pe.canLevelUp = false;
                        }
                    }

                    // The requirement color is set in both branches so the GUI can show it; only
                    // the failing branch also blocks the upgrade.
                    if (_pe.needPlayerLevel <= PlayerManager.player.iLevel)
                    {
                        _pe.needPlayerLevelColor = CommonText.strTextColors[1];
                    }
                    else
                    {
                        _pe.canLevelUp = false;
                        _pe.needPlayerLevelColor = CommonText.strTextColors[7];
                    }
                    // A non-positive iNextLevel means there is no next level. For a negative
                    // value, the reply parsing replaces the next-level text with the
                    // fully-levelled label.
                    _pe.canLevelUp = _pe.canLevelUp && _pe.iNextLevel > 0;
                    if (_pe.canLevelUp)
                    {
                        totalCount++;
                    }

                }
                
            }
        }
        if (petGUI != null) petGUI.SetShowTips("装\n备", totalCount > 0);

        return totalCount;
    }


    /// <summary>
    /// Recomputes the pet button's notify number and the four tab tips from the current package
    /// contents. The reset-aptitude checks over all pets collapse to at most 1, and then the skill,
    /// cultivation and equipment counts are added. Example: two pets with enough reset material,
    /// skill props present, no cultivation items and three upgradable equipment entries give 1 + 1
    /// + 0 + 3 = 5. Until the full-info reply has arrived, nothing is computed and the number is
    /// set to 0.
    /// </summary>
    public void ModifyAllPropCount()
    {
        int totalCount = 0;


        if (isHadGetInfo)
        {
            if (allPets != null)
            {
                foreach (Pet pet in allPets)
                {
                    totalCount += ModifyPetResetAptitudeCount(pet);
                }
            }
            // Collapsing here keeps the attribute part a yes/no flag: three qualifying pets still
            // add only 1.
            totalCount = totalCount > 0 ? 1 : 0;
            if (petGUI != null) petGUI.SetShowTips("属\n性", totalCount > 0);

            totalCount += ComputePetSkillCount();
            totalCount += ModifyPetPropCount();
            totalCount += ModifyAllEquipmentPropCount();
        }

        Control.fightGUI.SetNotifyNum(BtnFunc.chongwu, 0, totalCount);
    }

    /// <summary>
    /// 加载宠物各个图标
    /// </summary>
    /// <param name="pet"></param>
    void LoadIcon(Pet pet)
    {
        // Loads the pet's own icon, its skill icons and its reset-aptitude material icon at 60x60.
        // FreeIcon releases the same three groups.
        if (pet == null)
        {
            return;
        }

        pet.icon = Resource.GetIcon(pet.strIcon,60,60);

        LoadPetSkillIcon(pet);

        if (pet.resetAptitudeGoods != null)
        {

            pet.resetAptitudeGoods.icon = Resource.GetIcon(pet.resetAptitudeGoods.strIcon,60,60);
        }
    }

    /// <summary>
    /// 释放图标
    /// </summary>
    public void FreeIcons()
    {

        // Calls Resource.FreeIcon only for icons that are currently loaded and nulls each field
        // after releasing it, so calling this twice frees nothing twice. Equipment and its
        // materials are handled first, then cultivation items, then each pet through FreeIcon.
        if (petEquipment != null)
        {
            foreach (var _pe in petEquipment)
            {
                if (_pe.icon != null)
                {
                    Resource.FreeIcon(_pe.strIcon);
                    _pe.icon = null;
                }

                if (_pe.upProps != null)
                {
                    foreach (var levelUpProp in _pe.upProps)
                    {
                        if (levelUpProp.icon != null)
                        {
                            Resource.FreeIcon(levelUpProp.strIcon);
                            levelUpProp.icon = null;
                        }
                    }
                }

            }

        }

        if (petProps != null)
        {
            foreach (var _pp in petProps)
            {
                if (_pp.icon != null)
                {
                    Resource.FreeIcon(_pp.strIcon);
                    _pp.icon = null;
                }

            }
        }

        if (allPets != null)
        {
            foreach (Pet pet in allPets)
            {
                FreeIcon(pet);
            }
        }
    }

    //释放指定宠物技能图标
    void FreePetSkillIcon(Pet pet)
    {
        // Skips empty slots: a null skill, a skill id of zero or less, or a skill whose icon is
        // not loaded. LoadPetSkillIcon uses the same id test, so loading and freeing cover the
        // same skills.
        if (pet != null && pet.skills != null)
        {
            foreach (var skill in pet.skills)
            {
                if (skill == null || skill.iSkillId <= 0 || skill.icon == null)
                {
                    continue;
                }
                Resource.FreeIcon(skill.strIcon);
                skill.icon = null;
            }
        }
    }

    /// <summary>
    /// Requests a 60x60 icon for every skill with a positive id; slots with an id of 0 or less get
    /// no icon.
    /// </summary>
    void LoadPetSkillIcon(Pet pet)
    {
        if (pet != null && pet.skills != null)
        {
            foreach (var skill in pet.skills)
            {
                if (skill == null || skill.iSkillId <= 0)
                {
                    continue;
                }
                skill.icon = Resource.GetIcon(skill.strIcon,60,60);
            }
        }
    }

    /// <summary>
    /// Releases everything LoadIcon loaded for one pet, checking each icon so that only loaded ones
    /// are freed. The pet itself must not be null.
    /// </summary>
    void FreeIcon(Pet pet)
    {
        if (pet.icon != null)
        {
            Resource.FreeIcon(pet.strIcon);
            pet.icon = null;
        }

        FreePetSkillIcon(pet);

        if (pet.resetAptitudeGoods != null && pet.resetAptitudeGoods.icon != null)
        {

            Resource.FreeIcon(pet.resetAptitudeGoods.strIcon);
            pet.resetAptitudeGoods.icon = null;
        }
    }


    /// <summary>
    /// 加载宠物模型
    /// </summary>
    public void LoadPetModels()
    {
        // Requests a display model for every pet through LoadPetModel; a null or empty list
        // requests nothing.
        if (allPets == null || allPets.Count < 1)
        {
            return;
        }

        foreach (Pet pet in allPets)
        {
            LoadPetModel(pet);
        }
    }

    /// <summary>
    /// 读取指定宠物的模型
    /// </summary>
    /// <param name="pet"></param>
    void LoadPetModel(Pet pet)
    {
        // Builds a ModelViewSync request from the pet's id, model name, display name, scale and
        // skin color and hands it to the asset manager. iInGUI is set to 751, the value
        // SetModelShow checks before placing a model into the pet GUI. iModelId carries iRealId,
        // which SetModelShow matches against guid.
        if (pet == null)
        {
            return;
        }


        ModelViewSync msgTemp = new ModelViewSync();
        msgTemp.iInGUI = 751;

        msgTemp.iModelId = pet.iRealId;
        msgTemp.strModelName = pet.strModel;
        msgTemp.strName = pet.strName;
        msgTemp.fSize = pet.fScale;
        msgTemp.skinColor = pet.skinColor;

        Control.assetManager.SetActorBornAsset(msgTemp);
    }

    /// <summary>
    /// 释放模型
    /// </summary>
    public void FreePetModels()
    {
        if (allPets == null || allPets.Count < 1)
        {
            return;
        }

        foreach (Pet pet in allPets)
        {
            FreePetModel(pet);
        }
    }

    /// <summary>
    /// 释放模型
    /// </summary>
    /// <param name="pet"></param>
    void FreePetModel(Pet pet)
    {
        // Destroys the pet's shown GameObject if one is attached and clears the reference so a new
        // model can be attached later. Unity's overloaded truth test also treats an already
        // destroyed object as absent.
        if (pet == null)
        {
            return;
        }

        if (pet.modelShow)
        {
            GameObject.Destroy(pet.modelShow);
            pet.modelShow = null;
        }
    }

    /// <summary>
    /// 设置宠物模型
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="model"></param>
    /// <param name="guiEvent">模型挂载目标界面</param>
    public void SetModelShow(int guid, GameObject model, int guiEvent)
    {
        // Attaches a loaded model to the pet whose iRealId equals guid. When guiEvent is 751, it
        // also passes the model to the pet GUI at that pet's position. modelIndex counts only
        // non-null pets, because the null check skips the increment. Example: for the list [A,
        // null, B], a guid matching B gives index 1, not 2. Pets after the match are not visited,
        // and an unknown guid changes nothing.
        if (allPets == null || allPets.Count < 1)
        {
            return;
        }

        int modelIndex = 0;

        foreach (Pet pet in allPets)
        {
            if (pet==null)
	        {
                continue;
	        }

            if (pet.iRealId == guid)
            {
                pet.modelShow = model;

                if (guiEvent == 751)
                {
                    PetGUI petGUI = (PetGUI)Control.guiManager.FindGUI(GUIDef.GUI_PetGUI);
                    if (petGUI!=null)
                    {
                        petGUI.SetModel(modelIndex, pet.modelShow);
                    }
                }
                break;
            }
            modelIndex++;
        }
    }


    /// <summary>
    /// 处理获取宠物信息
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleGetAllPet(bool isReq, Message reMsg = null)
    {
        // Sends the full-info request when isReq is true. Otherwise it parses the reply, which
        // must be read field by field in exactly the server's order, because every Get call
        // advances the message position. Values that are not kept, such as the attack figures and
        // extra reset materials, are still read so that later fields line up. On success, pets are
        // merged into allPets, while petEquipment and petProps are rebuilt from scratch.
        if (isReq)
        {
            Message msg = new Message(2900);
            msg.Send();
            msg = null;
            Debuger.Log("获取所有宠物信息");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            int result = reMsg.GetShort();

            Debuger.Log("获取所有宠物信息 result = " + result);

            string _tips = string.Empty;
            switch (result)
            {
                case 0:
                    {

                        // The list is created once and then reused; pets not mentioned in this
                        // reply stay in it.
                        if (allPets == null)
                        {
                            allPets = new List<Pet>();
                        }

                        // Here iMinLife comes before the pet count, whereas HandleAttrSync reads
                        // it between isInBattle and iLife.
                        iMinLife = reMsg.GetInt();
                        int petCount = reMsg.GetShort();

                        string newPetName = string.Empty;

                        Debuger.Log(" 获取所有宠物信息-=-=-=-==  "+petCount);

                        for (int i = 0; i < petCount; i++)
                        {
                            Pet pet = new Pet();

                            pet.iRealId = reMsg.GetInt();
                            // A byte of 1 sets isNormalPet to false; any other value, including 0,
                            // sets it to true.
                            pet.isNormalPet = reMsg.GetByte() != 1;
                            pet.fScale = reMsg.GetFloat();
                            pet.strName = reMsg.GetString();
                            newPetName = pet.strName;

                            pet.strModel = reMsg.GetString();
                            pet.strIcon = reMsg.GetString();
                            pet.iLevel = reMsg.GetInt();
                            pet.isBattleState = reMsg.GetByte() == 1;
                            pet.isInBattle = reMsg.GetByte() == 1;
                            pet.iLife = reMsg.GetInt();
                            pet.iMaxLife = reMsg.GetInt();
                            pet.iCurExpe = reMsg.GetInt();
                            pet.iUpdateExpe = reMsg.GetInt();
                            pet.iMaxHP = reMsg.GetInt();
                            pet.iRecoveryHP = reMsg.GetInt();
                            pet.iMaxEnergy = reMsg.GetInt();
                            pet.iRecoveryEnergy = reMsg.GetInt();
                            pet.iAttack = reMsg.GetInt();
                            pet.iDefense = reMsg.GetInt();
                            pet.iPoFang = reMsg.GetInt();
                            pet.iHit = reMsg.GetInt();
                            pet.iDodge = reMsg.GetInt();
                            pet.iCrit = reMsg.GetInt();
                            pet.iTenacity = reMsg.GetInt();
                            pet.fMoveSpeed = reMsg.GetFloat();

                            // These six values are read only to move past them; dropping any of
                            // these reads would shift every later field.
                            reMsg.GetFloat();   // attack speed
                            reMsg.GetInt();     // attack distance
                            reMsg.GetFloat();   // attack size
                            reMsg.GetFloat();   // attack space
                            reMsg.GetFloat();   // attack angle
                            // After this last skipped float come four ints for the skin color,
                            // each divided by 255 into Unity's 0..1 range in red, green, blue,
                            // alpha order: 255, 128, 0, 255 gives (1, about 0.502, 0, 1). C#
                            // evaluates the four GetInt calls left to right, so the channels match
                            // the message order.
                            reMsg.GetFloat();
                            //获取宠物的颜色值
                            pet.skinColor = new Color(reMsg.GetInt() / 255f, reMsg.GetInt() / 255f, reMsg.GetInt() / 255f, reMsg.GetInt() / 255f);

                            //宠物学习的技能
                            int skillCount = reMsg.GetShort();
                            // A fresh skill list is built for this new Pet object. Each entry
                            // carries id, flag, icon name, name and description, and a flag byte
                            // of 0 sets isPassSkill.
                            pet.skills = new List<PetSkill>();
                            for (int j = 0; j < skillCount; j++)
                            {
                                int skillId = reMsg.GetInt();
                                bool isPassSkill = reMsg.GetByte() == 0;
                                string strSkillIcon = reMsg.GetString();
                                string skillName = reMsg.GetString();
                                string skillDesc = reMsg.GetString();
                                pet.skills.Add(new PetSkill(skillId, strSkillIcon, skillName, skillDesc, isPassSkill));
                            }

                            //宠物的资质
                            for (int attrCount = reMsg.GetShort(), j = 0; j < attrCount; j++)
                            {
                                // Each aptitude entry is one byte, three ints and one byte passed
                                // straight to SetAptitude. The arguments are evaluated left to
                                // right, so they follow the message order.
                                pet.SetAptitude(reMsg.GetByte(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetByte());
                            }

                            //洗炼材料 -- 增加次数

                            for (int goodsCount = reMsg.GetShort(), j = 0; j < goodsCount; j++)
                            {
                                // Only the first reset-aptitude material is kept on the pet; any
                                // further entries are read and dropped to keep the message
                                // position. With a count of 0, resetAptitudeGoods is not assigned
                                // here, and ModifyPetResetAptitudeCount then returns 0 for the pet
                                // if that field is null.
                                if (j == 0)
                                {
                                    pet.resetAptitudeGoods = new PetProp();
                                    pet.resetAptitudeGoods.iGoods = reMsg.GetInt();
                                    pet.resetAptitudeGoods.strIcon = reMsg.GetString();
                                    pet.resetAptitudeGoods.strName = reMsg.GetString();
                                    pet.resetAptitudeGoods.iNeedCount = reMsg.GetInt();
                                }
                                else
                                {
                                    reMsg.GetInt();
                                    reMsg.GetString();
                                    reMsg.GetString();
                                    reMsg.GetInt();
                                }

                            }


                            //判断是否已经有该宠物
                            foreach (Pet tempPet in allPets)
                            {

                                // Any existing pet with the same iRealId is removed before the new
                                // one is appended, which keeps ids unique in the list. The break
                                // right after Remove is required, because continuing a foreach
                                // over a List after changing it throws InvalidOperationException.
                                if (pet.iRealId == tempPet.iRealId)
                                {
                                    allPets.Remove(tempPet);
                                    break;
                                }
                               
                            }

                            allPets.Add(pet);
                        
                        }
            
                        // 装备部分
                        int tempCount = reMsg.GetShort();
                        // The equipment array is rebuilt from the reply each time, so entries
                        // patched earlier by HandleLevelUpEquipment are replaced.
                        petEquipment = new PetEquipment[tempCount];
                        for (int i = 0; i < tempCount; i++)
                        {
                            petEquipment[i] = new PetEquipment();

                            petEquipment[i].iType = reMsg.GetByte();
                            petEquipment[i].strName = reMsg.GetString();
                            petEquipment[i].strIcon = reMsg.GetString();
                            petEquipment[i].iLevel = reMsg.GetInt();
                            petEquipment[i].iNextLevel = reMsg.GetInt();
                            petEquipment[i].needPlayerLevel = reMsg.GetInt();

                            // Each attribute entry is an index byte followed by the current and
                            // the next bonus. An entry joins the current list, the next list, both
                            // or neither, depending on which value is positive.
                            int tempTempCount = reMsg.GetShort();
                            List<byte> currAffectIndex = new List<byte>();
                            List<byte> nextAffectIndex = new List<byte>();
                            List<int> currAffectValue = new List<int>();
                            List<int> nextAffectValue = new List<int>();
                            petEquipment[i].strCurrAffect = string.Empty;
                            petEquipment[i].strNextAffect = string.Empty;

                            int iCurrCount = 0;
                            int iNextCount = 0;

                            for (int j = 0; j < tempTempCount; j++)
                            {
                                byte idIndex = reMsg.GetByte();
                                int iCurrTemp = reMsg.GetInt();
                                int iNextTemp = reMsg.GetInt();

                                // The index is clamped into the name table so the lookup below
                                // cannot run past its end. An index beyond the table is shown, and
                                // later applied, as the last listed attribute.
                                idIndex = (byte)Mathf.Clamp(idIndex, 0, EnumManager.strEnumAttrName.Count - 1);

                                if (iCurrTemp > 0)
                                {
                                    currAffectIndex.Add(idIndex);
                                    currAffectValue.Add(iCurrTemp);

                                    // Builds display text as "name +value" pairs separated by two
                                    // spaces, with a line break after every second pair. Example:
                                    // bonuses A 5, B 3, C 2 give "A +5  B +3" and a newline, and
                                    // the third pair is still prefixed by the two spaces, ending
                                    // in "  C +2".
                                    if (petEquipment[i].strCurrAffect != string.Empty)
                                    {
                                        petEquipment[i].strCurrAffect += "  ";
                                    }
                                    petEquipment[i].strCurrAffect += 
                                        string.Format("{0} +{1}", EnumManager.strEnumAttrName[idIndex],
                                        iCurrTemp);

                                    iCurrCount++;
                                    if (iCurrCount % 2 == 0)
                                    {
                                        petEquipment[i].strCurrAffect += "\n";
                                    }
                                }
                                
                                // The next-level text is built the same way from the positive next
                                // values, with its own pair counter.
                                if (iNextTemp > 0)
                                {
                                    nextAffectIndex.Add(idIndex);
                                    nextAffectValue.Add(iNextTemp);

                                    if (petEquipment[i].strNextAffect != string.Empty)
                                    {
                                        petEquipment[i].strNextAffect += "  ";
                                    }
                                    petEquipment[i].strNextAffect +=
                                        string.Format("{0} +{1}", EnumManager.strEnumAttrName[idIndex],
                                        iNextTemp);
                                    iNextCount++;
                                    if (iNextCount % 2 == 0)
                                    {
                                        petEquipment[i].strNextAffect += "\n";
                                    }
                                }

                                // The arrays are reassigned on every pass as snapshots of the
                                // lists so far. After the last pass they hold all positive
                                // entries, with the index and value arrays aligned position by
                                // position.
                                petEquipment[i].currAffectAttr = currAffectIndex.ToArray();
                                petEquipment[i].currAffectValue = currAffectValue.ToArray();
                                petEquipment[i].nextAffectAttr = nextAffectIndex.ToArray();
                                petEquipment[i].nextAffectValue = nextAffectValue.ToArray();

                                // A negative iNextLevel replaces the next-level text with the
                                // fully-levelled label.
                                if (petEquipment[i].iNextLevel<0)
                                {
                                    petEquipment[i].strNextAffect = "已满级";
                                }
                                
    
                            }
                            
                            tempTempCount = reMsg.GetShort();
                            // Level-up materials go into a fresh array.
                            // ModifyAllEquipmentPropCount fills their HaveCount later, and
                            // LoadIcons fills their icons.
                            petEquipment[i].upProps = new PetEquipment.LevelUpProp[tempTempCount];
                            for (int j = 0; j < tempTempCount; j++)
                            {
                                petEquipment[i].upProps[j] = new PetEquipment.LevelUpProp();
                                petEquipment[i].upProps[j].iProp = reMsg.GetInt();
                                petEquipment[i].upProps[j].strIcon = reMsg.GetString();
                                petEquipment[i].upProps[j].strName = reMsg.GetString();
                                petEquipment[i].upProps[j].iNeedCount = reMsg.GetInt();
                            }
                        }

                        tempCount = reMsg.GetShort();
                        // A zero count leaves an empty array rather than null, so loops over
                        // petProps simply run zero times.
                        petProps = new PetProp[tempCount];
                        if (tempCount > 0)
                        {
                            for (int i = 0; i < tempCount; i++)
                            {
                                petProps[i] = new PetProp();
                                // The affected attribute arrives as an int and is cast to
                                // EPetAttribute without a range check.
                                petProps[i].AffectType = (EPetAttribute)reMsg.GetInt();
                                petProps[i].AffectAptitude = reMsg.GetByte();
                                petProps[i].iGoods = reMsg.GetInt();
                                petProps[i].strName = reMsg.GetString();
                                petProps[i].strIcon = reMsg.GetString();
                                petProps[i].iUseCount = reMsg.GetInt();
                                petProps[i].iAffectValue = reMsg.GetInt();
                            }
                        }

                        fMinAptitudeRatio = reMsg.GetFloat();
                        fMaxAptitudeRatio = reMsg.GetFloat();

                        if (result == 0)
                        {
                            // Marking the data as loaded lets ModifyAllPropCount start counting;
                            // an open pet GUI is then asked to load its resources.
                            isHadGetInfo = true;

                            PetGUI petGUI = (PetGUI)Control.guiManager.FindGUI(GUIDef.GUI_PetGUI);
                            if (petGUI != null)
                            {
                                petGUI.LoadPetResource();
                            }

                            iCurrPetCount = petCount;
                        }
                        else
                        {
                            iCurrPetCount += petCount;
                            _tips = string.Format("获得宠物 {0}", newPetName);
                        }

                    }
       
                    break;
                case -1:
                    _tips = "获取所有宠物数据,操作失败! (错误码:-1)";
                    break;
                case -2:
                    _tips = "获取所有宠物数据,服务器错误!(错误码 : -2)";
                    break;
            }

            // Only the failure codes fill _tips, so success and unlisted codes show nothing.
            if (_tips != string.Empty)
            {

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, CommonText.textColors[7], false));
            }
        }
    }

    

    /// <summary>
    /// //修改宠物名字
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="guid"></param>
    /// <param name="newName"></param>
    /// <param name="reMsg"></param>
    public void HandleChangeName(bool isReq, int guid, string newName, Message reMsg = null)
    {
        // Sends the pet id and the new name. The success reply echoes the pet id, and the accepted
        // name is stored only if that pet is still in allPets.
        if (isReq)
        {
            Message msg = new Message(2908);
            msg.PutInt(guid);
            msg.PutString(newName);
            msg.Send();
            msg = null;
            Debuger.Log("宠物改名 " + newName);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            if (allPets == null)
            {
                return;
            }

            int result = reMsg.GetShort();

            Debuger.Log("宠物改名回复 result = " + result);

            string _tips = string.Empty;
            switch (result)
            {
                case 0:
                    // The name string is read only inside the matching branch. If no pet matches,
                    // it stays unread, which has no effect because nothing else is read after it.
                    int modifyGuid = reMsg.GetInt();
                    foreach (Pet pet in allPets)
                    {
                        if (pet != null && pet.iRealId == modifyGuid)
                        {
                            pet.strName = reMsg.GetString();
                            break;
                        }
                    }
                    _tips = "宠物改名成功!";
                    break;
                case -1:
                    _tips = "获宠物改名,操作失败! (错误码:-1)";
                    break;
                case -3:
                    _tips = "宠物不存在";
                    break;
                case -4:
                    _tips = "存在非法字符,请重试!";
                    break;
                // Every unlisted code, including -2, shows the server-error tip.
                default:
                    _tips = "宠物改名,服务器错误! (错误码:-2)";
                    break;
            }

            if (_tips != string.Empty)
            {

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理宠物经验获取回复
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleGetExpe(bool isReq, Message reMsg)
    {
        // Handles only replies: isReq is not consulted, and a null message returns at once. On
        // success, the pet's level, experience and life are overwritten; the level arrives as a
        // short and the others as ints.
        if (reMsg == null)
        {
            return;
        }

        int result = reMsg.GetShort();

        Debuger.Log("获得经验回复 result = " + result);

        string _tips = string.Empty;
        switch (result)
        {
            case 0:
                int petGuid = reMsg.GetInt();
                int petLevel = reMsg.GetShort();
                int petCurrExpe = reMsg.GetInt();
                int petUpdateExpe = reMsg.GetInt();
                int petLife = reMsg.GetInt();

                // All five success fields are read before this check, so a missing list only drops
                // the update.
                if (allPets == null)
                {
                    break;
                }

                foreach (Pet pet in allPets)
                {
                    if (pet != null && pet.iRealId == petGuid)
                    {
                        pet.iLife = petLife;
                        pet.iLevel = petLevel;
                        pet.iCurExpe = petCurrExpe;
                        pet.iUpdateExpe = petUpdateExpe;
                        // Only the pet whose id matches is changed, after which an attached GUI
                        // refreshes its current pet view.
                        if (petGUI != null)
                        {
                            petGUI.ModifyCurrPetInfo();
                        }
                        break;
                    }
                }

                break;
            case -1:
                _tips = "宠物获得经验同步,操作失败!(错误代码:-1)";
                break;
            case -2:
                _tips = "宠物获得经验同步,服务器错误!(错误代码:-2)";
                break;
            case -3:
                _tips = "道具不足!";
                break;
            case -5:
                _tips = "该宠物等级已达上限";
                break;
            case -4:
                _tips = "宠物等级无法超过玩家等级";
                break;
            case -6:
                _tips = "寿命已满！";
                break;
            case -7:
                _tips = "资质已满！";
                break;
            case -8:
                _tips = "道具可用次数已用完！";
                break;
        }

        if (_tips != string.Empty)
        {

            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, CommonText.textColors[7], false));
        }
    }


    /// <summary>
    /// 处理宠物洗炼回复
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleResetAptitude(bool isReq, int guid, Message reMsg = null)
    {
        // Sends the pet id for an aptitude reset. On success, the pet's eleven base stats, its
        // whole skill list and its aptitudes are replaced from the reply. The iReal* stats are not
        // rebuilt here, so they keep the previous base values until ModifyPetRealAttr runs.
        if (isReq)
        {
            Message msg = new Message(2901);
            msg.PutInt(guid);
            msg.Send();
            msg = null;
            Debuger.Log("宠物洗炼  = " + guid);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            if (allPets == null)
            {
                return;
            }

            int result = reMsg.GetShort();

            Debuger.Log("宠物洗炼 result = " + result);

            string _tips = string.Empty;
            switch (result)
            {
                case 0:
                    int petGuid = reMsg.GetInt();

                    foreach (Pet pet in allPets)
                    {
                        if (pet.iRealId == petGuid)
                        {
                            pet.iMaxHP = reMsg.GetInt();
                            pet.iRecoveryHP = reMsg.GetInt();
                            pet.iMaxEnergy = reMsg.GetInt();
                            pet.iRecoveryEnergy = reMsg.GetInt();
                            pet.iAttack = reMsg.GetInt();
                            pet.iDefense = reMsg.GetInt();
                            pet.iPoFang = reMsg.GetInt();
                            pet.iHit = reMsg.GetInt();
                            pet.iDodge = reMsg.GetInt();
                            pet.iCrit = reMsg.GetInt();
                            pet.iTenacity = reMsg.GetInt();

                            
                            // Old skill icons are released before the list is cleared, because
                            // after Clear their icon names can no longer be reached.
                            FreePetSkillIcon(pet);
                            pet.skills.Clear();
                            int skillCount = reMsg.GetShort();
                            pet.skills.Clear();
                            for (int i = 0; i < skillCount; i++)
                            {
                                int skillId = reMsg.GetInt();
                                bool isPassSkill = reMsg.GetByte() == 0;
                                string strSkillIcon = reMsg.GetString();
                                string skillName = reMsg.GetString();
                                string skillDesc = reMsg.GetString();
                                pet.skills.Add(new PetSkill(skillId, strSkillIcon, skillName, skillDesc, isPassSkill));
                            }
                            
                            int attrCount = reMsg.GetShort();
                            for (int j = 0; j < attrCount; j++)
                            {
                                // Only a byte and three ints are read per aptitude entry, and the
                                // last SetAptitude argument is fixed at 0.
                                pet.SetAptitude(reMsg.GetByte(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetInt(), 0);
                            }
                            

                            // New skill icons are loaded only when a pet GUI is attached; without
                            // one, the new skills have no icons until icons are loaded again.
                            if (petGUI != null)
                            {
                                LoadPetSkillIcon(pet);
                                petGUI.ModifyCurrPetInfo();
                            }
                            // The success tip is set only when the pet is found, so a reply for an
                            // unknown pet shows nothing.
                            _tips = "宠物洗炼成功!";
                            break;
                        }
                    }
                    break;
                case -1:
                    _tips = "宠物洗炼,操作失败(错误代码:-1)";
                    break;
                case -2:
                    _tips = "宠物洗炼,服务器错误(错误代码:-2)";
                    break;
                case -3:
                    _tips = "洗炼道具不足！";
                    break;
            }

            if (_tips != string.Empty)
            {

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理宠物设置出战回复
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleSetState(bool isReq, int guid, byte battle, Message reMsg = null)
    {
        // Sends the pet id and the requested battle flag as a byte.
        if (isReq)
        {
            Message msg = new Message(2905);
            msg.PutInt(guid);
            msg.PutByte(battle);
            msg.Send();
            msg = null;
            Debuger.Log("设置宠物出战");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            if (allPets == null)
            {
                return;
            }

            int result = reMsg.GetShort();

            Debuger.Log("设置宠物出战回复 result = " + result);

            string _tips = string.Empty;
            switch (result)
            {
                case 0:
                    int petGuid = reMsg.GetInt();
                    bool stateBattle = reMsg.GetByte() == 1;
                    // Turning battle off changes only the named pet. Turning it on is exclusive:
                    // the named pet is set and every other pet is cleared, so afterwards at most
                    // one listed pet has isBattleState true. If the id is not listed, all pets are
                    // cleared.
                    if (!stateBattle)
                    {
                        foreach (Pet pet in allPets)
                        {
                            if (pet.iRealId == petGuid)
                            {
                                pet.isBattleState = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (Pet pet in allPets)
                        {
                            if (pet.iRealId == petGuid)
                            {
                                pet.isBattleState = true;
                            }
                            else
                            {
                                pet.isBattleState = false;
                            }
                        }
                    }
                    break;
                case -1:
                    _tips = "设置宠物出战状态,操作失败!(错误代码:-1)";
                    break;
                case -2:
                    _tips = "设置宠物出战状态,服务器错误!(错误代码:-2)";
                    break;
                case -3:
                    _tips = "宠物不存在!";
                    break;
                case -4:
                    _tips = "请先将宠物召回!";
                    break;
            }

            if (_tips != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理放生宠物回复
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="guid"></param>
    /// <param name="reMsg"></param>
    public void HandleRealesePet(bool isReq, int guid, Message reMsg = null)
    {
        // On success, the released pet's model and icons are freed before the pet leaves allPets,
        // since afterwards nothing holds it. The pet count drops by one, and an open pet GUI is
        // given the id.
        if (isReq)
        {
            Message msg = new Message(2909);
            msg.PutInt(guid);
            msg.Send();
            msg = null;
            Debuger.Log("放生宠物");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            if (allPets == null)
            {
                return;
            }


            int result = reMsg.GetShort();

            Debuger.Log("放生宠物 result = " + result);

            switch (result)
            {
                case 0:
                    int petGuid = reMsg.GetInt();
                    foreach (Pet pet in allPets)
                    {
                        if (pet.iRealId == petGuid)
                        {
                            FreePetModel(pet);
                            FreeIcon(pet);
                            // The break right after Remove is required, because the foreach would
                            // throw on its next step once the list has changed.
                            allPets.Remove(pet);
                            iCurrPetCount--;

                            PetGUI petGUI = (PetGUI)Control.guiManager.FindGUI(GUIDef.GUI_PetGUI);
                            if (petGUI != null)
                            {
                                petGUI.ReleasePet(petGuid);
                            }
                            
                            break;
                        }
                    }
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "宠物放生，操作失败!(错误代码:-1)", CommonText.textColors[7], false));
                    break;
                case -3:
                    // These three tips use the TipsInfoGUI overload without a color argument.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "召唤状态的宠物不能放生!", false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "锁定状态的宠物不能放生!", false));
                    break;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "已召唤出来的宠物不能放生!", false));
                    break;
                // Any unlisted code, including -2, shows the server-error tip.
                default:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "宠物放生，服务器错误!(错误代码:-2)", CommonText.textColors[7], false));
                    break;
            }
        }
    }

    /// <summary>
    /// 处理锁定宠物回复
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleLockPet(bool isReq, short guid, byte type, Message reMsg)
    {
    }

    /// <summary>
    /// 使用宠物蛋孵化
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="propId"></param>
    /// <param name="reMsg"></param>
    public void HandleUseEgg(bool isReq, long propId, Message reMsg)
    {
        // Sends the egg item's id as a long. A successful reply has no branch here and produces no
        // tip; only the listed failure codes are shown.
        if (isReq)
        {
            Message msg = new Message(2910);
            msg.PutLong(propId);

            msg.Send();
            Debuger.Log("使用宠物蛋 id= " + propId);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            int result = reMsg.GetShort();

            Debuger.Log("使用宠物蛋 result = " + result);

            string _tips = string.Empty;
            switch (result)
            {
                case -1:
                    _tips = "宠物孵化，操作失败!(错误代码:-1)";
                    break;
                case -2:
                    _tips = "宠物孵化，服务器错误!(错误代码:-2)";
                    break;
                case -3:
                    _tips = "角色等级不足！";
                    break;
                case -4:
                    _tips = "角色携带宠物已达上限！";
                    break;
                case -5:
                    _tips = "物品不存在！";
                    break;
            }

            if (_tips != string.Empty)
            {

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理使用宠物道具回复
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="guid"></param>
    /// <param name="reMsg"></param>
    public void HandleUseProp(bool isReq, int guid, int propid, short number, Message reMsg = null)
    {
        // Sends the pet id, the item id and a quantity as a short. On success, the matching pet's
        // eleven base stats and its aptitudes are overwritten, and here the fifth SetAptitude
        // argument is read from the message. As with a reset, the iReal* stats are not rebuilt
        // here.
        if (isReq)
        {
            Message msg = new Message(2903);
            msg.PutInt(guid);
            msg.PutInt(propid);
            msg.PutShort(number);
            msg.Send();
            Debuger.Log("使用道具  type = " + propid + " number=" + number);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            if (allPets == null)
            {
                return;
            }

            int result = reMsg.GetShort();

            Debuger.Log("使用道具 result = " + result);

            string _tips = string.Empty;
            switch (result)
            {
                case 0:

                    int petGuid = reMsg.GetInt();
                    // Only a pet whose id matches reads the stat block; ids stay unique through
                    // the merge in HandleGetAllPet and HandleAttrSync.
                    foreach (Pet pet in allPets)
                    {
                        if (pet.iRealId == petGuid)
                        {

                            pet.iMaxHP = reMsg.GetInt();
                            pet.iRecoveryHP = reMsg.GetInt();
                            pet.iMaxEnergy = reMsg.GetInt();
                            pet.iRecoveryEnergy = reMsg.GetInt();
                            pet.iAttack = reMsg.GetInt();
                            pet.iDefense = reMsg.GetInt();
                            pet.iPoFang = reMsg.GetInt();
                            pet.iHit = reMsg.GetInt();
                            pet.iDodge = reMsg.GetInt();
                            pet.iCrit = reMsg.GetInt();
                            pet.iTenacity = reMsg.GetInt();
                            int attrCount = reMsg.GetShort();
                            for (int j = 0; j < attrCount; j++)
                            {
                                pet.SetAptitude(reMsg.GetByte(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetByte());
                            }

                            if (petGUI != null)
                            {
                                petGUI.ModifyCurrPetInfo();
                            }
                           
                        }
                    }
                    break;
                case -1:
                    _tips = "培养宠物,操作失败!(错误代码:-1)";
                    break;
                case -2:
                    _tips = "培养宠物,服务器错误!(错误代码:-2)";
                    break;
                case -3:
                    _tips = "培养需求道具不足！";
                    break;
                case -4:
                    _tips = "等级不能超过角色等级！";
                    break;
                case -5:
                    _tips = "宠物已满级！";
                    break;
                case -6:
                    _tips = "寿命已满！";
                    break;
                case -7:
                    _tips = "资质已满！";
                    break;
                case -8:
                    _tips = "道具可用次数已用完！";
                    break;
            }

            if (_tips != string.Empty)
            {

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, CommonText.textColors[7], false));
            }
        }
    }

    //自动或使用宠物蛋 孵化宠物
    /// <summary>
    /// 宠物属性同步
    /// </summary>
    /// <param name="reMsg"></param>
    public void HandleAttrSync(Message reMsg)
    {
        // Parses one full pet record pushed by the server and merges it into allPets the same way
        // HandleGetAllPet does. When a pet GUI is attached, it then loads the pet's icons and
        // model, refreshes its material count and every pet's effective stats, and selects the
        // pet. In this record iMinLife sits between isInBattle and iLife. The message must not be
        // null, because it is read without a check.
        int result = reMsg.GetShort();

        if (result == 0)
        {
            Pet pet = new Pet();

            pet.iRealId = reMsg.GetInt();
            pet.isNormalPet = reMsg.GetByte() != 1;
            pet.fScale = reMsg.GetFloat();
            pet.strName = reMsg.GetString();
            pet.strModel = reMsg.GetString();
            pet.strIcon = reMsg.GetString();
            pet.iLevel = reMsg.GetInt();
            pet.isBattleState = reMsg.GetByte() == 1;
            pet.isInBattle = reMsg.GetByte()==1;
            iMinLife = reMsg.GetInt();
            pet.iLife = reMsg.GetInt();
            pet.iMaxLife = reMsg.GetInt();


            pet.iCurExpe = reMsg.GetInt();
            pet.iUpdateExpe = reMsg.GetInt();
            pet.iMaxHP = reMsg.GetInt();
            pet.iRecoveryHP = reMsg.GetInt();
            pet.iMaxEnergy = reMsg.GetInt();
            pet.iRecoveryEnergy = reMsg.GetInt();
            pet.iAttack = reMsg.GetInt();
            pet.iDefense = reMsg.GetInt();
            pet.iPoFang = reMsg.GetInt();
            pet.iHit = reMsg.GetInt();
            pet.iDodge = reMsg.GetInt();
            pet.iCrit = reMsg.GetInt();
            pet.iTenacity = reMsg.GetInt();
            pet.fMoveSpeed = reMsg.GetFloat();

            reMsg.GetFloat();   // attack speed
            reMsg.GetInt();     // attack distance
            reMsg.GetFloat();   // attack size
            reMsg.GetFloat();   // attack space
            reMsg.GetFloat();   // attack angle
            reMsg.GetFloat();

            // The four color ints are converted to Unity's 0..1 range in the same way as in the
            // full-info reply.
            pet.skinColor = new Color(reMsg.GetInt() / 255f, reMsg.GetInt() / 255f, reMsg.GetInt() / 255f, reMsg.GetInt() / 255f);

            //宠物学习的技能
            int skillCount = reMsg.GetShort();
            pet.skills = new List<PetSkill>();
            for (int j = 0; j < skillCount; j++)
            {
                int skillId = reMsg.GetInt();
                bool isPassSkill = reMsg.GetByte() == 0;
                string strSkillIcon = reMsg.GetString();
                string skillName = reMsg.GetString();
                string skillDesc = reMsg.GetString();
                pet.skills.Add(new PetSkill(skillId, strSkillIcon, skillName, skillDesc, isPassSkill));
            }
            //宠物的资质
            for (int attrCount = reMsg.GetShort(), j = 0; j < attrCount; j++)
            {
                // Only a byte and three ints are read per aptitude entry, and 0 fills the last
                // argument.
                pet.SetAptitude(reMsg.GetByte(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetInt(), 0);
            }

            //洗炼材料 -- 增加次数
            for (int goodsCount = reMsg.GetShort(), j = 0; j < goodsCount; j++)
            {
                if (j == 0)
                {
                    pet.resetAptitudeGoods = new PetProp();
                    pet.resetAptitudeGoods.iGoods = reMsg.GetInt();
                    pet.resetAptitudeGoods.strIcon = reMsg.GetString();
                    pet.resetAptitudeGoods.strName = reMsg.GetString();
                    pet.resetAptitudeGoods.iNeedCount = reMsg.GetInt();
                }
                else
                {
                    reMsg.GetInt();
                    reMsg.GetString();
                    reMsg.GetString();
                    reMsg.GetInt();
                }

            }

            // If the list does not exist yet, the pet is not stored, but it is still used for the
            // GUI steps and the tip below.
            if (allPets != null)
            {
                //判断是否已经有该宠物
                foreach (Pet tempPet in allPets)
                {

                    if (pet.iRealId == tempPet.iRealId)
                    {
                        allPets.Remove(tempPet);
                        break;
                    }

                }

                allPets.Add(pet);
            }


            if (petGUI != null)
            {
               
                LoadIcon(pet);
                LoadPetModel(pet);
                // The return value is not needed here; the call only refreshes the material's
                // HaveCount.
                ModifyPetResetAptitudeCount(pet);
                // Equipment bonuses are applied to the whole list again, including the newly added
                // pet.
                ModifyPetRealAttr();

                // fLifeRatio is remaining life over maximum life, with a zero maximum mapped to 0
                // to avoid dividing by zero: 30 of 120 gives 0.25.
                if (pet.iMaxLife == 0)
                {
                    pet.fLifeRatio = 0;
                }
                else
                {
                    pet.fLifeRatio = pet.iLife / (float)pet.iMaxLife;
                }

                if (allPets!=null)
                {
                    // The last list entry is the pet appended just above, so the GUI selects the
                    // new pet at its index.
                    petGUI.SetCurrPetInfo(allPets[allPets.Count-1],allPets.Count-1);
                }
                
            }

            // The notify number is set to 1 directly rather than recomputed through
            // ModifyAllPropCount.
            Control.fightGUI.SetNotifyNum(BtnFunc.chongwu, 0, 1);

            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, string.Format("获得新宠物{0}", pet.strName), false));
        }



    }


    /// <summary>
    /// 处理玩家宠物查看回复
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleCheckPet(bool isReq, int role, int guid, Message reMsg)
    {
        // Requests a view of another role's pet by role id and pet id, then builds a standalone
        // Pet from the reply for PetViwerGUI; allPets is not touched. Battle flags, experience and
        // reset materials are not read from this record. reMsg must be non-null when isReq is
        // false.
        if (isReq)
        {
            Message msg = new Message(2913);
            msg.PutInt(role);
            msg.PutInt(guid);
            msg.Send();
            msg = null;
            Debuger.Log("查看宠物");
            return;
        }

        int result = reMsg.GetShort();

        string _tips = string.Empty;
        switch (result)
        {
            case 0:
                Pet pet = new Pet();

                pet.iRealId = reMsg.GetInt();
                pet.isNormalPet = reMsg.GetByte() != 1;
                pet.fScale = reMsg.GetFloat();
                pet.strName = reMsg.GetString();
                // Model and icon names are resolved from resource ids here, while the owned-pet
                // records carry them as strings.
                pet.strModel = Resource.GetResourceName(reMsg.GetInt());
                pet.strIcon = Resource.GetResourceName(reMsg.GetInt());
                pet.iLevel = reMsg.GetInt();
                pet.iLife = reMsg.GetInt();
                pet.iMaxLife = reMsg.GetInt();


                pet.iMaxHP = reMsg.GetInt();
                pet.iRecoveryHP = reMsg.GetInt();
                pet.iMaxEnergy = reMsg.GetInt();
                pet.iRecoveryEnergy = reMsg.GetInt();
                pet.iAttack = reMsg.GetInt();
                pet.iDefense = reMsg.GetInt();
                pet.iPoFang = reMsg.GetInt();
                pet.iHit = reMsg.GetInt();
                pet.iDodge = reMsg.GetInt();
                pet.iCrit = reMsg.GetInt();
                pet.iTenacity = reMsg.GetInt();
                pet.fMoveSpeed = reMsg.GetFloat();
                reMsg.GetFloat();   // attack speed
                reMsg.GetInt();     // attack distance
                reMsg.GetFloat();   // attack size
                reMsg.GetFloat();   // attack space
                reMsg.GetFloat();   // attack angle
                reMsg.GetFloat();
                pet.skinColor = new Color(reMsg.GetInt() / 255f, reMsg.GetInt() / 255f, reMsg.GetInt() / 255f, reMsg.GetInt() / 255f);

                //宠物学习的技能
                int skillCount = reMsg.GetShort();
                pet.skills = new List<PetSkill>();
                for (int j = 0; j < skillCount; j++)
                {
                    int skillId = reMsg.GetInt();
                    bool isPassSkill = reMsg.GetByte() == 0;
                    string strSkillIcon = reMsg.GetString();
                    string skillName = reMsg.GetString();
                    string skillDesc = reMsg.GetString();
                    pet.skills.Add(new PetSkill(skillId, strSkillIcon, skillName, skillDesc, isPassSkill));
                }

                //宠物的资质
                for (int attrCount = reMsg.GetShort(), j = 0; j < attrCount; j++)
                {
                    // Only two ints are read per aptitude entry; 0 is passed for the third
                    // SetAptitude argument and for the last one.
                    pet.SetAptitude(reMsg.GetByte(), reMsg.GetInt(), 0, reMsg.GetInt(), 0);
                }


                if (pet.iMaxLife == 0)
                {
                    pet.fLifeRatio = 0;
                }
                else
                {
                    pet.fLifeRatio = pet.iLife / (float)pet.iMaxLife;
                }

                Control.guiManager.OpenGUI(PetViwerGUI.Instance(pet));

               
                break;
            case -1:
                _tips = "查看宠物失败,错误代码:-1";
                break;
            case -2:
                _tips = "查看宠物失败,错误代码:-2";
                break;

        }

        if (_tips != string.Empty)
        {

            // The failure tips here use the overload without a color argument.
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, false));
        }
    }

    /// <summary>
    /// 处理学习技能回复
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleLearnSkill(bool isReq, int guid, int skill, Message reMsg = null)
    {
        // Sends the pet id and the chosen skill. The reply gives a slot index and the new skill.
        // An existing slot is replaced after its old icon is freed, and an index at or past the
        // end appends instead. Example: with three skills and index 5, the skill is added at
        // position 3. The new icon is loaded right away.
        if (isReq)
        {
            Message msg = new Message(2911);
            msg.PutInt(guid);
            msg.PutInt(skill);
            msg.Send();
            msg = null;
            Debuger.Log("宠物学习技能 = " + guid);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            if (allPets == null)
            {
                return;
            }

            int result = reMsg.GetShort();

            Debuger.Log("宠物学习技能 result = " + result);

            string _tips = string.Empty;
            switch (result)
            {
                case 0:
                    int petGuid = reMsg.GetInt();
                    foreach (Pet pet in allPets)
                    {
                        if (pet.iRealId == petGuid)
                        {
                            byte petSkillIndex = reMsg.GetByte();
                            int skillId = reMsg.GetInt();
                            bool isPassSkill = reMsg.GetByte() == 0;
                            string strSkillIcon = reMsg.GetString();
                            string skillName = reMsg.GetString();
                            string skillDesc = reMsg.GetString();

                            if (pet.skills.Count > petSkillIndex)
                            {

                                if (pet.skills[petSkillIndex] != null && pet.skills[petSkillIndex].icon != null)
                                {
                                    Resource.FreeIcon(pet.skills[petSkillIndex].strIcon);
                                }

                                pet.skills[petSkillIndex] = new PetSkill(skillId, strSkillIcon, skillName, skillDesc, isPassSkill);
                                pet.skills[petSkillIndex].icon = Resource.GetIcon(pet.skills[petSkillIndex].strIcon,60,60);

                            }
                            else
                            {
                                pet.skills.Add(new PetSkill(skillId, strSkillIcon, skillName, skillDesc, isPassSkill));
                                pet.skills[pet.skills.Count - 1].icon = Resource.GetIcon(pet.skills[pet.skills.Count - 1].strIcon,60,60);
                            }
                            break;
                        }
                    }
                    // Rechecks skill props in the package to update the skill tab tip; the return
                    // value is not used here.
                    ComputePetSkillCount();

                    if (petGUI != null)
                    {
                        // Clears the GUI's skill selection after a successful change.
                        petGUI.SetSelectSkill(null);
                    }

                    break;
                case -1:
                    _tips = "技能洗炼，操作失败!(错误代码:-1)";
                    break;
                case -2:
                    _tips = "技能洗炼，服务器错误!(错误代码:-2)";
                    break;
                case -3:
                    _tips = "洗练需求道具数量不足！";
                    break;
                case -4:
                    _tips = "该宠物技能无法洗炼！";
                    break;
                case -5:
                    _tips = "该宠物已经拥有该技能!";
                    break;
            }

            if (_tips != string.Empty)
            {

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 宠物合成
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="guid"></param>
    /// <param name="otherGuid"></param>
    /// <param name="reMsg"></param>
    public void HandleComposePet(bool isReq, int guid, int otherGuid, Message reMsg = null)
    {
        // Sends the two pet ids to combine. On success, both ids echoed in the reply are removed
        // from allPets, each after the GUI is told and its icons and model are freed. Two separate
        // loops are used because each one must stop right after its Remove. reMsg must be non-null
        // when isReq is false.
        if (isReq)
        {
            Message msg = new Message(2904);
            msg.PutInt(guid);
            msg.PutInt(otherGuid);
            msg.Send();
            msg = null;
            Debuger.Log("宠物合成 = " + guid);
        }
        else
        {
            int result = reMsg.GetShort();

            Debuger.Log("宠物合成回复= " + result);

            string _tips = string.Empty;
            switch (result)
            {
                case 0:
                    // The parameters are reused to hold the ids echoed in the reply.
                    guid = reMsg.GetInt();
                    otherGuid = reMsg.GetInt();
                    if (allPets != null)
                    {
                        foreach (Pet pet in allPets)
                        {
                            if (pet.iRealId == guid)
                            {
                                if (petGUI != null)
                                {
                                    petGUI.ReleasePet(pet.iRealId);
                                }
                               
                                FreeIcon(pet);
                                FreePetModel(pet);
                                allPets.Remove(pet);
                                break;
                            }
                        }

                        foreach (Pet pet in allPets)
                        {
                            if (pet.iRealId == otherGuid)
                            {
                                if (petGUI != null)
                                {
                                    petGUI.ReleasePet(pet.iRealId);
                                }
                                FreeIcon(pet);
                                FreePetModel(pet);
                                allPets.Remove(pet);
                                break;
                            }
                        }
                    }

                    // The preview GUI is closed and compose slots 1 and 2 are emptied before the
                    // pet GUI switches back to tab 0.
                    Control.guiManager.CloseGUI(GUIDef.GUI_PetSynthesisPreviewGUI);

                    if (petGUI != null)
                    {
                        petGUI.SetComposePet(1, null);
                        petGUI.SetComposePet(2, null);
                        petGUI.ChangeCurrMainTab(0);
                    }

                    break;
                case -1:
                    _tips = "合成宠物,操作失败!(错误代码:-1)";
                    break;
                case -2:
                    _tips = "合成宠物,服务器错误!(错误代码:-2)";
                    break;
                case -3:
                    _tips = "合成宠物,宠物不存在!(错误代码:-3)";
                    break;
            }

            if (_tips != string.Empty)
            {

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理升级装备
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="type"></param>
    /// <param name="reMsg"></param>
    public void HandleLevelUpEquipment(bool isReq, byte type, Message reMsg = null)
    {
        // Sends the equipment type byte. On success, the entry with the echoed iType has its
        // levels, requirement, bonus arrays, display text and level-up materials rebuilt, using
        // the same layout as the full-info parsing. The counts and every pet's effective stats are
        // then recomputed. If no entry has that type, nothing further is read and no tip is shown.
        // reMsg must be non-null when isReq is false.
        if (isReq)
        {
            Message msg = new Message(2902);
            msg.PutByte(type);
            msg.Send();
            msg = null;
            Debuger.Log("宠物升级装备 = " + type);
        }
        else
        {
            int result = reMsg.GetShort();

            Debuger.Log("宠物升级装备回复= " + result);

            string _tips = string.Empty;
            switch (result)
            {
                case 0:
                    type = reMsg.GetByte();

                    if (petEquipment != null)
                    {
                        foreach (PetEquipment pe in petEquipment)
                        {
                            if (pe.iType == type)
                            {
                                pe.iLevel = reMsg.GetInt();
                                pe.iNextLevel = reMsg.GetInt();
                                pe.needPlayerLevel = reMsg.GetInt();
                                int attrCount = reMsg.GetShort();
                                pe.strCurrAffect = string.Empty;
                                pe.strNextAffect = string.Empty;

                                List<byte> currAffectIndex = new List<byte>();
                                List<byte> nextAffectIndex = new List<byte>();
                                List<int> currAffectValue = new List<int>();
                                List<int> nextAffectValue = new List<int>();

                                int iCurrCount = 0;
                                int iNextCount = 0;


                                for (int i = 0; i < attrCount; i++)
                                {
                                    byte idIndex = reMsg.GetByte();
                                    int iCurrTemp = reMsg.GetInt();
                                    int iNextTemp = reMsg.GetInt();

                                    // The same clamp as in the full-info parsing keeps the name
                                    // lookup in range.
                                    idIndex = (byte)Mathf.Clamp(idIndex, 0, EnumManager.strEnumAttrName.Count - 1);

                                    if (iCurrTemp > 0)
                                    {
                                        currAffectIndex.Add(idIndex);
                                        currAffectValue.Add(iCurrTemp);

                                        if (pe.strCurrAffect != string.Empty)
                                        {
                                            pe.strCurrAffect += "  ";
                                        }
                                        pe.strCurrAffect +=
                                               string.Format("{0} +{1}", EnumManager.strEnumAttrName[idIndex],
                                               iCurrTemp);

                                        iCurrCount++;                                        
                                        if (iCurrCount %2==0)
                                        {
                                            pe.strCurrAffect += "\n";
                                        }
                                    }

                                    if (iNextTemp > 0)
                                    {
                                        nextAffectIndex.Add(idIndex);
                                        nextAffectValue.Add(iNextTemp);

                                        if (pe.strNextAffect != string.Empty)
                                        {
                                            pe.strNextAffect += "  ";
                                        }
                                        pe.strNextAffect +=
                                               string.Format("{0} +{1}", EnumManager.strEnumAttrName[idIndex],
                                               iNextTemp);
                                        iNextCount++;
                                        if (iNextCount % 2 == 0)
                                        {
                                            pe.strNextAffect += "\n";
                                        }
                                    }
                                }
                                // Here the arrays are assigned once, after the loop. With zero
                                // entries they become empty arrays, which ModifyPetRealAttr skips.
                                pe.currAffectAttr = currAffectIndex.ToArray();
                                pe.currAffectValue = currAffectValue.ToArray();
                                pe.nextAffectAttr = nextAffectIndex.ToArray();
                                pe.nextAffectValue = nextAffectValue.ToArray();

                                if (pe.iNextLevel<0)
                                {
                                    pe.strNextAffect = "已满级";
                                }

                                // Old material icons are freed and their slots cleared before the
                                // array is replaced, so no loaded icon is left without a
                                // reference.
                                if (pe.upProps != null)
                                {
                                    for (int i = 0; i < pe.upProps.Length; i++)
                                    {
                                        if (pe.upProps[i]!=null && pe.upProps[i].icon!=null)
                                        {
                                            Resource.FreeIcon(pe.upProps[i].strIcon);
                                        }
                                        pe.upProps[i] = null;
                                    }    
                                }
                                    

                                int goodsCount = reMsg.GetShort();
                                pe.upProps = new PetEquipment.LevelUpProp[goodsCount];
                                for (int i = 0; i < goodsCount; i++)
                                {
                                    pe.upProps[i] = new PetEquipment.LevelUpProp();
                                    pe.upProps[i].iProp = reMsg.GetInt();
                                    pe.upProps[i].strIcon = reMsg.GetString();
                                    pe.upProps[i].strName = reMsg.GetString();
                                    pe.upProps[i].iNeedCount = reMsg.GetInt();
                                    // New material icons are loaded right away at 60x60, the same
                                    // size LoadIcons uses.
                                    pe.upProps[i].icon = Resource.GetIcon(pe.upProps[i].strIcon,60,60);
                                }

                                // Both recomputations must run, so that the badge and the iReal*
                                // values reflect the new level and bonuses.
                                ModifyAllEquipmentPropCount();
                                ModifyPetRealAttr();

                                // The success tip uses text color index 1, the same index
                                // ModifyAllEquipmentPropCount uses for a met level requirement.
                                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "宠物装备升级成功!", CommonText.textColors[1], false));

                                break;
                            }
                        }

                    }
                    break;
                case -1:
                    _tips = "宠物装备升级,操作失败!(错误代码:-1)";
                    break;
                case -2:
                    _tips = "宠物装备升级,服务器错误!(错误代码:-2)";
                    break;
                case -3:
                    _tips = "材料不足，无法升级！";
                    break;
                case -4:
                    _tips = "宠物装备等级不能超过角色等级！";
                    break;
                case -5:
                    _tips = "玩家等级不足";
                    break;
            }

            if (_tips != string.Empty)
            {

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理宠物召唤回复
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleCallPet(bool isReq, byte type, Message reMsg)
    {
        // Sends the call request with the type byte and a fixed 0 byte, then marks status 12302 as
        // sending through MessageHandler. A success reply does nothing here. Failures show tips,
        // and code -3 also switches the fight GUI to module 2.
        if (isReq)
        {
            Message msg = new Message(2302);
            msg.PutByte(type);
            msg.PutByte(0);
            msg.Send();
            msg = null;

            MessageHandler.EnableSendingStatus(12302);
            Debuger.Log("召唤");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            int result = reMsg.GetShort();

            Debuger.Log("召唤回复 result = " + result);

            string _tips = string.Empty;
            switch (result)
            {
                case 0:
                    //其他过程由服务端通知
                    break;
                case -1:
                    _tips = "召唤宠物,操作失败!(错误代码:-1)";
                    break;
                case -3:
                    _tips = "请先设置出战宠物，再进行召唤！";
                    Control.fightGUI.SwitchModule(2);
                    break;
                case -4:
                    // When the scene allows opening the package, a question offers a jump to the
                    // pet store instead of a plain tip; otherwise only the tip is shown.
                    if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.OpenPackage))
                    {
                        string question = "宠物寿命不足，是否立即购买寿命丹？";
                        JumpToStoreQuestion tempEvent = new JumpToStoreQuestion();
                        tempEvent.SetJumpType(BusinessManager.EnumStoreType.ChongWu);

                        Control.guiManager.OpenGUI(new QuestionGUI(question, tempEvent, false, -1f, true));
                    }
                    else
                    {
                        _tips = "宠物寿命不足，无法召唤！";
                    }
                    break;

                case -5:
                    _tips = "宠物已召唤！";
                    break;
                case -6:
                    _tips = "当前场景不能携带宠物！";
                    break;
                // Any unlisted code, including -2, is treated as a server error.
                default:
                    _tips = "召唤宠物,服务器错误!(错误代码:-2)";
                    break;
            }
            

            if (_tips != string.Empty)
            {

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, _tips, CommonText.textColors[7], false));
            }
        }
    }

}
