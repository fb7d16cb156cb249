using UnityEngine;

public class FlipObject : MonoBehaviour 
{
	public float rotateX;
	public float rotationSpeed = 1f;
	
	public Vector3 axes;
	private Transform selfTransform;
	
	private float rotateAmount;
	private float currentAmount;
	
	void Start()
	{
		selfTransform = transform;
		// Stays disabled until Activate adds an amount to rotate.
		enabled=false;
	}
	
	/// <summary>
	/// Each frame turns a fraction speed*deltaTime of what remains, e.g. 0.5 of 90 turns 45 and
	/// leaves 45.
	/// </summary>
	void Update()
	{
		//Read for the next change
		rotateAmount -= currentAmount = (rotateAmount*rotationSpeed*Time.deltaTime); 
        selfTransform.localEulerAngles += axes*currentAmount; 
		
		//Stop Rotation
		if(rotateAmount == 0)
		{
			enabled=false;
		}
	}
	
	/// <summary>
	/// The sign of force cancels out, so only _forward sets direction; calls add up.
	/// </summary>
	public void Activate(bool _forward, float force)
	{
		//Activate Rotation   **The 1 or -1 is used to change the rotation direction**
		rotateAmount += (force < 0 ? -1 : 1)*(_forward ? 1 : -1)*(rotateX*force);
		enabled = true;	
	}
}
