using UnityEngine;

// Spins its transform continuously (StrongSpinner disables it when dying)
public class SelfRotate : MonoBehaviour
{
	public Vector3 axis = Vector3.up;
	public float speed = 360f;

	void Update()
	{
		transform.localEulerAngles += axis * (speed * Time.deltaTime);
	}
}
