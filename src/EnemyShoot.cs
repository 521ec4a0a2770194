/*
 * Shows the muzzle flash object, then hides it 0.1 seconds later.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour
{
	public GameObject muzzleFlash;

	public void Shoot()
	{
		muzzleFlash.SetActive(true);
		Invoke("HideMuzzleFlash", 0.1f);
	}

	void HideMuzzleFlash()
	{
		muzzleFlash.SetActive(false);
	}
}
