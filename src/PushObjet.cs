using UnityEngine;

public class PushObjet : MonoBehaviour {
	
	public float moveSpeed = 1f;
	public float distanceByStep;
	public float moveDistance;
	public bool forwardMove = true;
	
	public Vector3 axe;
	private float initialDistance;
	private Transform selfTransform;
	
	private float moveAmount;
	private float currentAmount;
	
	private bool activated=true;
	
	void Start()
	{
		selfTransform = transform;
		// Only the first nonzero axis, checked x then y then z, is tracked.
		initialDistance = axe.x != 0 ? selfTransform.localPosition.x : axe.y != 0 ? selfTransform.localPosition.y : selfTransform.localPosition.z;
		enabled=false;
	}
	
	/// <summary>
	/// Like FlipObject, each frame moves a fraction speed*deltaTime of the amount that remains.
	/// </summary>
	void Update()
	{
		//Read for the next change
		moveAmount -= currentAmount = (moveAmount*moveSpeed*Time.deltaTime); 
        selfTransform.localPosition += axe*currentAmount; 
		
		//Stop Move
		if(moveAmount == 0)
		{
			enabled=false;
		}
		
		//Check if X or Y or Z is different than 0
		//Then check if distance is grater than intial + Distance
		if(moveAmount >= 0 && (axe.x != 0 ? selfTransform.localPosition.x : axe.y != 0 ? selfTransform.localPosition.y : selfTransform.localPosition.z) >= (initialDistance+distanceByStep)){
			activated=false;
			enabled=false;
		}
		else if((axe.x != 0 ? selfTransform.localPosition.x : axe.y != 0 ? selfTransform.localPosition.y : selfTransform.localPosition.z) <= (initialDistance+-1*distanceByStep)){
			activated=false;
			enabled=false;
		}
	}
	
	/// <summary>
	/// The sign of force cancels out; forwardMove alone sets direction.
	/// </summary>
	public void Activate(float force)
	{
		if(activated){
			//Activate Move   **The 1 or -1 is used to change the move direction**
			moveAmount += (force < 0 ? -1 : 1)*(forwardMove ? 1 : -1)*(moveDistance*force);
			enabled = true;	
		}
	}
}
