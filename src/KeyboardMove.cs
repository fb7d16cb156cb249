/*
 * Builds a movement vector from the four arrow keys, relative to the player's facing as captured
 * when Init runs. GetDirectionInput adds one cached direction for each held key and returns zero
 * when no key is held or the game is paused.
 */
using UnityEngine;

public class KeyboardMove : IMoveInput
{
	/// <summary>
	/// Rebuilt from zero on each GetDirectionInput call.
	/// </summary>
	private Vector3 vectorInput;
	
	// Arrow input
	private KeyCode keyCodeUp = KeyCode.UpArrow;
	private KeyCode keyCodeLeft = KeyCode.LeftArrow;
	private KeyCode keyCodeRight = KeyCode.RightArrow;
	private KeyCode keyCodeDown = KeyCode.DownArrow;
	
	
	/// <summary>
	/// Cached once in Init, so later player rotation does not change them; all are zero until Init
	/// runs, which makes every result zero.
	/// </summary>
	private Vector3 leftVector;
	private Vector3 fowardVector;
	private Vector3 rightVector;
	private Vector3 backVector;
	
	
	public KeyboardMove() { }

	public void Init()
	{
		fowardVector = Singletons.player.transform.forward;
		backVector = Singletons.player.transform.forward * -1;
		rightVector = Singletons.player.transform.right;
		leftVector = Singletons.player.transform.right * -1;
	}
	
	
	public Vector3 GetDirectionInput()
	{
		vectorInput = Vector3.zero;
	
		if(!Input.anyKey) // Avoid always steeling the singleton instance!
		{
			return vectorInput;
		}
		
		if(Singletons.gameManager.isPaused)
		{
			return vectorInput;
		}
		
		// Opposite keys cancel, and diagonals are not normalized: Up plus Right gives forward +
		// right, about 1.41 long, because both are unit vectors at right angles.
		if(Input.GetKey(keyCodeUp)){vectorInput += fowardVector;}
		if(Input.GetKey(keyCodeLeft)){vectorInput += leftVector;}
		if(Input.GetKey(keyCodeRight)){vectorInput += rightVector;}
		if(Input.GetKey(keyCodeDown)){vectorInput += backVector;}
		
		return vectorInput;
		
	}


	/// <summary>
	/// Does nothing; keyboard movement is not switched by this call.
	/// </summary>
	public void ActivateControle(bool activated) {}
}
