/*
 * Moves an object back and forth along its local Y axis, or along X when goingUpAndDown is false,
 * between its start position and a point distance away. Start disables the component and schedules
 * ActivateMove after a random delay. Each Update picks one step method by direction and axis.
 * Reaching an end flips goingUp, can redraw a random extension of the bounds, and can pause the
 * component before ActivateMove runs again.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour 
{
	public float speed = 10;
	public float distance = 1;
	public float minStartCooldown = 1;
	public float maxStartCooldown = 3;
	public bool goingUpAndDown=true;
	public bool addRandomDistance;
	public float minRandomDistance;
	public float maxRandomDistance = 1;
	public float minWaitChangeSide;
	public float maxWaitChangeSide;
	
	private bool goingUp;
	
	private Transform selfTransform;
	
	private Vector3 pos;
	private float randomNumber;
	private float defaultMinPos;
	private float defaultMaxPos;
	
	private float minPosition;
	private float maxPosition;
	public bool reverseSide;
	
	

	// Use this for initialization
	void Start () 
	{
		selfTransform = transform;
		defaultMinPos = minPosition = goingUpAndDown ? selfTransform.localPosition.y : selfTransform.localPosition.x;
		// With reverseSide, maxPosition lies below the start: start 0 and distance 1 give a max of
		// -1.
		defaultMaxPos = maxPosition = minPosition + (reverseSide ? -distance : distance);
		if(addRandomDistance)
		{
			// The sign flip keeps the extension widening the range. With r=0.5, [0,1] becomes
			// [-0.5,1.5], and with reverseSide, max -1 and min 0 become -1.5 and 0.5.
			randomNumber = Random.Range(minRandomDistance, maxRandomDistance) * (reverseSide ? -1 : 1);
		}
		// randomNumber stays 0 when addRandomDistance is false, so the bounds keep their default
		// values.
		maxPosition = defaultMaxPos + randomNumber;
		minPosition = defaultMinPos - randomNumber;		
		
		enabled = false;		
		Invoke("ActivateMove", Random.Range(minStartCooldown, maxStartCooldown));
	}
	
	void Update () 
	{
		pos = selfTransform.localPosition;
		
		// goingUp starts false, so the first leg always runs in the decreasing direction.
		if(goingUp == true)
		{
			if(goingUpAndDown){
				MoveUp();
			}else{
				MoveLeft();
			}
		}else{
			if(goingUpAndDown){
				MoveDown();
			}else{
				MoveRight();
			}
		}
		selfTransform.localPosition = pos;
	}
	
	private void MoveUp()
	{
		pos.y += (Time.deltaTime*speed);
		// Clamp takes the lower bound first, so the bounds are swapped when reverseSide puts
		// maxPosition below minPosition.
		pos.y = reverseSide ? Mathf.Clamp(pos.y, maxPosition, minPosition) : Mathf.Clamp(pos.y, minPosition, maxPosition);
		
		// The exact comparison works because Clamp returns the bound itself once a step overshoots
		// it.
		if(pos.y == (reverseSide ? minPosition : maxPosition)){
			goingUp = false;
			if(addRandomDistance)
			{
				randomNumber = Random.Range(minRandomDistance, maxRandomDistance) * (reverseSide ? -1 : 1);
				minPosition = defaultMinPos - randomNumber;
				maxPosition = defaultMaxPos + randomNumber;
			}
			//wait a while before changing side
			if(maxWaitChangeSide != 0){
				enabled = false;
				Invoke("ActivateMove", Random.Range(minWaitChangeSide, maxWaitChangeSide));
			}
		}
	}
	
	private void MoveDown()
	{
		pos.y -= (Time.deltaTime*speed);
		pos.y = reverseSide ? Mathf.Clamp(pos.y, maxPosition, minPosition) : Mathf.Clamp(pos.y, minPosition, maxPosition);
		
		if(pos.y == (reverseSide ? maxPosition : minPosition)){
			goingUp = true;
			if(addRandomDistance)
			{
				randomNumber = Random.Range(minRandomDistance, maxRandomDistance) * (reverseSide ? -1 : 1);
				minPosition = defaultMinPos - randomNumber;
				maxPosition = defaultMaxPos + randomNumber;
			}
			//wait a while before changing side
			if(maxWaitChangeSide != 0){
				enabled = false;
				Invoke("ActivateMove", Random.Range(minWaitChangeSide, maxWaitChangeSide));
			}
		}
	}	//X
	
	/// <summary>
	/// Increases x, mirroring MoveUp on the X axis, while MoveRight mirrors MoveDown.
	/// </summary>
	private void MoveLeft()
	{
		pos.x += (Time.deltaTime*speed);
		pos.x = reverseSide ? Mathf.Clamp(pos.x, maxPosition, minPosition) : Mathf.Clamp(pos.x, minPosition, maxPosition);
		
		if(pos.x == (reverseSide ? minPosition : maxPosition)){
			goingUp = false;
			if(addRandomDistance)
			{
				randomNumber = Random.Range(minRandomDistance, maxRandomDistance) * (reverseSide ? -1 : 1);
				minPosition = defaultMinPos - randomNumber;
				maxPosition = defaultMaxPos + randomNumber;
			}
			//wait a while before changing side
			if(maxWaitChangeSide != 0){
				enabled = false;
				Invoke("ActivateMove", Random.Range(minWaitChangeSide, maxWaitChangeSide));
			}
		}
	}
	
	private void MoveRight()
	{
		pos.x -= (Time.deltaTime*speed);
		pos.x = reverseSide ? Mathf.Clamp(pos.x, maxPosition, minPosition) : Mathf.Clamp(pos.x, minPosition, maxPosition);
		
		if(pos.x == (reverseSide ? maxPosition : minPosition)){
			goingUp = true;
			if(addRandomDistance)
			{
				randomNumber = Random.Range(minRandomDistance, maxRandomDistance) * (reverseSide ? -1 : 1);
				minPosition = defaultMinPos - randomNumber;
				maxPosition = defaultMaxPos + randomNumber;
			}
			//wait a while before changing side
			if(maxWaitChangeSide != 0){
				enabled = false;
				Invoke("ActivateMove", Random.Range(minWaitChangeSide, maxWaitChangeSide));
			}
		}
	}
	
	/// <summary>
	/// This is the target of every delayed Invoke and only re-enables Update, so direction and
	/// bounds carry over.
	/// </summary>
	void ActivateMove()
	{
		enabled = true;
	}
	
}
