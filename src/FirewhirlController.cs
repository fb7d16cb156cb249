using UnityEngine;

///<summary>
/// Firewhirl special attack, a set of fires spread at different angles
/// </summary>
public class FirewhirlController : StormAttack
{
    //Array of firewhirl
    public Firewhirl[] firewhirlGO;

    //diffrences in angle between each fire
    public float angle = 30;

    //how big the radius will be
    public float radius = 1.0f;

    //Movement speed of the firewhirl
    public float movementSpeed = 1.0f;

    public override void StartSpecialAttack(Player _owner, bool _isEnemy = false) 
    {
        // The yaw of fire i is the base yaw minus angle plus i times angle; with angle 30 and
        // three fires, the offsets are -30, 0 and +30.
        for (int i = 0; i < firewhirlGO.Length; i++)
        {
            //Calculate the angle separing the fire
            firewhirlGO[i].transform.eulerAngles = new Vector3(0, transform.eulerAngles.y - angle + i * angle, 0);
            firewhirlGO[i].Init(radius, movementSpeed, damage, _isEnemy);
        }
    }

	public override void EndSpecialAttack() 
    {
        for (int i = 0; i < firewhirlGO.Length; i++)
        {
            // Each fire is destroyed explicitly, since the array may reference objects outside
            // this hierarchy.
            Destroy(firewhirlGO[i].gameObject);
        }

        Destroy(this.gameObject);
    }
}
