/// <summary>
/// 支払いに使う通貨の種類
/// </summary>
public enum DCCostType {
	free,
	coin,
	bucks
}
