/// <summary>
/// Why an economic value changes; passed as the tipsType of Player.AddOrReduceEconomicValue
/// (0 none, 1 soft tip, 2 floating text, 3 both).
/// </summary>
public static class EMoneyTypeChangeReason
{
    /// <summary>Picked up from a drop: a soft chat tip, the scene shows its own prompt.</summary>
    public const int EMoneyTypeChange_GET_BY_PICK = 1;
}
