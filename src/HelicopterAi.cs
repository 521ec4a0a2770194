/*
 * Flies a helicopter toward target each frame until it is within 3 units, then tweens it to
 * reachedTarget and starts an attack loop. Each loop fires bursts of three shots, each followed
 * half a second later by a camera shake and 4 damage to the player. Between bursts it tweens to
 * changeTarget and back, rolling 20 degrees and levelling out after a 2 second delay. The
 * coroutine restarts itself at its end, so the cycle repeats as long as isActive is true when a
 * cycle starts.
 */
using UnityEngine;
using System.Collections;
public class HelicopterAi : MonoBehaviour
{
	public Transform target;
	public Transform reachedTarget;
	public Transform changeTarget;
	public GameObject player;
	bool isRunning, isReached;
	float distance;
	public float smoothPosition;
	public float smoothRotation;
	public float speed;
	public GameObject[] guns;
	public bool isActive;
	// Use this for initialization
	void Start()
	{
		isActive = true;
		isRunning = true;
		isReached = false;
	}
	/// <summary>
	/// Plays the sound only when soundKey is 0. Every entry in guns must carry an EnemyShoot
	/// component.
	/// </summary>
	void Shoot()
	{
		if (PlayerPrefs.GetInt("soundKey") == 0)
			GameObject.Find("tankShoot").GetComponent<AudioSource>().Play();
		for (int i = 0; i < guns.Length; i++)
		{
			guns[i].GetComponent<EnemyShoot>().Shoot();
		}
	}
	/// <summary>
	/// Shaking also damages the player, so each burst of three costs 12 health.
	/// </summary>
	void ShakeScreen()
	{
		Camera.main.GetComponent<CameraShakeNew>().shakeDuration = 1f;
		Camera.main.GetComponent<CameraShakeNew>().shakeAmount = 0.05f;
		Camera.main.GetComponent<CameraShakeNew>().decreaseFactor = 2;
		HUD._instance.HurtPlayer(4);
	}
	IEnumerator HelicopterBehaviour()
	{
		// The wait is smoothPosition minus 4 seconds, so a smoothPosition of 6 waits 2 seconds.
		yield return new WaitForSeconds(smoothPosition - 4f);
		// Checked once per cycle; a cycle that has passed this point runs to its end.
		if (isActive)
		{
			isReached = true;
			Shoot();
			Invoke("ShakeScreen", 0.5f);
			yield return new WaitForSeconds(0.5f);
			Shoot();
			Invoke("ShakeScreen", 0.5f);
			yield return new WaitForSeconds(0.5f);
			Shoot();
			Invoke("ShakeScreen", 0.5f);
			yield return new WaitForSeconds(2f);
			iTween.MoveTo(this.gameObject, iTween.Hash("x", changeTarget.transform.position.x, "y", changeTarget.transform.position.y, "z", changeTarget.transform.position.z, "time", smoothPosition, "delay", 0, "easetype", "easeOutExpo"));
			// A 20 degree roll on the way, then the delayed tween below returns it level.
			iTween.RotateTo(this.gameObject, iTween.Hash("x", changeTarget.transform.eulerAngles.x, "y", changeTarget.transform.eulerAngles.y, "z", changeTarget.transform.eulerAngles.z + 20f, "time", smoothRotation, "delay", 0, "easetype", "easeOutExpo"));
			iTween.RotateTo(this.gameObject, iTween.Hash("x", changeTarget.transform.eulerAngles.x, "y", changeTarget.transform.eulerAngles.y, "z", changeTarget.transform.eulerAngles.z, "time", smoothRotation, "delay", 2, "easetype", "easeOutExpo"));
			yield return new WaitForSeconds(3f);
			Shoot();
			Invoke("ShakeScreen", 0.5f);
			yield return new WaitForSeconds(0.5f);
			Shoot();
			Invoke("ShakeScreen", 0.5f);
			yield return new WaitForSeconds(0.5f);
			Shoot();
			Invoke("ShakeScreen", 0.5f);
			yield return new WaitForSeconds(2f);
			iTween.MoveTo(this.gameObject, iTween.Hash("x", reachedTarget.transform.position.x, "y", reachedTarget.transform.position.y, "z", reachedTarget.transform.position.z, "time", smoothPosition, "delay", 0, "easetype", "easeOutExpo"));
			iTween.RotateTo(this.gameObject, iTween.Hash("x", reachedTarget.transform.eulerAngles.x, "y", reachedTarget.transform.eulerAngles.y, "z", reachedTarget.transform.eulerAngles.z - 20f, "time", smoothRotation, "delay", 0, "easetype", "easeOutExpo"));
			iTween.RotateTo(this.gameObject, iTween.Hash("x", reachedTarget.transform.eulerAngles.x, "y", reachedTarget.transform.eulerAngles.y, "z", reachedTarget.transform.eulerAngles.z, "time", smoothRotation, "delay", 2, "easetype", "easeOutExpo"));
			// Started by name, so StopCoroutine with the same string can end the loop.
			StartCoroutine("HelicopterBehaviour");
		}
	}
	// Update is called once per frame
	void Update()
	{
		// The direct approach runs only before the handoff; the rotation lerps by Time.deltaTime ×
		// speed.
		if (isRunning && !isReached)
		{

			float step = speed * Time.deltaTime;

			transform.position = Vector3.MoveTowards(transform.position, target.position, step);
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(target.eulerAngles.x, target.eulerAngles.y, target.eulerAngles.z), Time.deltaTime * speed);
		}
		distance = Vector3.Distance(transform.position, target.position);
		// isRunning is cleared at once, so the handoff tween and coroutine start only once.
		if (distance <= 3f && isRunning)
		{
			isRunning = false;
			iTween.MoveTo(this.gameObject, iTween.Hash("x", reachedTarget.transform.position.x, "y", reachedTarget.transform.position.y, "z", reachedTarget.transform.position.z, "time", smoothPosition, "delay", 0, "easetype", "easeOutExpo"));
			iTween.RotateTo(this.gameObject, iTween.Hash("x", reachedTarget.transform.eulerAngles.x, "y", reachedTarget.transform.eulerAngles.y, "z", reachedTarget.transform.eulerAngles.z, "time", smoothRotation, "delay", 0, "easetype", "easeOutExpo"));
			StartCoroutine("HelicopterBehaviour");
		}
	}
}
