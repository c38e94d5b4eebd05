/// <summary>
/// 数值购买: the price of buying one lot of a currency (体力 and the like) and the lots left today.
/// </summary>
public class BuyShuZhiInfo
{
	public byte iBuyType;		//EnumManager.EnumEconomicValue
	public int iGetNum;
	public byte iCostType;		//EnumManager.EnumEconomicValue
	public int iCostNum;
	public short leftBuyCount;
	public short totalBuyCount;
}
