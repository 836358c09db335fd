using UnityEngine;

/// <summary>
/// 起動の仕方を持つオブジェクト
/// </summary>
public class DCObject : MonoBehaviour {

	/// <summary>
	/// Shows the object.
	/// </summary>
	public virtual void Startup() {
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Starts with an argument; here the argument is not used.
	/// </summary>
	public virtual void Startup(object arg) {
		Startup();
	}
}
