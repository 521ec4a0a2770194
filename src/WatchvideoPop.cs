/*
 * Shows its popup object on demand, through the static Instance set in Awake.
 */
using UnityEngine;

public class WatchvideoPop : MonoBehaviour
{
	public static WatchvideoPop Instance;
	public GameObject popup;

	void Awake()
	{
		Instance = this;
	}

	public void ShowPopup()
	{
		popup.SetActive(true);
	}
}
