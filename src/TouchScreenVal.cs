using UnityEngine;

[System.Serializable]
public class TouchScreenVal
{
	public Rect area;
	public Texture2D texture;
	int fingerId = -1;

	/// <summary>
	/// Follows the finger that began inside the area and returns its movement this frame, else zero.
	/// With keepOutside the finger is followed after it leaves the area, until it lifts.
	/// </summary>
	public Vector2 OnDragDirectionMultiTouch(bool keepOutside)
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began && area.Contains(touch.position))
				fingerId = touch.fingerId;
			if (touch.fingerId != fingerId)
				continue;
			if (touch.phase == TouchPhase.Ended || !keepOutside && !area.Contains(touch.position))
				fingerId = -1;
			else if (touch.phase == TouchPhase.Moved)
				return touch.deltaPosition;
		}
		return Vector2.zero;
	}

	public void Draw()
	{
		GUI.DrawTexture(area, texture);
	}
}
