/*
 * A Notice with a price: Init fills the shared dialog fields first, then shows the cost through
 * costControl.
 */
using System;

/// <summary>
/// コスト付きの確認ダイアログ
/// </summary>
public class CostDialogue : Notice {

	public DCCostControl costControl;

	public void Init(string title, string image, string description, string okText, string cancelText, DCCost cost, Action<int> onSelect) {
		Init(title, image, description, okText, cancelText, onSelect);
		costControl.Cost = cost;
	}
}
