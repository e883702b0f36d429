using UnityEngine;

/// <summary>
/// ZucksAdStartShowBanner
/// </summary>
/// <remarks>
/// バナー広告を表示するクラス
/// </remarks>
public class ZucksAdStartShowBanner : ZucksAdNetworkBanner {

	void Start () {
		// Shows on start and hides on destroy, so the banner ends with its object.
		base.Show();
	}
	
	void OnDestroy() {
		base.Hide();
	}

}
