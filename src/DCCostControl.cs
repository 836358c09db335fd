using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 値段の表示
/// </summary>
public class DCCostControl : MonoBehaviour {

	/// <summary>
	/// 数の表示
	/// </summary>
	public Text numText;

	/// <summary>
	/// 通貨アイコン(DCCostType の順のタブ)
	/// </summary>
	public DCTab typeTab;

	private DCCost cost;

	/// <summary>
	/// Shows the number and selects the currency icon tab (index = DCCostType).
	/// </summary>
	public DCCost Cost {
		get { return cost; }
		set {
			cost = value;
			numText.text = value.num.ToString();
			typeTab.TabSelect((int)value.type);
		}
	}
}
