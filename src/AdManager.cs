using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;

	public enum PageType { Upgrade }

	void Awake()
	{
		instance = this;
	}

	public void RunActions(PageType page, int level)
	{
		Ads.ShowInterstitial(page.ToString(), level);
	}

	/// <summary>
	/// Store item 1 unlocks every gun; once it is paid for, the caller is sent UnlockAllGuns.
	/// </summary>
	public void BuyItem(int item, bool sendToCaller, GameObject caller)
	{
		if (Billing.Purchase(item) && sendToCaller)
			caller.SendMessage("UnlockAllGuns");
	}
}
