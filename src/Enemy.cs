using UnityEngine;

/// <summary>
/// Base enemy: holds its slot on the player, rolls loot at Start and drops it on Die.
/// </summary>
public class Enemy : CharacterBase
{
	public enum EnemyState		//an enumeration for enemy states
	{
		Wandering,
		Attacking
	}
	
	public EnemyState state;	//enemy state, is readonly you should not have to change it

	#region enemy settings
	//Enemy attack power
	public int attackDamage;
	#endregion enemy settings
	
	#region Hidden Public Variable
	//To know is the enemy is locked on player
	[HideInInspector]
	public bool onAggro;
	#endregion Hideen Public Variable

	#region private variable
	//pathAgent
	protected PathAgentComponent pathAgent;
	//link to the enemy slot of enemy
	protected EnemySlotManager.EnemySlot enemySlot;
	//link to the spherecollider of the enemy used to switch to target
	protected OnCollisionAggro aggroManager;
	//timer before the nenemy can attack
	protected float timerAttack;
	//bool to know if the enemy can actually attack
	protected bool canAttack;
	protected SpawnPoint spawnPoint;//if spawned, this is the spawnpoint that spawned it
	protected int indexSpawnPoint;//if spawned, the index this enemy was spawned at
	public LootContainer.Category category; // category for loot system
	protected Vector3 lastSafePosition; // safe position from which this enemy started a fall. Used to drop loot
	#endregion private variable

	#region Loot
	public int commonLootMin=0;
	public int commonLootMax=0;
	public int rareLootMin=0;
	public int rareLootMax=0;
	public int veryRareLootMin=0;
	public int veryRareLootMax=0;
	protected int commonLoot;
	protected int rareLoot;
	protected int veryRareLoot;
	[HideInInspector]
	public GameObject[] listLoot;
	#endregion Loot
	
	[HideInInspector]public bool startAggressive; // starting aggression. Used when spawning
	[HideInInspector]public EnemySlotManager.EnemySlot startingTarget;//if apsawned, aggro this enemy. Sued when spawning
	public float cooldownAttack=1f;											//time cool down for the nex attack
	
	///Method call  by spawner to set the correct spawn point when spawn
	public void SpawnEnemy(SpawnPoint _spawnPoint, int _indexSpawnPoint)
	{
		spawnPoint = _spawnPoint;
		indexSpawnPoint=_indexSpawnPoint;
	}
	
	///Initialize some component at start
	protected override void Start()
	{
		pathAgent = GetComponent<PathAgentComponent>();
		//get the col
		aggroManager = GetComponentInChildren<OnCollisionAggro>();

		// Random.Range on ints excludes the max, hence +1: min 0 and max 2 give 0, 1 or 2. The
		// loot list is fixed from here on.
		commonLoot = Random.Range(commonLootMin, commonLootMax +1);
		rareLoot = Random.Range(rareLootMin, rareLootMax +1);
		veryRareLoot = Random.Range(veryRareLootMin, veryRareLootMax +1);
		listLoot = Singletons.lootManager.GetLootEnemy(category, commonLoot, rareLoot, veryRareLoot);

		//if the enemy command to attaack a target
		if(startAggressive)
			SwitchToAttack(startingTarget);
		
		base.Start();
	}

	//Update
	protected override void Update () 
	{
		base.Update ();
	}

	/// <summary>
	/// Each item is offset by a random 0 to i on x and z, so the first lands exactly on the spot.
	/// Fall deaths drop at lastSafePosition instead of where the body ended up.
	/// </summary>
	protected override void Die(bool fallDeath = false)
	{
		//ondie clean the navigation
		CleanNavitation();
		
		//report to the spawning platform 
		if(spawnPoint != null)
			spawnPoint.ChildDeath();
		
		//Drop loot
		GameObject newLootDropped; //object to drop
		//Instantiate each loot collected
		for(float i=0; i<listLoot.Length; i++)
		{
			//filter spinner tokens and only drop them if the player has spinner power (bug 16090)
			if (Singletons.inventory.spinnerMecanicUnlocked || ( listLoot[(int)i].GetComponent<StormTokenPickup>() == null))
			{
				//create new drop
				newLootDropped = Instantiate(listLoot[(int)i]) as GameObject;
				//Random position
				if(fallDeath)
					newLootDropped.transform.position=new Vector3(lastSafePosition.x+Random.Range(0,i),lastSafePosition.y+0.5f,lastSafePosition.z+Random.Range(0,i));
				else
					newLootDropped.transform.position=new Vector3(transform.position.x+Random.Range(0,i),transform.position.y+0.5f,transform.position.z+Random.Range(0,i));
			}
		}
			
		//Call base to drop loot
		base.Die(false);
	}

	public virtual void CleanNavitation()
	{
		//ondie clean the navigation
		pathAgent.CancelActiveRequest();
		// The slot is released only when it holds a GameObject.
		if(enemySlot.enemySlotGO != null)
			Singletons.player.enemySlotManager.CleanEnemySlotByGO(enemySlot.enemySlotGO);
	}
	
	//Swith When Attacking
	public virtual void SwitchToAttack (EnemySlotManager.EnemySlot target)
	{
		//Change the state for Wandering to attack bypassing the agro trigger
		aggroManager.EnableCollision(false);
		// Only this path stores the slot and sets onAggro; SwitchToAttackGO does neither.
		enemySlot=target;
		onAggro=true;
	}

	public virtual void SwitchToAttackGO (GameObject _target)
	{
		//Change the state for Wandering to attack bypassing the agro trigger
		aggroManager.EnableCollision(false);
	}
		
	//When the player is no more in the area of the enemy, switch back to wander
	public virtual void SwitchToWander()
	{
		//Enable the agro trigger again
		aggroManager.EnableCollision(true);
		// The aggro trigger is enabled again above, so OnCollisionAggro can fire anew.
		onAggro=false;
	}

	public void SaveLastSafePosition()
	{
		// Must be called before a fall so fall-death loot lands on solid ground.
		lastSafePosition = transform.position;
	}

	//virtual method to be defined in children+
	public virtual void KnockBack(Vector3 _impactPosition, float _impactForce, bool _isAttracting=false)
	{ }	
}
