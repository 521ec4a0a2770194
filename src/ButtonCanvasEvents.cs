/*
 * Asks for the GamePlay scene, which the next frame builds.
 */
using UnityEngine;

public class ButtonCanvasEvents : MonoBehaviour
{
	public void LoadGame()
	{
		Application.LoadLevel("GamePlay");
	}
}
