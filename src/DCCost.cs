/// <summary>
/// 値段: 通貨の種類と数
/// </summary>
[System.Serializable]
public class DCCost {
	public DCCostType type;
	public int num;
}
