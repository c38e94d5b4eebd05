/*
 * Shows a scrollable two-column list of the combined attribute bonuses from the magic weapons
 * placed in slots. The constructor adds up, for each attribute type, every attribute whose level
 * requirement the weapon meets. Init must run before Draw, Action or SetFoucs, because it creates
 * guiRes, guiData and slide. While shown, Draw renders the list through WindowFunc, and Action
 * scrolls it and closes the panel on a click outside it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagicWeaponAttisGUI : IGUI
{
    private Slide slide;
    private GUIResource guiRes;
    private GuiData guiData;
    private List<MagicWeaponAtti> attis = new List<MagicWeaponAtti>();

    public MagicWeaponAttisGUI()
    {
        // The totals are computed once, at construction, so later changes to slots or weapon
        // levels do not appear in this list.
        for (int index = 0; index < MagicWeaponManager.magic_weapon_slots.Count; index++)
        {
            var temp = MagicWeaponManager.magic_weapons.Find(item=>item.id == MagicWeaponManager.magic_weapon_slots[index].magic_weapon_id);
            // A slot whose weapon id has no match, or a weapon without an attribute list, adds
            // nothing.
            if (temp == null || temp.attis == null)
            {
                continue;
            }
            for (int j = 0; j < temp.attis.Count; j++)
            {
                if (temp.level >= temp.attis[j].activate_lv_req)
                {
                    // Entries are merged by type, so two weapons giving the same type 5 and 3
                    // produce one entry worth 8.
                    var attrInfo = attis.Find(item=>item.type== temp.attis[j].type);
                    if (attrInfo == null)
                    {
                        attrInfo = new MagicWeaponAtti();
                        attrInfo.type = temp.attis[j].type;
                        attis.Add(attrInfo);
                    }
                    attrInfo.value += temp.attis[j].value;
                }
            }
        }
    }

    public void Init()
    {
        guiRes = new GUIResource("MagicWeaponAttisGUI", true, -1, -1);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_MagicWeaponAttisGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        slide = new Slide(OffsetRect(guiRes.rects[1], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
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
        if (!guiData.isFocus || !guiData.isShow) { return; }
        slide.Update();
        if (Control.inputManager.GetMouseButton(0))
        {
            // Any left-button press outside the window bounds closes this GUI.
            if (!new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                Control.guiManager.CloseGUI(this);
            }
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    void WindowFunc(int id)
    {
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        GUI.Label(guiRes.rects[98], "法宝总属性加成", CommonText.str26middleStyles[0]);
        GUI.BeginGroup(guiRes.rects[1]);
        // Inside the group, coordinates start at its corner, so rects[1].y is cancelled out and
        // the slide position moves every row.
        var offX = 0f; var offY = -guiRes.rects[1].y + slide.CurrSlidePos;
        for (int i = 0; i < attis.Count; i++)
        {
            // Even indices go in the left column, and odd ones are shifted right by one cell width
            // taken from rects[5].
            offX = -guiRes.rects[1].x + guiRes.rects[5].width * (i % 2);
            GUI.DrawTexture(OffsetRect(guiRes.rects[4], offX, offY), guiRes.images[4]);
            GUI.Label(OffsetRect(guiRes.rects[60], offX, offY), EnumManager.strEnumAttrName[attis[i].type], CommonText.str24middleStyles[10]);
            GUI.Label(OffsetRect(guiRes.rects[69], offX, offY), EnumManager.GetAttrString((EnumManager.EnumAttrType)attis[i].type, attis[i].value, true), CommonText.str24middleStyles[10]);
            // The row advances only after an odd index, so items 0 and 1 share the first row and
            // items 2 and 3 the second.
            offY += i % 2 == 1 ? guiRes.rects[5].height : 0;
        }
        // The row count is the item count divided by two, rounded up, so 5 attributes give 2 + 1 =
        // 3 rows times the cell height.
        slide.MaxLength = (attis.Count / 2 + attis.Count % 2) * guiRes.rects[5].height;
        slide.DrawSlideBar(guiRes.rects[1], 10);
        GUI.EndGroup();
    }

    Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

	public int CurrentClickButton()
	{
		return -1;
	}

    public void DrawHintBox(Rect targetposition, bool showme, HintType type) { }
	
	public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {

    }
	
	public void SetFoucs(bool ok)
	{
        // Focus and scrolling are switched together, so an unfocused panel does not scroll.
        slide.Enable = guiData.isFocus = ok;
	}
}
