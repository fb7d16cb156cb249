using UnityEngine;

// Door or platform moved by a Switch: ratio 0 = start position, 1 = start + offset
public class SwitchMovingObject : MonoBehaviour
{
	public Vector3 offset = new Vector3(0f, 5f, 0f);
	public bool isLocal = true;

	private Vector3 startPosition;

	void Awake()
	{
		startPosition = isLocal ? transform.localPosition : transform.position;
	}

	public bool MoveObject(float _ratio)
	{
		_ratio = Mathf.Clamp(_ratio, 0f, 1f);
		Vector3 position = Vector3.Lerp(startPosition, startPosition + offset, _ratio);
		if (isLocal)
			transform.localPosition = position;
		else
			transform.position = position;

		return _ratio >= 1f;
	}
}
