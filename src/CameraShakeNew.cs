/*
 * Shakes the object randomly within shakeAmount of its Awake position while shakeDuration is
 * positive, counting down by deltaTime times decreaseFactor, then puts it back.
 */
using UnityEngine;

public class CameraShakeNew : MonoBehaviour
{
	public float shakeDuration;
	public float shakeAmount;
	public float decreaseFactor;
	Vector3 restPosition;

	void Awake()
	{
		restPosition = transform.localPosition;
	}

	void Update()
	{
		if (shakeDuration > 0)
		{
			transform.localPosition = restPosition + Random.insideUnitSphere * shakeAmount;
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			transform.localPosition = restPosition;
		}
	}
}
