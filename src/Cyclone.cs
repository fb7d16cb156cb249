using UnityEngine;

///<summary>
/// Cyclone, a special attack that surrounds and protects the player
/// </summary>
public class Cyclone : StormAttack
{
    //cycle sphere collider
    SphereCollider colliderSphere;

    //which radius this is
    public float radius = 1.0f;

    //how much knockback this bad boy will make
    public float cycloneKnockBackStrength = 10.0f;

    //The damage reduction when it is activated
    public int damageReduction = 10;

	/// <summary>
	/// The trigger collider goes on the owner, not on this object, so it outlives this object
	/// unless removed. The mesh scale is twice the radius, the sphere's diameter; for example,
	/// radius 1.5 gives scale 3 on each axis.
	/// </summary>
	public override void StartSpecialAttack(Player _owner, bool _isEnemy = false)
    {
		base.StartSpecialAttack (_owner, _isEnemy);

        //Add a sphere collider
		colliderSphere = _owner.gameObject.AddComponent<SphereCollider> ();
		
		//make the collider a trigger we don't want the player to blow-up
        colliderSphere.isTrigger = true;

        //Center the collider around the player's body
        colliderSphere.center = new Vector3(0, 1.0f, 0);

        //make the radius of the sphere
        colliderSphere.radius = radius;

        //Activate the cyclone and give the player its protection boost
        _owner.CycloneActivated(true, damageReduction);


        //Make the cyclone a child of the player so it's always around the player
        this.transform.parent = _owner.transform;

        //Cause this is the only big special attack setting the local scale for now
        this.gameObject.GetComponentInChildren<MeshRenderer>().transform.localScale = new Vector3(radius * 2, radius * 2, radius * 2); 
    }

    /// <summary>
    /// When the tornado deactivate call this method to bring down the player protection.
    /// </summary>
	public override void EndSpecialAttack() 
    {
		//remove the cyclone from the player protection
		owner.CycloneActivated (false, 0);

		//remove the collider.
        Destroy(colliderSphere);

        // The collider is destroyed separately because it sits on the player; destroying only this
        // object would leave the trigger attached.
        Destroy(this.gameObject);
    }
}
