/*
 * Plain data holders for a plate entry and its two child lists. Each MyPianzhang and MyYewai pairs
 * an id with a button position id and a name that defaults to empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyPlate
{
    public int id;
    public string name;
    public int pic;
    public int pic_pos;
    public int btn_pos;
    public byte type;
    public int level;
    public byte status;
    public int big_pic_pos;
    public int big_pic;
    public List<MyPianzhang> pianzhang;
    public List<MyYewai> changjing;


    public bool isFilled;
}

public class MyPianzhang
{
    public int pianzhang_id;
    public int pianzhang_btn_pos_id;
    public string pianzhang_name = string.Empty;
}

public class MyYewai
{
    public int changjing_id;
    public int changjing_btn_pos_id;
    public string changjing_name = string.Empty;
}
