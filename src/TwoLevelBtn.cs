/*
 * One first-level button's id and name, with its second-level buttons keyed by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class TwoLevelBtn {

    public int iFirstLevelID;                   //一级按钮ID
    public string strFirstLevelName;            //一级按钮的名字

    public Dictionary<int, string> dicSecondLevelBtn;//二级按钮集合<id,name>
}
