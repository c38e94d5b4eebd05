/*
 * Three-level GM command data: a GM holds groups, and each group holds items with a name,
 * description, format, function name and parameter string. The two list-holding constructors
 * create empty lists, so those lists are never null after construction.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class GM
{
    public List<GMGroup> GMGroupList = null;

    public GM()
    {
        GMGroupList = new List<GMGroup>();
    }
}

public class GMGroup
{
    public int id;
    public String name;
    public List<GMItem> GMItemList = null;

    public GMGroup()
    {
        GMItemList = new List<GMItem>();
    }
}

public class GMItem
{
    public int id;
    public String name;
    public String name_desc;
    public String format;
    public String func;
    public String param;

}
