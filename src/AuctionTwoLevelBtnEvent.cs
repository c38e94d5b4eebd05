/// <summary>
/// 拍卖行分类: picking a category (first level, the major type 1 to 5) or one of its sub-types in
/// the auction window's list asks for the first page of that kind, at any level and with no
/// search name; the reply saves the new filters.
/// </summary>
public class AuctionTwoLevelBtnEvent : ITwoLevelBtnEvent
{
	public void ClickFirstLevelBtn(int iFirstLevelBtnID)
	{
		Request(iFirstLevelBtnID, 0);
	}

	public void ClickSecondLevelBtn(int iFirstLevelBtnID, int iSecondLevelBtnID)
	{
		Request(iFirstLevelBtnID, iSecondLevelBtnID);
	}

	void Request(int bigType, int secondType)
	{
		BusinessManager.AuctionSerch info = BusinessManager.AuctionSerchInfo;
		Control.businessManager.RequestAuctionList(true, bigType, secondType, 0, info.iQuality, -1, string.Empty, 1, info.iPerGetCount);
	}
}
