/*
 * Shows a popup for one prop: its icon over a quality-coloured square, its name, a close button
 * and an action button labelled by the prop's big type. SetShowProps stores the guide entry and
 * the prop, loads the icon and opens the window. Draw renders it only when no other GUI is open,
 * data is not loading and input is enabled. The action button runs HadleClickBtn, then Close frees
 * the icon and clears both references before the guide manager is asked for its next prop.
 */
using UnityEngine;
using System;

/*
 * 使用道具窗口
 * 通常是:
 * 1、第一次从背包中获得某种道具,如果玩家点击背包中的该道具,弹出窗口说明,比如点击紫色装备,弹出"使用镶嵌"等
 * 2、可以直接在背包中点击图标,翻转后在点击使用
*/
public class UsePropsGUI : IGUI  {
    GUIResource guiRes;
    GuiData gdata;
    /// <summary>
    /// Action button label. SetShowProps sets it only for big types 1 to 5, so any other type keeps
    /// the placeholder or the previous prop's label.
    /// </summary>
    string strBtnName = "~";
    Props curShowProps;
    //点击的指引信息
    NoviceGuideManager.GuidProps guidPropsData;

    public UsePropsGUI(){
        Init();
    }
    
    private static UsePropsGUI instance = null;
    /// <summary>
    /// Created on first access; the constructor runs Init, so gdata always exists.
    /// </summary>
    public static UsePropsGUI Instance {
        get {
            if ( instance == null ) {
                instance = new UsePropsGUI();
            }
            return instance;
        }
    }
    
    public void SetGUIResourceList() {
        Control.guiManager.guiResources.Add( guiRes );
    }
    
    public void Init() {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_UsePropsGUI;
        guiRes = new GUIResource( "UsePropsGUI",true,0,0 );
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = Screen.width - 480 * Utils.scaleX;
        gdata.y = Screen.height - 380 * Utils.scaleY;
    }
    
    public void SetShowProps( NoviceGuideManager.GuidProps guidData,Props guidProps ){
        guidPropsData = guidData;
        curShowProps = guidProps;
        // Loaded here and freed by name in Close, so the two calls bracket each showing of a prop.
        curShowProps.texPicture = Resource.GetIcon(curShowProps.strPictureName,1,1,false,false);
        // Indices 1 and 4 both give the equip label, 2 gives the inlay label, 3 the view label and
        // 5 the use label.
        if ( curShowProps.iBigType == EnumManager.iEnumPropsBigType[1] ) {
            strBtnName = "立即装备";
        } 
        else if ( curShowProps.iBigType == EnumManager.iEnumPropsBigType[2] ) {
            strBtnName = "立即镶嵌";
        } 
        else if ( curShowProps.iBigType == EnumManager.iEnumPropsBigType[3] ) {
            strBtnName = "立即查看";
        }
        else if ( curShowProps.iBigType == EnumManager.iEnumPropsBigType[4] ) {
            strBtnName = "立即装备";
        } 
        else if ( curShowProps.iBigType == EnumManager.iEnumPropsBigType[5] ) {
            strBtnName = "立即使用";
        }
        Open();
    }
    
    public void Open() {
        // Fires the open trigger only on the change from hidden to shown, so repeated SetShowProps
        // calls do not fire it again.
        if ( !gdata.isShow  ) {
            Control.myGuideManager.TriggerGuide( MyGuide.ETrigger.EOpenGUI, gdata.id.ToString() );
        }
        gdata.isShow = true;
    }
    
    public void Close() {
        if ( gdata.isShow ) {
            Control.myGuideManager.TriggerGuide( MyGuide.ETrigger.ECloseGUI, gdata.id.ToString() );
        }
        gdata.isShow = false;
        guidPropsData = null;
        if ( curShowProps != null ) {
            Resource.FreeIcon( curShowProps.strPictureName );
            curShowProps = null;
        }
    }
    
    public void Action() {
    }
    
    public void Draw() {
        if ( gdata == null || !gdata.isShow )
            return;
        // isShow stays true, so the popup is only held back while another GUI is open or data
        // loads, and it draws again afterwards.
        if ( Control.guiManager.IsHaveOpenGUI() ) {
            return;
        }
        if ( Control.gameStatus == Control.STATUS_LOADING_DATA ) {
            return;
        }
        if ( !Control.inputManager.GetState() ) {
            return;
        }
        GUI.BeginGroup( new Rect( gdata.x,gdata.y,gdata.width,gdata.height ) );
        DrawTips();
        GUI.EndGroup();
    }
    
    private void DrawTips(){
        if ( curShowProps == null )
            return;
        Graphics.DrawTextureWithPixBorder( guiRes.rects[2],guiRes.images[2], 80 );
        // GUIEvent(0) ends in Close, which nulls curShowProps, so returning keeps the rest of the
        // frame from dereferencing it.
        if ( GUI.Button( guiRes.rects[7],string.Empty,CommonStyle.buttonStyle20 ) ) {
             GUIEvent(0);
             return;
        }
        GUI.DrawTexture( guiRes.rects[3], guiRes.images[3]);
        
        // iQuality indexes both PropsColorBGSquare and str20middleStyles, so it must lie within
        // both arrays.
        GUI.DrawTexture( guiRes.rects[3], CommonTexture2.PropsColorBGSquare[curShowProps.iQuality]);
        if ( curShowProps.texPicture != null ) {
            GUI.DrawTexture( guiRes.rects[3],curShowProps.texPicture );
        }
        GUI.DrawTexture( guiRes.rects[8], guiRes.images[8]);      
        MyGUI.Label(guiRes.rects[5],curShowProps.strName,CommonText.str20middleStyles[curShowProps.iQuality],1.0f);
        
        if( MyGUI.Button(guiRes.rects[4],strBtnName,CommonStyle.buttonStyle35) ) {
            GUIEvent(1);
            return;
        }
    }
    public void GUIEvent(int eventType) {
        // While the guide manager blocks UI events, even closing is ignored.
        if ( !Control.myGuideManager.CanTriggerUiEvent() ) {
            return;
        }
        if ( eventType == 0 ) {
            Close();
            Control.noviceGuideManager.CheckTheNexGuidProps();
        }
        else if ( eventType == 1 ) {
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
            // Read before HadleClickBtn and Close because Close sets curShowProps to null; for big
            // type 1 the next guide prop is not requested here.
            int bigType = curShowProps.iBigType;
            HadleClickBtn();
            Close();
            if (bigType != EnumManager.iEnumPropsBigType[1]) {
                Control.noviceGuideManager.CheckTheNexGuidProps();
            }
        }
    }
    
    /// <summary>
    /// Big types 1 and 4 run GameMenuItem commands 120 and 165. Any other type with a guide entry
    /// is checked in this order: a positive dungeon id; then a consumable (type 5) is used, which
    /// stops here unless a GUI jump follows; then a GUI jump; then an NPC to track. Without a guide
    /// entry, or with no positive jump ids on a non-consumable, the info window opens. Example:
    /// type 5 with iJumpFuBenID 0 and iJumpGUIID 152 uses the item, then runs the equipped-item
    /// check.
    /// </summary>
    private void HadleClickBtn(){
        GameMenuItem tempObj = new GameMenuItem();
        tempObj.targetProps = curShowProps;

        if ( curShowProps.iBigType == EnumManager.iEnumPropsBigType[1] ) {
            //看看是不是衣服
            tempObj.Call( 120 );
        }
        else if ( curShowProps.iBigType == EnumManager.iEnumPropsBigType[4] ) {
            //看看是不是坐骑
            tempObj.Call( 165 );
        }
        else {
            //使用或者查看
            if ( guidPropsData != null ) {
                //检查是不是满足跳转目标副本的条件
                if ( guidPropsData.iJumpFuBenID > 0 ) {
                    // The dungeon jump returns before anything else, so a consumable with a
                    // dungeon id is not used.
                    FubenManager.HandleLoginCheckpoint( true,guidPropsData.iJumpFuBenID,null );
                    return;
                }
                if ( curShowProps.iBigType == EnumManager.iEnumPropsBigType[5] ) {
                    tempObj.UseConsumeProps();//道具使用接口,仅限消耗品
                    if ( guidPropsData.iJumpGUIID <= 0 ) {
                        return;
                    }
                }
                
                if ( guidPropsData.iJumpGUIID > 0 ) {
                    // Target 152 first asks PlayerEquipGUI for an equipped item; with none, a tip
                    // is shown and the info window opens instead of the target GUI.
                    if(guidPropsData.iJumpGUIID == 152){
                        PlayerEquipGUI playerEquipGUI = new PlayerEquipGUI(0, 0);
                        Props props = playerEquipGUI.FundAndSelectOneDressEquip();
                        if(props == null){
                             Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f,"你还未穿上任何装备！",CommonText.textColors[7],false));
                             ViewTheProps();
                        }
                        else{
                             // The jump parameter and the prop id are passed as strings; a null
                             // result from GetGUIFromID opens nothing and no fallback follows.
                             IGUI tempGUI = Control.guiManager.GetGUIFromID(guidPropsData.iJumpGUIID,guidPropsData.iJumpGUIParm.ToString(),curShowProps.iPropsId.ToString());
                             if ( tempGUI != null ) {
                                 Control.guiManager.OpenGUI( tempGUI );
                             }
                        }
                    }
                    else{
                       IGUI tempGUI = Control.guiManager.GetGUIFromID(guidPropsData.iJumpGUIID,guidPropsData.iJumpGUIParm.ToString(),curShowProps.iPropsId.ToString());
                       if ( tempGUI != null ) {
                           Control.guiManager.OpenGUI( tempGUI );
                       }
                    }
                    return;
                }
                if ( guidPropsData.iJumpNPCID > 0 ) {
                    //NPC可能没显示出来
                    Control.npcManager.TrackNPC( guidPropsData.iJumpNPCID,true );
                    return;
                }
            }
            ViewTheProps();
        }
   }
   
   private void ViewTheProps(){
            PropsInfoGUI infogui = new PropsInfoGUI(curShowProps);
            infogui.SetMenuBtn(EnumMenu.Null);
            Control.guiManager.OpenGUI(infogui);
   }
   
    public bool CheckIfStillInPack(){
        if ( curShowProps != null ) {
            // Looks the prop up by its id in package iEnumPackage[1]; the method returns false
            // when nothing is shown or the lookup finds nothing.
            Props props = Control.packageManager.GetPropsByGuid( curShowProps.id,EnumManager.iEnumPackage[1] );
            if ( props != null ) {
                return true;
            }
        }
        return false;
    }
    
    public void SetFoucs( bool ok ){
        this.gdata.isFocus = ok;
    }
    
    public int CurrentClickButton(){
      return 0;
    }
    
    public void DrawHintBox( Rect targetposition, bool showme,HintType type )
    {
    }
     
    public GuiData GetGUIData(){
        return gdata;
    }
}
