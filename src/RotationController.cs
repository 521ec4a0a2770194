using UnityEngine;

public class RotationController : MonoBehaviour
{
	/// <summary>Adds x to the view's yaw and y to its pitch.</summary>
	public void Aim(Vector2 delta)
	{
		Vector3 angles = transform.eulerAngles;
		transform.rotation = Quaternion.Euler(angles.x + delta.y, angles.y + delta.x, angles.z);
	}
}
