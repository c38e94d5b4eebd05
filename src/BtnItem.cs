/*
 * A menu button entry with its area, texture, level gates, callback, notification counts and sort
 * key. Both comparison methods order entries by sort_id alone, ascending, so a list of them sorts
 * the same way with the comparer or with the default comparison.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

class BtnItem : IComparer<BtnItem>, IComparable<BtnItem>
{
    public Rect rect;
    public Texture2D texture;
    public int level;
    public int open_level;
    public ShowArea showArea;
    public BtnFunc btnFunc;
    public int sort_id;
    public int notifyCount;
    public string name;
    public Dictionary<int, int> notifyDict = new Dictionary<int, int>();

    public int Compare(BtnItem b1, BtnItem b2)
    {
        // Equal sort_id values return 0, so their relative order after a sort is not fixed by this
        // method.
        if (b1.sort_id > b2.sort_id)
        {
            return 1;
        }
        else if (b1.sort_id < b2.sort_id)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public int CompareTo(BtnItem b)
    {
        return Compare(this, b);
    }
}
