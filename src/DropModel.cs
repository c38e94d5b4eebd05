/*
 * Holds one drop reward's type codes, position and model string, and orders rewards by bigType
 * ascending, then smallType and bPos descending.
 */
using System;
/// <summary>
/// 道具类
/// </summary>
public class DropModel :IComparable
{
    //掉落奖励
    public int id;
    public short bigType;
    public short smallType;
    public short bPos;
    public short bPro;
    public string strModel;
    public DropModel() { }
    /// <summary>
    /// 排序
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj is DropModel)
        {
            DropModel model = (DropModel)obj;
            if (bigType == model.bigType)
            {
                if (smallType == model.smallType)
                {
                    // Operands are swapped, so a larger bPos sorts first: bPos 5 comes before 2.
                    return model.bPos.CompareTo(bPos);
                }
                else
                {
                    // Swapped operands put a larger smallType first.
                    return model.smallType.CompareTo(smallType);
                }
            }
            return bigType.CompareTo(model.bigType);
        }
        // Anything that isn't a DropModel compares as equal.
        return 0;
    }
}
