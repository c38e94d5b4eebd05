using System.Collections.Generic;

/// <summary>
/// 套装表: the attributes each suit grants and how many worn pieces activate each.
/// </summary>
public class TableEquipSuit {

    public Dictionary<int, List<Props.SuitAttr>> dicSuitAttr;  //套装ID对应的属性

    public TableEquipSuit()
    {
        InitTable();
    }

    public void InitTable()
    {
        if (dicSuitAttr == null)
        {
            dicSuitAttr = new Dictionary<int, List<Props.SuitAttr>>();
            FileIO file_read = new FileIO("ti_taozhuang.dat", true);

            if (file_read.CheckFile())
            {
                // Row: suit id int, needed piece count byte, attribute type byte, value int.
                int count = file_read.GetShort();
                Debuger.Log("InitTable【套装属性表】Len = " + count);
                for (int i = 0; i < count; i++)
                {
                    Props.SuitAttr attr = new Props.SuitAttr();
                    int iSuitID = file_read.GetInt();
                    attr.iNeedCount = file_read.GetByte();
                    attr.iType = file_read.GetByte();
                    attr.fValue = file_read.GetInt();

                    if (!dicSuitAttr.ContainsKey(iSuitID))
                    {
                        dicSuitAttr.Add(iSuitID, new List<Props.SuitAttr>());
                    }
                    dicSuitAttr[iSuitID].Add(attr);
                }
            }

            file_read.Close();
        }
    }
}
