/*
 * Shows a window that lets the player choose which magic weapon slot receives a given weapon. Init
 * must run before SetGUIResourceList, because it creates the GUIResource and sizes the window from
 * that layout. Open and Close toggle visibility, and Close also frees the resource. Each frame,
 * Action closes the window when a click lands outside it. Draw lays out one column per slot,
 * shifted sideways, with a replace button that equips the weapon and closes the window.
 */
using UnityEngine;


public class MagicWeaponSwitchGUI : IGUI
{
    private GuiData guiData;
    private GUIResource guiRes;
    private MagicWeapon weapon_to_replace;
    /// <summary>
    /// Only stores the weapon. The window is built later, in Init.
    /// </summary>
    public MagicWeaponSwitchGUI(MagicWeapon weapon_to_replace)
    {
        this.weapon_to_replace = weapon_to_replace;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {

        guiRes = new GUIResource("MagicWeaponSwitchGUI",true);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_MagicWeaponSwitchGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
    }

    public void Action()
    {
        // Clicks count only while the window is both shown and focused.
        if (!guiData.isShow) return;
        if (!guiData.isFocus) return;
        if (Control.inputManager.GetMouseButtonDown(0))
        {
            Vector2 mouseP = Control.inputManager.ScaledScreenMousePosition;
            if (!new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(mouseP))
            {
                // Flags the click as having landed on GUI before the window closes itself.
                SceneManager.isTouchGUIButton = true;
                Control.guiManager.CloseGUI(this);
            }
        }
    }

    public void Draw()
    {
        if (guiData != null)
        {
            if (guiData.isShow)
            {
                GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
                WindowFunc(guiData.id);
                GUI.EndGroup();
            }
        }
    }

    
    private void WindowFunc(int id)
    {
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[168], this.guiRes.images[168], 10);
		GUI.Label(this.guiRes.rects[170], "法宝替换", CommonText.str22middleStyles[0]);
        float offset = 0f;
        for (byte i = 0; i < MagicWeaponManager.magic_weapon_slots.Count; ++i)
        {
            // Find returns null when no weapon has the slot's id, for example an empty slot, and
            // the placeholder image is drawn instead.
            MagicWeapon mw = MagicWeaponManager.magic_weapons.Find(item => item.id == MagicWeaponManager.magic_weapon_slots[i].magic_weapon_id);
            MagicWeaponSlot mws = MagicWeaponManager.magic_weapon_slots[i];
            GUI.DrawTexture(OffsetRect(this.guiRes.rects[170 + 2], offset), this.guiRes.images[170 + 2]);
            if (mw != null)
            {
                GUI.DrawTexture(OffsetRect(this.guiRes.rects[10], offset), mw.icon);
            }
            else
            {
                GUI.DrawTexture(OffsetRect(this.guiRes.rects[10], offset), this.guiRes.images[10]);
            }
            if (mws.lock_flag == 1)
            {
                GUI.DrawTexture(OffsetRect(this.guiRes.rects[11], offset), this.guiRes.images[11]);
            }
            // The button is shown greyed out when the slot already holds this weapon or is locked
            // (lock_flag 1).
            if (mws.magic_weapon_id == weapon_to_replace.id || mws.lock_flag == 1)
            {
                GUI.Label(OffsetRect(this.guiRes.rects[199], offset), "替换", CommonStyle.buttonGrayStyle);
            }
            else
            {
                // The focus check keeps clicks from equipping while another window has focus.
                if (GUI.Button(OffsetRect(this.guiRes.rects[199], offset), "替换", CommonStyle.buttonStyle) && guiData.isFocus)
                {
                    MagicWeaponManager.Equip(true, 1, i, weapon_to_replace.id, null);
                    Control.guiManager.CloseGUI(this);
                }
            }
            // Each slot is shifted right by the width of rects[1]; with width 100, slot 2 is drawn
            // at +200.
            offset += this.guiRes.rects[1].width;
        }
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the layout rect itself stays unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x)
    {
        src.x += x;
        return src;
    }

    /// <summary>
    /// Always returns -1.
    /// </summary>
    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {

    }

    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
    }
}
