/*
 * Keeps the player's mounts, their forms and the shared strengthening stats on the client, filled
 * from server replies and read by the mount GUI. Each Handle method has two halves: with isReq
 * true it sends a request, and with isReq false it parses the server's reply in a fixed field
 * order and updates allMount, levels and attributes. Mount and form timers count down each frame
 * in UpdateMountSurTime, while RecordMountSurTime and ComputeMountSurTime carry them across a
 * scene change. After the init reply, and only while the mount GUI is open, the icon and model
 * loaders run and ModifyAllPropCount turns item counts and gold into the GUI badge number. The
 * static hadGetInfo flag controls both the badge and whether a newly gained mount joins the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MountManager
{
    /// <summary>
    /// Shared by all mounts. The init and train replies both overwrite it.
    /// </summary>
    public int iLevel;  //坐骑等级
    /// <summary>
    /// Read from the init reply and again from each successful mount-card reply.
    /// </summary>
    public int iMaxLevel;
    public int iCurExpe;  //当前经验
    public int iUpdateExpe;  //升级经验    

    /// <summary>
    /// Each mount parsed in the init reply overwrites this, so it holds the last mount's speed. A
    /// reply with no mounts leaves it unchanged.
    /// </summary>
    public float fSpeed;   //所有坐骑的速度是和角色相同速度 所以只有一个fSpeed    

    //可以强化的属性
    public float fCurrHP;
    /// <summary>
    /// SetAttribute writes these current values and the matching fNext values below, always in
    /// pairs and with negatives raised to zero.
    /// </summary>
    public float fCurrRecoveryHP;    
    public float fCurrMP;
    public float fCurrRecoveryMP;
    public float fCurrAttack;
    public float fCurrDefense;
    public float fCurrPoFang;
    public float fCurrHit;
    public float fCurrDodge;
    public float fCurrCrit;
    public float fCurrTenacity;   
          
    //强化下一级的属性
    public float fNextHP;
    public float fNextRecoveryHP;    
    public float fNextMP;  
    public float fNextRecoveryMP;
    public float fNextAttack;
    public float fNextDefense;
    public float fNextPoFang;
    public float fNextHit;
    public float fNextDodge;
    public float fNextCrit;
    public float fNextTenacity;      

    //临时属性值
    public float fTemporaryHP;
    /// <summary>
    /// SetTemporaryValue fills these: the init reply overwrites them, and each successful
    /// mount-card reply adds to them.
    /// </summary>
    public float fTemporaryRecoveryHP;    
    public float fTemporaryMP;
    public float fTemporaryRecoveryMP;
    public float fTemporaryAttack;
    public float fTemporaryDefense;
    public float fTemporaryPoFang;
    public float fTemporaryHit;
    public float fTemporaryDodge;
    public float fTemporaryCrit;
    public float fTemporaryTenacity;

    public int iFighting;

    /// <summary>
    /// The constructor creates this list and the init reply replaces it. Entries are keyed by
    /// iRealId, and every add path first removes an entry with the same id.
    /// </summary>
    public List<Mount> allMount;
    /// <summary>
    /// The item needed to strengthen. ModifyAllPropCount refreshes its HadCount from the package
    /// before comparing it with iNeedCount.
    /// </summary>
    public MountProp strengthenNeed;
    /// <summary>
    /// Gold cost of one strengthen step. ModifyAllPropCount compares it with the player's JinBi,
    /// and the value counts as affordable when it is equal or lower.
    /// </summary>
    public int iStrengthenMoney;
    public int iStrengthenMoneyExp;
    /// <summary>
    /// Static, so every instance shares it. It becomes true only after a successful init reply and
    /// false again in FreeData. While it is false the badge shows zero and mount cards do not touch
    /// allMount.
    /// </summary>
    public static bool hadGetInfo = false;

    public MountManager()
    {
        // Created here so the list exists before any reply arrives.
        allMount = new List<Mount>();
    }

    //玩家退出时 释放所有数据
    public void FreeData()
    {
        // Clearing the flag means later ModifyAllPropCount calls report zero, and mount cards are
        // not added until a new init reply. Textures and GameObjects the mounts still reference
        // are released through FreeIcons and FreeModels, not here.
        hadGetInfo = false;
        allMount.Clear();       
        strengthenNeed = null;
    }

    //切换场景时，记录时间
    public void RecordMountSurTime()
    {
        if (allMount != null)
        {
            foreach (Mount item in allMount)
            {
                // This stamp is the start point that ComputeMountSurTime measures elapsed time
                // from. The init and card replies also set it when they parse a mount.
                item.recordTime = Utils.GetMatchTime();
            }
        }
    }

    //计算所有坐骑和坐骑形态的剩余时间
    public void ComputeMountSurTime()
    {
        if (allMount != null)
        {
            foreach (Mount item in allMount)
            {
                // A value of -1 is never counted down, and 0 means already expired. Any other
                // value shrinks by the time passed since recordTime.
                if (item.fSurTime != -1f && item.fSurTime != 0)
                {
                    // The difference in GetMatchTime is divided by 1000 to match fSurTime units.
                    // Example: recordTime 5000, now 65000 subtracts 60, so 100 becomes 40 and 30
                    // is clamped to 0.
                    item.fSurTime -= (Utils.GetMatchTime() - item.recordTime) / 1000;
                    if (item.fSurTime <= 0)
                    {
                        item.fSurTime = 0;
                    }
                }

                if (item.visualize == null)
                {
                    continue;
                }
                // Forms use the parent mount's recordTime, because a form has no stamp of its own.
                foreach (MountVisualize mount in item.visualize)
                {
                    // Forms the player does not own keep their timer untouched.
                    if (mount == null || !mount.isHad)
                    {
                        continue;
                    }
                    if (mount.fSurTime != -1f && mount.fSurTime != 0)
                    {
                        mount.fSurTime -= (Utils.GetMatchTime() - item.recordTime) / 1000;
                        if (mount.fSurTime <= 0)
                        {
                            mount.fSurTime = 0;
                        } 
                    }
                }
            }
        }
    }

    //更新运行时，坐骑和坐骑形体的剩余时间
    public void UpdateMountSurTime()
    {
        if (allMount != null)
        {
            foreach (Mount item in allMount)
            {
                // Per-frame countdown in seconds using Time.deltaTime. Only positive timers other
                // than -1 move, and they stop at 0 rather than going negative.
                if (item.fSurTime != -1f && item.fSurTime > 0)
                {
                    item.fSurTime -= Time.deltaTime;
                    if (item.fSurTime <= 0)
                    {
                        item.fSurTime = 0;
                    }
                }

                if (item.visualize == null)
                {
                    continue;
                }
                foreach (MountVisualize mv in item.visualize)
                {
                    if (mv == null)
                    {
                        continue;
                    }

                    // Only owned forms count down, the same rule ComputeMountSurTime follows.
                    if (mv.isHad && mv.fSurTime != -1f && mv.fSurTime > 0)
                    {
                        mv.fSurTime -= Time.deltaTime;
                        if (mv.fSurTime <= 0)
                        {
                            mv.fSurTime = 0;                            
                        }
                    }
                }
            }
        }
    }
    //计算战斗力

    public void CalculateFighting()
    {

    }

    //在人物升级，坐骑的物品数量发生变化，获得新坐骑，坐骑强化的时候调用
    public void ModifyAllPropCount()
    {
        // Badge total: one point for each form need the package can cover, plus at most one point
        // for strengthening.
        int notifyNum = 0;

        // Before the init reply, the count stays 0, and the badge is still set so any earlier
        // number is cleared.
        if (hadGetInfo)
        {
            //有新的坐骑 或者坐骑形态
            if (allMount != null)
            {
                foreach (Mount item in allMount)
                {
                    // Example: a mount with one form whose forever and limited-time needs are both
                    // covered adds 2. With strengthening available as well, the total is 3.
                    notifyNum += ModifyMountPropCount(item);
                }
            }


            //坐骑强化 1.表示有出售或者使用合成道具
            int strengthenNum = 0;
            // This check and the item check below together add at most one to the badge; line 209
            // reduces strengthenNum to 0 or 1.
            if (iStrengthenMoney <= PlayerManager.player.iJinBi)
            {
                strengthenNum++;
            }
            if (strengthenNeed != null)
            {
                // The package count is stored back on the prop, so the GUI can show the held
                // amount without another lookup.
                strengthenNeed.HadCount = Control.packageManager.GetPropsNumByID(strengthenNeed.iProp, (byte)EnumManager.PropType.Ignore);
                if (strengthenNeed.HadCount > strengthenNeed.iNeedCount)
                {
                    strengthenNum++;
                }
            }
            // Example: with enough gold and enough items, strengthenNum is 2 and becomes 1.
            strengthenNum = strengthenNum > 0 ? 1 : 0;

            notifyNum += strengthenNum;
        }

        // Always called, even when the count is zero, so the badge also drops when conditions stop
        // being met.
        Control.fightGUI.SetNotifyNum(BtnFunc.zuoqi, 0, notifyNum);
    }

    //修改此坐骑，所有形态的物品数量
    int ModifyMountPropCount(Mount mount)
    {
        // Returns 0 when the mount or its form array is missing, so the caller's sum stays valid.
        if (mount == null || mount.visualize == null)
        {
            return 0;
        }

        // Each form can add 0, 1 or 2: one point for a covered forever need and one for a covered
        // limited-time need. Meeting the count exactly is enough.
        int notifyNum = 0;
        foreach (MountVisualize item in mount.visualize)
        {
            if (item == null)
            {
                continue;
            }

            if (item.foreverNeed != null)
            {
                item.foreverNeed.HadCount = Control.packageManager.GetPropsNumByID(item.foreverNeed.iProp, (byte)EnumManager.PropType.Ignore);
                if (item.foreverNeed.HadCount >= item.foreverNeed.iNeedCount)
                {
                    notifyNum++;
                }
            }
            if (item.limitTimeNeed != null)
            {
                item.limitTimeNeed.HadCount = Control.packageManager.GetPropsNumByID(item.limitTimeNeed.iProp, (byte)EnumManager.PropType.Ignore);
                if (item.limitTimeNeed.HadCount >= item.limitTimeNeed.iNeedCount)
                {
                    notifyNum++;
                }
            }
        }
        return notifyNum;
    }

    //加载坐骑及坐骑形态的icon
    public void LoadIcons()
    {
        // Requests textures from Resource for mounts, forms, form needs, skills and the strengthen
        // item. FreeIcons releases them by the same icon names.
        if (allMount != null && allMount.Count > 0)
        {
            foreach (Mount item in allMount)
            {
                // A mount with a null or empty icon name gets no texture. FreeIcons skips it
                // because tex stays null.
                if (item.strIcon != null && item.strIcon != string.Empty)
                {
                    item.tex = Resource.GetIcon(item.strIcon, 60, 60);
                }
                if (item.visualize != null)
                {
                    for (int i = 0; i < item.visualize.Length; i++)
                    {
                        if (item.visualize[i] == null)
                        {
                            continue;
                        }
                        // Form icons are loaded with no empty-name check, unlike the mount icon
                        // above.
                        item.visualize[i].icon = Resource.GetIcon(item.visualize[i].strIcon, 1, 1);
                    }
                }
                // Need and skill icons for this mount's forms are loaded in the helper.
                LoadMountVisualIcon(item);
            }
        }

        // The strengthen item icon is loaded only once the init reply has created strengthenNeed.
        if (strengthenNeed != null)
        {
            strengthenNeed.icon = Resource.GetIcon(strengthenNeed.strIcon, 60, 60);
        }
    }

    /// <summary>
    /// Loads each form's forever-need, limited-time-need and skill icons.
    /// </summary>
    void LoadMountVisualIcon(Mount mount)
    {
        if (mount == null || mount.visualize == null)
        {
            return;
        }
        foreach (MountVisualize item in mount.visualize)
        {
            if (item.foreverNeed != null)
            {
                item.foreverNeed.icon = Resource.GetIcon(item.foreverNeed.strIcon, 60, 60);
            }
            if (item.limitTimeNeed != null)
            {
                item.limitTimeNeed.icon = Resource.GetIcon(item.limitTimeNeed.strIcon, 60, 60);
            }
            // A skill icon is loaded only when the form has a skill id above 0.
            // FreeMountVisualIcon uses the same test.
            if (item.iSkillId > 0)
            {
                item.skillTex = Resource.GetIcon(item.strSkillIcon, 60, 60);
            }
        }
    }

    //释放 坐骑及坐骑形态的icon
    public void FreeIcons()
    {
        // Mirrors LoadIcons. Each icon is freed by its name, and the texture field is nulled so a
        // second call frees nothing twice.
        if (allMount != null && allMount.Count > 0)
        {
            foreach (Mount item in allMount)
            {
                // tex is non-null only when LoadIcons loaded it, so mounts without an icon name
                // are skipped.
                if (item.tex != null)
                {
                    Resource.FreeIcon(item.strIcon);
                    item.tex = null;
                }
                if (item.visualize != null)
                {
                    for (int i = 0; i < item.visualize.Length; i++)
                    {
                        if (item.visualize[i] == null)
                        {
                            continue;
                        }
                        // Form icons are freed by name whenever the form exists. Their icon field
                        // is not checked here.
                        Resource.FreeIcon(item.visualize[i].strIcon);
                    }
                }
                FreeMountVisualIcon(item);
            }
        }

        // The strengthen icon is freed only if it was loaded.
        if (strengthenNeed != null && strengthenNeed.icon != null)
        {
            Resource.FreeIcon(strengthenNeed.strIcon);
            strengthenNeed.icon = null;
        }
    }

    /// <summary>
    /// Frees need and skill icons when their texture fields are set, then clears those fields.
    /// </summary>
    void FreeMountVisualIcon(Mount mount)
    {
        if (mount == null || mount.visualize == null)
        {
            return;
        }
        foreach (MountVisualize item in mount.visualize)
        {
            if (item == null)
            {
                continue;
            }
            if (item.foreverNeed != null && item.foreverNeed.icon != null)
            {
                Resource.FreeIcon(item.foreverNeed.strIcon);
                item.foreverNeed.icon = null;
            }
            if (item.limitTimeNeed != null && item.limitTimeNeed.icon != null)
            {
                Resource.FreeIcon(item.limitTimeNeed.strIcon);
                item.limitTimeNeed.icon = null;
            }
            if (item.iSkillId > 0 && item.skillTex != null)
            {
                Resource.FreeIcon(item.strSkillIcon);
                item.skillTex = null;
            }
        }
    }

    //加载此人的所有坐骑Model
    public void LoadModels()
    {
        // Queues one model-view request per non-null mount for the mount GUI. Nothing happens when
        // the list is empty.
        if (allMount == null || allMount.Count < 1)
        {
            return;
        }

        foreach (Mount item in allMount)
        {
            if (item == null)
            {
                continue;
            }

            // A new sync object is made for each mount, so each request carries its own model
            // name, scale and skin color.
            ModelViewSync mvSync = new ModelViewSync();
            mvSync.iInGUI = GUIDef.GUI_MountGUI;
            // iModelId carries iRealId, the same key SetModelShow uses to match a model to its
            // mount.
            mvSync.iModelId = item.iRealId;
            mvSync.strModelName = item.strModel;
            mvSync.strName = item.strName;
            mvSync.fSize = item.fScale;
            mvSync.skinColor = item.skinColor;
            // The asset manager receives the request. Nothing in this method waits for a result.
            Control.assetManager.SetActorBornAsset(mvSync);
        }
    }

    //释放此人的所有坐骑Model
    public void FreeModels()
    {
        if (allMount == null || allMount.Count < 1)
        {
            return;
        }

        // Destroys each mount's shown model and its per-form clones.
        foreach (Mount item in allMount)
        {
            // The shown model and the form clones SetModelShow made from it are destroyed here.
            UnityEngine.Object.Destroy(item.modelShow);
            item.modelShow = null;
            if (item.visualizeModel != null)
            {
                for (int i = 0; i < item.visualizeModel.Length; i++)
                {
                    // The clones are destroyed one by one, because each came from a separate
                    // Instantiate call in SetModelShow.
                    UnityEngine.Object.Destroy(item.visualizeModel[i]);
                }
            }
        }
    }

    //单人判断
    public int GetCurrSelectedIndex(int guid)
    {
        // Returns -1 only when there are no mounts. Otherwise it falls back to 0 when nothing
        // matches.
        int currIndex = -1;
        //guid小于等于零，说明没获取到上次选中状态，选中当前出战的坐骑
        if (guid <= 0)
        {
            if (allMount != null && allMount.Count > 0)
            {
                // Example: guid 0 with mounts [A, B] where B is in battle returns 1. If none is in
                // battle, it returns 0.
                currIndex = 0;
                for (int i = 0; i < allMount.Count; i++)
                {
                    if (allMount[i].isBattle)
                    {
                        currIndex = i;
                        break;
                    }
                }
            }
        }
        else
        {
            if (allMount != null && allMount.Count > 0)
            {
                // A positive guid is matched against iRealId. Example: guid 42 with no matching
                // mount returns 0.
                currIndex = 0;
                for (int i = 0; i < allMount.Count; i++)
                {
                    if (allMount[i] != null && allMount[i].iRealId == guid)
                    {
                        currIndex = i;
                        break;
                    }
                }
            }
        }

        // Callers can pass this index straight to GetMount, which returns null for -1.
        return currIndex;
    }

    /// <summary>
    /// Bounds-checked lookup. A negative index, a missing list or an index at or past Count returns
    /// null instead of throwing.
    /// </summary>
    public Mount GetMount(int index)
    {
        if (index < 0)
        {
            return null;
        }

        if (allMount == null || allMount.Count <= index)
        {
            return null;
        }
        return allMount[index];
    }

    //更新身上的部件及材质
    public void ModifyMountVisualize(List<Transform> allVisualTrans, MountVisualize mv)
    {
        // Toggles each given transform by whether mv hides it. A null list does nothing.
        if (allVisualTrans == null)
        {
            return;
        }
        //更换模型
        foreach (Transform item in allVisualTrans)
        {
            // A transform whose name is in hideVisuals is switched off, as in SetModelVisualize below.
            if (mv.hideVisuals.Contains(item.name))
            {
                item.gameObject.SetActive(false);
            }
            else
            {
                // Unlike SetModelVisualize, an empty hideVisuals list does not return early here,
                // so every transform ends up active.
                item.gameObject.SetActive(true);
            }
        }
    }

    //把坐骑的模型保存起来
    public void SetModelShow(int guid, GameObject model)
    {
        // Attaches a finished model to the mount with the given iRealId, builds one clone per
        // form, and passes the model to the mount GUI.
        if (allMount == null || allMount.Count < 1)
        {
            return;
        }

        // Incremented only after the null check, so it counts non-null entries before the match.
        // This index is what the GUI's SetModel receives.
        int index = 0;     

        foreach (Mount item in allMount)
        {
            if (item == null)
            {
                continue;
            }

            // Only the first mount with this id is handled, because the loop breaks after it.
            if (item.iRealId == guid)
            {
                item.modelShow = model;

                if (item.visualize != null)              //初始化时 没有fx 会报错
                {
                    // A fresh array replaces any earlier one, so each form gets one clone.
                    item.visualizeModel = new GameObject[item.visualize.Length];
                    for (int i = 0; i < item.visualize.Length; i++)
                    {
                        // Clones are made before modelShow is changed for the current form, so
                        // each clone starts from the unmodified model.
                        item.visualizeModel[i] = UnityEngine.Object.Instantiate(item.modelShow) as GameObject;
                        // Each clone plays the looping "daiji1" animation, then hides the parts
                        // its own form lists.
                        Utils.PlayAniamtion(item.visualizeModel[i], "daiji1", WrapMode.Loop);
                        SetModelVisualize(item.visualizeModel[i].transform, item.visualize[i]);
                    }

                    // The shown model itself takes the look of the current form, iCurrVisualize.
                    MountVisualize mountVisual = item.visualize[item.iCurrVisualize];
                    if (mountVisual != null)
                    {
                        SetModelVisualize(item.modelShow.transform, mountVisual);
                    }
                }

                // The GUI is updated only if it is open. The model is stored on the mount either
                // way.
                MountGUI mountGUI = (MountGUI)Control.guiManager.FindGUI(GUIDef.GUI_MountGUI);
                if (mountGUI != null)
                {
                    mountGUI.SetModel(index, item.modelShow);

                    mountGUI.UpdateModelView();
                }
                
                break;
            }
            index++;
        }
    }

    /// <summary>
    /// Shows or hides the model's children by name. A null model, a null form, or a null or empty
    /// hide list leaves the model unchanged.
    /// </summary>
    public static void SetModelVisualize(Transform model, MountVisualize vis)
    {
        if (model == null || vis == null || vis.hideVisuals == null || vis.hideVisuals.Count <= 0)
        {
            return;
        }
        // Only direct children are checked. Deeper descendants keep their state.
        for (int i = 0; i < model.childCount; i++)
        {
            var trans = model.GetChild(i);
            if (vis.hideVisuals.Contains(trans.name))
            {
                trans.gameObject.SetActive(false);

            }
            else
            {
                trans.gameObject.SetActive(true);
            }
        }
    }

    //type 表示类型的enum  isAdd表示加还是减
    public void SetTemporaryValue(int type, float value, bool isAdd)
    {
        // Negative inputs become 0, so neither branch can lower a value below what the caller
        // intended.
        if (value < 0)
        {
            value = 0;
        }

        // The int is cast to the attribute enum. Types not listed below are ignored, since the
        // switch has no default.
        switch ((EnumManager.EnumAttrType)type)
        {
            case EnumManager.EnumAttrType.iMaxHp:                               //血量
                // With isAdd true the value is added, as when a mount card grants a bonus. With
                // false it replaces the total, as when the init reply sets it.
                if (isAdd)
                {
                    fTemporaryHP += value;
                }
                else
                {
                    fTemporaryHP = value;
                }
                break;
            case EnumManager.EnumAttrType.iMaxEnergy:                            //内力
                if (isAdd)
                {
                    fTemporaryMP += value;
                }
                else
                {
                    fTemporaryMP = value;
                }
                break;
            case EnumManager.EnumAttrType.iAttack:                              //攻击
                if (isAdd)
                {
                    fTemporaryAttack += value;
                }
                else
                {
                    fTemporaryAttack = value;
                }
                break;
            case EnumManager.EnumAttrType.iDefense:                              //防御
                if (isAdd)
                {
                    fTemporaryDefense += value;
                }
                else
                {
                    fTemporaryDefense = value;
                }
                break;
            case EnumManager.EnumAttrType.iPoFang:                              //破防
                if (isAdd)
                {
                    fTemporaryPoFang += value;
                }
                else
                {
                    fTemporaryPoFang = value;
                }
                break;
            case EnumManager.EnumAttrType.iCrit:                                //暴击
                if (isAdd)
                {
                    fTemporaryCrit += value;
                }
                else
                {
                    fTemporaryCrit = value;
                }
                break;
            case EnumManager.EnumAttrType.iTenacity:                            //坚韧
                if (isAdd)
                {
                    fTemporaryTenacity += value;
                }
                else
                {
                    fTemporaryTenacity = value;
                }
                break;
            case EnumManager.EnumAttrType.iHit:                                //命中
                if (isAdd)
                {
                    fTemporaryHit += value;
                }
                else
                {
                    fTemporaryHit = value;
                }
                break;
            case EnumManager.EnumAttrType.iDodge:                              //闪避
                if (isAdd)
                {
                    fTemporaryDodge += value;
                }
                else
                {
                    fTemporaryDodge = value;
                }
                break;
            case EnumManager.EnumAttrType.iRecoveryHp:                          //血量恢复
                if (isAdd)
                {
                    fTemporaryRecoveryHP += value;
                }
                else
                {
                    fTemporaryRecoveryHP = value;
                }
                break;
            case EnumManager.EnumAttrType.iRecEnergy:                            //内力恢复
                if (isAdd)
                {
                    fTemporaryRecoveryMP += value;
                }
                else
                {
                    fTemporaryRecoveryMP = value;
                }
                break;
        }
    }

    /// <summary>
    /// Stores the current and next-level value of one attribute. Negatives become 0, and unknown
    /// types change nothing.
    /// </summary>
    public void SetAttribute(int type, float value, float nextValue)
    {
        if (value < 0)
        {
            value = 0;
        }
        if (nextValue < 0)
        {
            nextValue = 0;
        }

        switch ((EnumManager.EnumAttrType)type)
        {
            case EnumManager.EnumAttrType.iMaxHp:                               //血量
                fCurrHP = value;
                fNextHP = nextValue;
                break;
            case EnumManager.EnumAttrType.iMaxEnergy:                            //内力
                fCurrMP = value;
                fNextMP = nextValue;
                break;
            case EnumManager.EnumAttrType.iAttack:                              //攻击
                fCurrAttack = value;
                fNextAttack = nextValue;
                break;
            case EnumManager.EnumAttrType.iDefense:                              //防御
                fCurrDefense = value;
                fNextDefense = nextValue;
                break;
            case EnumManager.EnumAttrType.iPoFang:                              //破防
                fCurrPoFang = value;
                fNextPoFang = nextValue;
                break;
            case EnumManager.EnumAttrType.iCrit:                                //暴击
                fCurrCrit = value;
                fNextCrit = nextValue;
                break;
            case EnumManager.EnumAttrType.iTenacity:                            //坚韧
                fCurrTenacity = value;
                fNextTenacity = nextValue;
                break;
            case EnumManager.EnumAttrType.iHit:                                //命中
                fCurrHit = value;
                fNextHit = nextValue;
                break;
            case EnumManager.EnumAttrType.iDodge:                              //闪避
                fCurrDodge = value;
                fNextDodge = nextValue;
                break;
            case EnumManager.EnumAttrType.iRecoveryHp:                          //血量恢复
                fCurrRecoveryHP = value;
                fNextRecoveryHP = nextValue;
                break;
            case EnumManager.EnumAttrType.iRecEnergy:                            //内力恢复
                fCurrRecoveryMP = value;
                fNextRecoveryMP = nextValue;
                break;
        }
    }

    /**
    *初始化所有坐骑
    */
    public void HandleInitMountInfo(bool isReq, Message reMsg)
    {
        // With isReq true this sends the init request. With false it parses the reply, whose
        // fields must be read in exactly this order.
        if (isReq)
        {
            // The request has no body. The message type alone asks for all mount data.
            Message msg = new Message((short)GameInit.MSG_MOUNT_TYPE.MSG_INIT_MOUNT_INFO);
            msg.Send();
            msg = null;

            Debuger.Log("初始化坐骑数据");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            // 0 is success. -1 and -2 show a tip, and any other code is ignored without a tip.
            int result = reMsg.GetShort();
            Debuger.Log("初始化坐骑数据 result = " + result);
            string info = string.Empty;
            switch (result)
            {
                case 0:
                    // The list is replaced rather than cleared, so mounts from before are dropped
                    // before the new ones are read.
                    allMount = new List<Mount>();

                    int allMount_Len = reMsg.GetShort();
                    Debuger.Log(" 获取所有坐骑信息-=-=-=-==  " + allMount_Len);

                    for (int i = 0; i < allMount_Len; i++)
                    {
                        Mount mount = new Mount();
                        // Per mount, in order: id, name, model, icon, speed, one unused string,
                        // battle flag, remaining time, current form, then the forms.
                        mount.iRealId = reMsg.GetInt();
                        mount.strName = reMsg.GetString();
                        mount.strModel = reMsg.GetString();
                        mount.strIcon = reMsg.GetString();
                        mount.fSpeed = reMsg.GetFloat();
                        fSpeed = mount.fSpeed;     //所有坐骑速度相同
                        // This string is read only to move past it in the stream.
                        reMsg.GetString();
                        mount.isBattle = reMsg.GetByte() == 1 ? true : false;
                        // The mount's remaining time arrives as an int, while each form's arrives
                        // as a float.
                        mount.fSurTime = reMsg.GetInt();
                        // Stamped at parse time, so ComputeMountSurTime measures from the moment
                        // the reply arrived.
                        mount.recordTime = Utils.GetMatchTime();

                        mount.iCurrVisualize = reMsg.GetByte();

                        // With zero forms, visualize stays null, which every form loop above
                        // checks for.
                        int visualLen = reMsg.GetShort();
                        if (visualLen > 0)
                        {
                            mount.visualize = new MountVisualize[visualLen];

                            for (int j = 0; j < visualLen; j++)
                            {
                                mount.visualize[j] = new MountVisualize();
                                mount.visualize[j].iLevel = reMsg.GetByte();
                                mount.visualize[j].isHad = reMsg.GetByte() == 1 ? true : false;
                                mount.visualize[j].strIcon = reMsg.GetString();
                                mount.visualize[j].fSurTime = reMsg.GetFloat();
                                mount.visualize[j].strTex = reMsg.GetString();
                                // The hidden-part names arrive as one string, and InitVisualNames
                                // turns it into the form's name list.
                                mount.visualize[j].InitVisualNames(reMsg.GetString());     

                                // Every skill read writes the same four fields, so the form keeps
                                // only the last skill in the list.
                                int skillLen = reMsg.GetShort();
                                for (int z = 0; z < skillLen; z++)
                                {
                                    mount.visualize[j].iSkillId = reMsg.GetInt();
                                    mount.visualize[j].strSkillName = reMsg.GetString();
                                    mount.visualize[j].strSkillIcon = reMsg.GetString();
                                    mount.visualize[j].strSkillDes = reMsg.GetString();
                                }

                                int needLen = reMsg.GetShort();
                                for (int z = 0; z < needLen; z++)
                                {
                                    // Need type 0 fills foreverNeed and type 1 fills
                                    // limitTimeNeed. A repeated type overwrites the earlier one.
                                    int type = reMsg.GetInt();

                                    if (type == 0)    //永久所需道具
                                    {
                                        mount.visualize[j].foreverNeed = new MountProp();
                                        mount.visualize[j].foreverNeed.iProp = reMsg.GetInt();
                                        mount.visualize[j].foreverNeed.strName = reMsg.GetString();
                                        mount.visualize[j].foreverNeed.strIcon = reMsg.GetString();
                                        mount.visualize[j].foreverNeed.iNeedCount = reMsg.GetInt();
                                    }
                                    else if (type == 1)      //限时所需道具
                                    {
                                        mount.visualize[j].limitTimeNeed = new MountProp();
                                        mount.visualize[j].limitTimeNeed.iProp = reMsg.GetInt();
                                        mount.visualize[j].limitTimeNeed.strName = reMsg.GetString();
                                        mount.visualize[j].limitTimeNeed.strIcon = reMsg.GetString();
                                        mount.visualize[j].limitTimeNeed.iNeedCount = reMsg.GetInt();
                                    }
                                    else
                                    {
                                        // Any other type still uses the int, string, string, int
                                        // layout, so it is read and dropped to keep the stream
                                        // aligned.
                                        reMsg.GetInt();
                                        reMsg.GetString();
                                        reMsg.GetString();
                                        reMsg.GetInt();
                                    }
                                }                                
                            }
                        }

                        // The selection starts at the current form, so the GUI opens on the form
                        // in use.
                        mount.iSelectedVisualize = mount.iCurrVisualize;          //选中的形态 初始化为当前形态
                        mount.iLastSelectedVisualize = mount.iSelectedVisualize;  //上次正确选中的形态 初始化为当前形态
                        // A mount already listed with the same id is removed before the add. The
                        // break right after Remove stops the enumerator before the changed list is
                        // touched again.
                        foreach (Mount ite in allMount)
                        {
                            if (mount.iRealId == ite.iRealId)
                            {
                                allMount.Remove(ite);
                                break;
                            }
                        }
                        // A duplicate id within one reply therefore keeps the later copy, placed
                        // at the end of the list.
                        allMount.Add(mount);
                    }

                    //坐骑强化等级
                    iLevel = reMsg.GetInt();
                    // Strengthening level, cap, current experience and experience needed for the
                    // next level follow the mounts.
                    iMaxLevel = reMsg.GetInt();
                    iCurExpe = reMsg.GetInt();
                    iUpdateExpe = reMsg.GetInt();

                    //每个坐骑所有属性都一样
                    int len = reMsg.GetShort();
                    // Each attribute entry is a type byte followed by three floats: temporary,
                    // current and next-level values.
                    for (int i = 0; i < len; i++)
                    {
                        int type = reMsg.GetByte();

                        // C# evaluates arguments left to right, so the first float read is the
                        // temporary value.
                        SetTemporaryValue(type, reMsg.GetFloat(), false);
                        // The second float becomes the current value and the third the next-level
                        // value, again by left-to-right evaluation.
                        SetAttribute(type, reMsg.GetFloat(), reMsg.GetFloat());
                    }

                    //强化坐骑所需的物品 数量以及 强化后的属性
                    strengthenNeed = new MountProp();
                    // The strengthen item block is id, name, icon, quality and count, then the
                    // gold cost and one more int.
                    strengthenNeed.iProp = reMsg.GetInt();
                    strengthenNeed.strName = reMsg.GetString();
                    strengthenNeed.strIcon = reMsg.GetString();
                    strengthenNeed.iQuality = reMsg.GetByte();
                    strengthenNeed.iNeedCount = reMsg.GetInt();
                    iStrengthenMoney = reMsg.GetInt();
                    iStrengthenMoneyExp = reMsg.GetInt();                   
                   
                    // Set before ModifyAllPropCount below, so the badge counts this reply's data.
                    hadGetInfo = true;
                    //更新界面
                    MountGUI mountGUI = (MountGUI)Control.guiManager.FindGUI(GUIDef.GUI_MountGUI);
                    // Icons, models and the badge load here only while the mount GUI is open.
                    if (mountGUI != null)
                    {
                        // Icons load before InitMountInfo, so the GUI has textures ready when it
                        // fills its views.
                        LoadIcons();
                        LoadModels();
                        ModifyAllPropCount();
                        mountGUI.InitMountInfo(false);
                    }
                    break;
                case -1:
                    info = "初始化坐骑，操作失败，错误代码:-1";
                    break;
                case -2:
                    info = "初始化坐骑，服务器错误，错误代码:-2";
                    break;
                default:
                    break;
            }

            // Only the failure codes set info, so a successful init shows no tip.
            if (info != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, info));
            }
        }
    }

    /**这个算属性强化  每次属性以坐骑的形式强化
     */
    public void HandleTrain(bool isReq, byte type, short time, Message reMsg)
    {
        // Requests strengthening. type and time go out as a byte and a short, and the reply
        // updates level, experience and attributes.
        if (isReq)
        {
            Message msg = new Message((short)GameInit.MSG_MOUNT_TYPE.MSG_MOUNT_TRAIN);
            msg.PutByte(type);     //是否一次性强化
            msg.PutShort(time);         //强化次数
            msg.Send();
            msg = null;
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            // Here, unlike init, any code not listed falls to the default tip.
            int result = reMsg.GetShort();        //0为强化成功，其余为失败
            Debuger.Log("坐骑强化 result = " + result);
            string info = string.Empty;
            switch (result)
            {
                case 0:
                    // The server reports the gold spent, and it is taken off the local total as a
                    // negative amount.
                    int consumeMoney = reMsg.GetInt();
                    PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JinBi, -consumeMoney, 1);

                    //每个坐骑强化后的属性值一样，
                    iLevel = reMsg.GetInt();
                    // The cap is not part of this reply, so iMaxLevel keeps its earlier value.
                    iCurExpe = reMsg.GetInt();
                    iUpdateExpe = reMsg.GetInt();
                    // Each entry here is a type byte and two floats, current and next, with no
                    // temporary value as in init.
                    int len = reMsg.GetShort();
                    for (int i = 0; i < len; i++)
                    {
                        SetAttribute(reMsg.GetByte(), reMsg.GetFloat(), reMsg.GetFloat());
                    }

                    // The badge is recomputed because gold and level have changed.
                    ModifyAllPropCount();
                    break;
                case -1:
                    info = "坐骑强化，操作失败，错误代码:-1";
                    break;
                case -3:
                    info = "坐骑强化，道具不足，错误代码:-3";
                    break;
                case -4:
                    info = "金币不足，无法强化";
                    break;
                case -5:
                    info = "坐骑强化等级已满";
                    break;
                // Any code not listed, including unexpected ones, shows the -2 server error tip.
                default:
                    info = "坐骑强化，服务器错误，错误代码:-2";
                    break;
            }
            if (info != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, info));
            }
        }
    }


    /**进化坐骑  进化时 属性变大 并且增加减少坐骑身上的部件和材质
     *guid 想要进化的坐骑guid    
     */
    public void HandleEvolution(bool isReq, int guid, byte level, byte type, Message reMsg)
    {
        // Requests evolving one mount to a form level. The reply marks that form owned and sets
        // its timer.
        if (isReq)
        {
            Message msg = new Message((short)GameInit.MSG_MOUNT_TYPE.MSG_MOUNT_EVOLUTION);
            msg.PutInt(guid);
            // Level is sent as a byte here, while the summon request sends it as an int.
            msg.PutByte(level);
            msg.PutByte(type);
            msg.Send();
            msg = null;
            Debuger.Log("坐骑进化 ");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            int result = reMsg.GetShort();
            Debuger.Log("坐骑进化 result = " + result);
            string info = string.Empty;
            switch (result)
            {
                case 0:
                    // The reply's guid and level replace the parameters, so the update follows the
                    // server, not the request.
                    guid = reMsg.GetInt();
                    level = reMsg.GetByte();
                    float time = reMsg.GetFloat();

                    // Every mount with a matching id is checked, and only one form per mount is
                    // updated.
                    foreach (Mount item in allMount)
                    {
                        if (item.iRealId == guid)
                        {
                            foreach (MountVisualize vl in item.visualize)
                            {
                                // Forms are matched by their iLevel value, not by their position
                                // in the array.
                                if (vl.iLevel == level)
                                {
                                    vl.isHad = true;
                                    // The mount's recordTime is not restamped here, so a later
                                    // ComputeMountSurTime measures from the earlier stamp.
                                    vl.fSurTime = time;
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case -1:
                    info = "坐骑进化，操作失败，错误代码:-1";
                    break;
                case -3:
                    info = "道具数量不足，无法进化";
                    break;
                case -4:
                    info = "坐骑进化等级不符";
                    break;
                case -5:
                    info = "该形态已进化到永久";
                    break;
                case -6:
                    info = "限时坐骑无法进化";
                    break;
                default:
                    info = "坐骑进化，服务器错误，错误代码:-2";
                    break;
            }
            if (info != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, info));
            }
        }
    }

    /**召唤坐骑
     *guid 想要召唤的坐骑guid, level 该此形态
     */
    public void HandleSummon(bool isReq, int guid, int level, byte type, Message reMsg)
    {
        // Requests a summon of one mount form. On success it builds a MountBornSync from the
        // reply.
        if (isReq)
        {
            Message msg = new Message((short)GameInit.MSG_MOUNT_TYPE.MSG_MOUNT_SUMMON);
            msg.PutInt(guid);
            // Level is sent as an int here, unlike the byte in the evolution request.
            msg.PutInt(level);
            msg.PutByte(type);
            msg.Send();
            msg = null;
            Debuger.Log("坐骑召唤");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            int result = reMsg.GetShort();
            Debuger.Log("坐骑召唤 result = " + result);
            string info = string.Empty;
            switch (result)
            {
                case 0:
                    // The reply's type byte replaces the parameter and decides below whether an
                    // actor is spawned.
                    type = reMsg.GetByte();                    

                    // The constructor receives reMsg before the reads below, so any fields it
                    // takes from the stream come before lBrushCast.
                    MountBornSync mountSync = new MountBornSync(reMsg);
                    mountSync.lBrushCast = reMsg.GetInt();

                    //坐骑信息
                    mountSync.id = reMsg.GetInt();
                    mountSync.strModelName = reMsg.GetString();
                    mountSync.fSpeed = reMsg.GetFloat();
                    mountSync.strSkinTex = reMsg.GetString();
                    mountSync.strAllBlindBoneName = reMsg.GetString();
                    mountSync.strBlindBoneName = reMsg.GetString();
                    // Two Vector3 values follow as three floats each: the bind position, then the
                    // bind direction.
                    mountSync.blindPos = new Vector3(reMsg.GetFloat(), reMsg.GetFloat(), reMsg.GetFloat());
                    mountSync.blindDir = new Vector3(reMsg.GetFloat(), reMsg.GetFloat(), reMsg.GetFloat());

                    // With type 0 the fields are still read, but the sync object is not handed on,
                    // so nothing is spawned.
                    if (type == 0)           //在坐骑界面骑乘 不召唤 所以不需要新建虚拟人物
                    {

                    }
                    else
                    {
                        // Any other type passes the sync object to the asset manager to create the
                        // mounted actor.
                        Control.assetManager.SetActorBornAsset(mountSync);
                    }


                    break;
                case -1:
                    info = "召唤坐骑，操作失败，错误代码:-1";
                    break;
                case -2:
                    info = "召唤坐骑，服务器错误，错误代码:-2";
                    break;
                case -3:
                    info = "召唤坐骑，坐骑不存在，错误代码:-3";
                    break;
                case -4:
                    info = "当前场景不能使用坐骑";
                    break;
                case -5:
                    info = "召唤坐骑已经过期";
                    break;
                case -6:
                    info = "坐骑尚未进化至该形态，无法召唤";
                    break;
            }
            // There is no default case, so an unlisted failure code shows no tip.
            if (info != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, info));
            }
        }
    }

    /**使用坐骑道具
     *
     */
    public void HandleUseCard(bool isReq, long id, Message reMsg)
    {
        // Requests use of a mount card by its item id, sent as a long. On success, one mount is
        // parsed in the same layout as the init reply.
        if (isReq)
        {
            Message msg = new Message((short)GameInit.MSG_MOUNT_TYPE.MSG_MOUNT_USE_CARD);
            msg.PutLong(id);
            msg.Send();
            msg = null;
            Debuger.Log("使用坐骑召唤牌  " + id);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            int result = reMsg.GetShort();
            Debuger.Log("使用坐骑召唤牌 result = " + result);
            string info = string.Empty;
            switch (result)
            {
                case 0:
                    // A new cap comes first in this reply, before the mount block.
                    iMaxLevel = reMsg.GetInt();                  

                    Mount mount = new Mount();
                    // These fields follow the same order as the init reply, including the unused
                    // string after speed.
                    mount.iRealId = reMsg.GetInt();
                    mount.strName = reMsg.GetString();
                    mount.strModel = reMsg.GetString();
                    mount.strIcon = reMsg.GetString();
                    mount.fSpeed = reMsg.GetFloat();
                    reMsg.GetString();
                    mount.isBattle = reMsg.GetByte() == 1 ? true : false;
                    mount.fSurTime = reMsg.GetInt();
                    mount.recordTime = Utils.GetMatchTime();

                    mount.iCurrVisualize = reMsg.GetByte();

                    // With zero forms, visualize stays null, as in the init reply.
                    int visualLen = reMsg.GetShort();
                    if (visualLen > 0)
                    {
                        mount.visualize = new MountVisualize[visualLen];

                        for (int j = 0; j < visualLen; j++)
                        {
                            mount.visualize[j] = new MountVisualize();
                            mount.visualize[j].iLevel = reMsg.GetByte();
                            mount.visualize[j].isHad = reMsg.GetByte() == 1 ? true : false;
                            mount.visualize[j].strIcon = reMsg.GetString();
                            mount.visualize[j].fSurTime = reMsg.GetFloat();
                            mount.visualize[j].strTex = reMsg.GetString();
                            mount.visualize[j].InitVisualNames(reMsg.GetString());

                            int skillLen = reMsg.GetShort();
                            for (int z = 0; z < skillLen; z++)
                            {
                                mount.visualize[j].iSkillId = reMsg.GetInt();
                                mount.visualize[j].strSkillName = reMsg.GetString();
                                mount.visualize[j].strSkillIcon = reMsg.GetString();
                                mount.visualize[j].strSkillDes = reMsg.GetString();
                            }

                            int needLen = reMsg.GetShort();
                            for (int z = 0; z < needLen; z++)
                            {
                                // As in the init message, a type other than 0 or 1 is read into
                                // nothing so the fields that follow still line up.
                                int type = reMsg.GetInt();

                                if (type == 0)    //永久所需道具
                                {
                                    mount.visualize[j].foreverNeed = new MountProp();
                                    mount.visualize[j].foreverNeed.iProp = reMsg.GetInt();
                                    mount.visualize[j].foreverNeed.strName = reMsg.GetString();
                                    mount.visualize[j].foreverNeed.strIcon = reMsg.GetString();
                                    mount.visualize[j].foreverNeed.iNeedCount = reMsg.GetInt();
                                }
                                else if (type == 1)      //限时所需道具
                                {
                                    mount.visualize[j].limitTimeNeed = new MountProp();
                                    mount.visualize[j].limitTimeNeed.iProp = reMsg.GetInt();
                                    mount.visualize[j].limitTimeNeed.strName = reMsg.GetString();
                                    mount.visualize[j].limitTimeNeed.strIcon = reMsg.GetString();
                                    mount.visualize[j].limitTimeNeed.iNeedCount = reMsg.GetInt();
                                }
                                else
                                {
                                    reMsg.GetInt();
                                    reMsg.GetString();
                                    reMsg.GetString();
                                    reMsg.GetInt();
                                }
                            }
                        }
                    }

                    mount.iSelectedVisualize = mount.iCurrVisualize;          //选中的形态 初始化为当前形态
                    mount.iLastSelectedVisualize = mount.iSelectedVisualize;  //上次正确选中的形态 初始化为当前形态


                    // The bonus list is a type byte and one float per entry, added to the
                    // temporary values.
                    int len = reMsg.GetShort();
                    for (int i = 0; i < len; i++)
                    {
                        int type = reMsg.GetByte();
                        // isAdd is true, so a card's bonus adds to totals set by the init reply
                        // instead of replacing them.
                        SetTemporaryValue(type, reMsg.GetFloat(), true);
                    }

                    // Before the init reply, the parsed mount is discarded, yet the temporary
                    // bonuses above and the tip below still apply.
                    if (hadGetInfo)          //只在更新坐骑信息以后，这里面才操作allMount
                    {
                        foreach (Mount ite in allMount)              //判断一下，如果服务器发送错误，获得了已有的坐骑
                        {
                            if (mount.iRealId == ite.iRealId)
                            {
                                // The break right after Remove stops the enumerator before the
                                // changed list is touched again. The new mount then goes at the
                                // end.
                                allMount.Remove(ite);
                                break;
                            }
                        }
                        allMount.Add(mount);
                    }

                    // Success also sets info, so a tip with the mount's name is shown, unlike the
                    // other handlers.
                    info = string.Format("获得新坐骑{0}", mount.strName);
                    break;
                case -1:
                    info = "使用坐骑召唤牌，操作失败，错误代码:-1";
                    break;
                case -2:
                    info = "使用坐骑召唤牌，服务器错误，错误代码:-2";
                    break;
                case -3:
                    info = "使用坐骑召唤牌，道具不存在，错误代码:-3";
                    break;
                case -4:
                    info = "您已经拥有该坐骑，无法重复使用";
                    break;
                case -5:
                    info = "存在互斥坐骑，无法使用";
                    break;
            }

            if (info != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, info));
            }
        }
    }
}
