/*
 * Holds a scene name in one static field, kept across scene loads.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public static string currentSceneLoaded;
}
