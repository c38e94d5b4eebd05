/// <summary>
/// Refresh type byte of MagicWeaponManager.RefreshCost and InitFuBenReward (0 asks for the table).
/// </summary>
public enum EnumBaGuaButtonType
{
	MianFei = 1,					//免费刷新
	FeiDangJueSeDengJiJinBi = 2,	//按角色等级花费金币
	ZiYanShenBing = 3,				//必出紫色
	ChiXiaoShenBing = 4,			//必出橙色
	QianKunShenBing = 5,			//必出金色
	WanMeiShenBing = 6,				//必出粉色
}
