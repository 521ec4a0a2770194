/*
 * Keeps player health, starting at 100, reachable through the static _instance.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager _instance;
	public float playerHealth = 100;

	void Awake()
	{
		_instance = this;
	}
}
