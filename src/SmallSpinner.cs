/*
 * Controls a small spinner enemy that chases or wanders, reacts to hits with knockback, and may
 * blow itself up once it drops below a third of its health. Start picks a head effect from the
 * weapon's ascension type, caches the chase, wander and steering components, and arms the
 * explosion collider. Hit rolls the explosion chance at most once; from the start of the
 * countdown, isExplosing makes Hit, KnockBack and contact damage do nothing. A knockback turns
 * steering off and GetBack turns it back on half a second later. Die and CreateExplosion each
 * destroy the object one second after they run.
 */
using UnityEngine;

public class SmallSpinner : Enemy
{
    // Graphics
    public GameObject spinner;

    public LittleSpinnerAnimation animationController;

    // FX
    public AscencionFX headFX;
    public Transform headPosition;

    // scripts
    Interaction_Chase scriptChase;
    Interaction_Wander scriptWander;
    SteeringAgentComponent scriptSteering;

    // private FX
    private GameObject headFXInstancied;

    // Explosion
    public int explosionPercent = 25;
    public float timeBeforeExplosion = 1f;
    public Explosion effectCollider;
    public int explosionDamage = 30;
    public ParticleSystem explosionFX;
    public ParticleSystem explosionAnticipationFX;
    private bool isExplosing = false;
    private bool hasTryExplosion = false;

    // Dying anim
    Material[] materials;
    Color[] colors;
    private bool isDying = false;

    //=========================================================================================================================================//
    //=========================================================================================================================================//
    //=========================================================================================================================================//

    protected override void Start()
    {
        // Each of the four ascension types maps to its prefab in headFX; the parenting lines after
        // the switch expect one of these cases to have matched.
        switch (weapon.Ascension.ascensionType)
        {
            case Ascension.ASCENSION_TYPE.NONE:
                headFXInstancied = Instantiate(headFX.normalFX) as GameObject;
                break;
            case Ascension.ASCENSION_TYPE.CRYSTAL:
                headFXInstancied = Instantiate(headFX.crystalFX) as GameObject;
                break;
            case Ascension.ASCENSION_TYPE.DARKNESS:
                headFXInstancied = Instantiate(headFX.darknessFX) as GameObject;
                break;
            case Ascension.ASCENSION_TYPE.LIGHT:
                headFXInstancied = Instantiate(headFX.lightFX) as GameObject;
                break;
        }

        // Parenting under headPosition with zero local position and rotation keeps the effect
        // fixed on the head as the enemy moves.
        headFXInstancied.transform.parent = headPosition.transform;
        headFXInstancied.transform.localPosition = Vector3.zero;
        headFXInstancied.transform.localEulerAngles = Vector3.zero;

        animationController.SetAnimatedModel(sModel.transform);
        scriptChase = GetComponent<Interaction_Chase>();
        scriptSteering = GetComponent<SteeringAgentComponent>();
        // Chase starts disabled; SwitchToAttack and SwitchToAttackGO are what turn it on.
        scriptChase.enabled = false;
        scriptWander = GetComponent<Interaction_Wander>();

        // The collider gets its damage and weapon here; CreateExplosion enables it for half a
        // second.
        effectCollider.SetDamage(explosionDamage, weapon, true);
        // Both explosion effects stay hidden until StartCountDowm and CreateExplosion activate
        // them.
        explosionFX.gameObject.SetActive(false);
        explosionAnticipationFX.gameObject.SetActive(false);

        base.Start();
    }

    public override void Hit(int _damages, BaseWeapon _weapon, CharacterBase.AttackType _hurtReaction, Vector3 _impactPosition, bool _byPassInvincibility = false)
    {
        // Hits during the countdown or after death have no effect at all: no damage, no roll and
        // no hurt reaction.
        if (!isExplosing && !isDead)
        {
            base.Hit(_damages, _weapon, _hurtReaction, _impactPosition, _byPassInvincibility);

            // With maxHealth 100 the roll happens once health is under 33.33; hasTryExplosion is
            // set whether the roll succeeds or not, so each enemy rolls at most once.
            if (currentHealth < maxHealth / 3f)
            {
                if (!hasTryExplosion && !isDying)
                {
                    // Integer Random.Range excludes its upper bound, so rand is 0 to 99; with the
                    // default explosionPercent of 25, the values 0 to 24 start the countdown, a 25
                    // in 100 chance.
                    int rand = Random.Range(0, 100);

                    if (rand < explosionPercent)
                    {
                        StartCountDowm();
                    }

                    hasTryExplosion = true;
                }
            }

            // Checked again because the roll above may have just started the countdown, and then
            // no knockback or hurt reaction plays.
            if (!isExplosing)
            {
                // Basic attacks get the small reaction and every heavier attack the big one; the
                // reverse storm passes true so the enemy is pulled toward the impact point instead
                // of pushed away. Any other attack type gets no reaction.
                switch (_hurtReaction)
                {
                    case AttackType.BASIC_ATTACK:
                        KnockBack(_impactPosition, smallHit.hitForce);
                        PlaySmallHit(_impactPosition, _weapon);
                        break;
                    case AttackType.CHARGED_ATTACK:
                        KnockBack(_impactPosition, bigHit.hitForce);
                        PlayBigHit(_impactPosition, _weapon);
                        break;
                    case AttackType.SPINNER_ATTACK:
                        KnockBack(_impactPosition, bigHit.hitForce);
                        PlayBigHit(_impactPosition, _weapon);
                        break;
                    case AttackType.STORM_ATTACK:
                        KnockBack(_impactPosition, bigHit.hitForce);
                        PlayBigHit(_impactPosition, _weapon);
                        break;
                    case AttackType.STORM_ATTACK_REVERSE:
                        KnockBack(_impactPosition, bigHit.hitForce, true);
                        PlayBigHit(_impactPosition, _weapon);
                        break;
                }
            }
        }
    }

    private void PlaySmallHit(Vector3 _positionEnemy, BaseWeapon _weapon)
    {
        // The effect is placed 1.5 units from the centre toward the impact point and 1.5 units up;
        // an impact at (4,0,0) on an enemy at the origin gives (1.5,1.5,0). If the impact point
        // equals the position, Normalize returns zero and the effect sits straight above.
        Vector3 dirFx = _positionEnemy - transform.position;
        dirFx.Normalize();
        dirFx *= 1.5f;
        dirFx += transform.position + Vector3.up * 1.5f;

        PlaySmallHitFX(_weapon, dirFx);

        AudioController.Play("EnemySmallHurt");

        animationController.PlaySmallHurt();
    }

    /// <summary>
    /// Uses the same effect placement as PlaySmallHit, with the big hit effect, sound and hurt
    /// animation.
    /// </summary>
    private void PlayBigHit(Vector3 _positionEnemy, BaseWeapon _weapon)
    {
        Vector3 dirFx = _positionEnemy - transform.position;
        dirFx.Normalize();
        dirFx *= 1.5f;
        dirFx += transform.position + Vector3.up * 1.5f;

        PlayBigHitFX(_weapon, dirFx);

        AudioController.Play("EnemyBigHurt");

        animationController.PlayBigHurt();
    }

    public override void SwitchToAttack(EnemySlotManager.EnemySlot target)
    {
        // A dying enemy ignores AI switches. Wandering is stopped and navigation cleared before
        // chase is enabled, so the two behaviours never run together.
        if (!isDying)
        {
            scriptWander.enabled = false;
            CleanNavitation();

            scriptChase.enabled = true;
            // The slot overload always chases the player; SwitchToAttackGO below chases whatever
            // object it is given.
            scriptChase.m_chaseObject = Singletons.player.gameObject;

            base.SwitchToAttack(target);
        }
    }

    public override void SwitchToAttackGO(GameObject _target)
    {
        if (!isDying)
        {
            scriptWander.enabled = false;
            CleanNavitation();

            scriptChase.enabled = true;
            scriptChase.m_chaseObject = _target;

            base.SwitchToAttackGO(_target);
        }
    }

    public override void SwitchToWander()
    {
        if (!isDying)
        {
            scriptChase.enabled = false;
            CleanNavitation();

            scriptWander.enabled = true;
            scriptWander.ResetWandering();

            base.SwitchToWander();
        }
    }

    protected override void Die(bool fallDeath = false)
    {
        // isDying is set first so that the guards in the AI switches, KnockBack, GetBack, the
        // explosion roll and contact damage all see it. All movement components are stopped and
        // velocity zeroed so the body stays still for the death animation.
        isDying = true;
        scriptChase.enabled = false;
        scriptWander.enabled = false;
        scriptSteering.enabled = false;
        CleanNavitation();
        rigidbody.velocity = Vector3.zero;

        // The model's local rotation is reset and the whole object turned to face the player
        // before the death animation plays.
        model.transform.localEulerAngles = new Vector3(0, 0, 0);

        gameObject.transform.LookAt(Singletons.player.transform);

        headFXInstancied.particleSystem.Stop();

        animationController.PlayDeath();

        // Frees the enemy slot this spinner held.
        enemySlot.occupied = false;

        scriptChase.enabled = false;

        base.Die(fallDeath);
        // The object is destroyed one second after death, which gives the death animation time to
        // play.
        Invoke("DestroyModel", 1f);
    }

    void DestroyModel()
    {
        Destroy(this.gameObject);
    }

    void OnCollisionEnter(Collision other)
    {
        if (!isExplosing && other.gameObject.tag == "Player" && !isDying)
        {
            // Contact with the player deals attackDamage as a SPINNER_BUMP, and the spinner
            // bounces off the player unless the player is charging.
            Singletons.player.Hit(attackDamage, weapon, AttackType.SPINNER_BUMP, transform.position);

            if(!Singletons.player.isInCharge)
                KnockBack(Singletons.player.transform.position, bigHit.hitForce);
        }
    }

    public override void KnockBack(Vector3 _impactPosition, float _impactForce, bool _isAttracting = false)
    {
        if (!isExplosing)
        {
            if (!isDying)
            {
                // Steering is disabled and the path request cancelled so the velocity set below
                // moves the body for half a second until GetBack turns steering back on.
                GetComponent<SteeringAgentComponent>().enabled = false;
                pathAgent.CancelActiveRequest();

                Vector3 dir;

                if (!_isAttracting)
                {
                    // The enemy is pushed away from the impact, or pulled toward it when
                    // attracting. Speed is twice the force: a hitForce of 5 gives a velocity of 10
                    // along the unit direction.
                    dir = transform.position - _impactPosition;
                }
                else
                {
                    dir = _impactPosition - transform.position;
                }
                dir.Normalize();

                rigidbody.velocity = dir * _impactForce * 2f;
                Invoke("GetBack", .5f);
            }
        }
    }

    private void GetBack()
    {
        // Steering is not restored after death, so a knockback scheduled before Die cannot restart
        // movement.
        if (!isDying)
        {
            scriptSteering.enabled = true;
            scriptChase.ResetRequest();
        }
    }

    void StartCountDowm()
    {
        // CreateExplosion runs after timeBeforeExplosion, and the anticipation effect stops 0.2
        // seconds earlier; with the default of 1 second that is at 0.8 seconds.
        isExplosing = true;
        Invoke("CreateExplosion", timeBeforeExplosion);
        Invoke("StopAnticipation", timeBeforeExplosion - .2f);

        explosionAnticipationFX.gameObject.SetActive(true);
    }

    void StopAnticipation()
    {
        explosionAnticipationFX.Stop();
    }

    void CreateExplosion()
    {
        AudioController.Play("SpinnerExplosion");

        // Enabling the collider lets the Explosion component deal its damage. Hiding the model and
        // spinner and stopping steering leaves only the blast effect visible.
        explosionFX.gameObject.SetActive(true);
        effectCollider.collider.enabled = true;
        model.SetActive(false);

        spinner.SetActive(false);
        GetComponent<SteeringAgentComponent>().enabled = false;
        pathAgent.CancelActiveRequest();

        // The collider stays active for 0.5 seconds, and the object is destroyed 1 second after
        // the blast.
        Invoke("DesactivateExplosionCollider", .5f);
        Invoke("DestroyModel", 1f);
    }

    void DesactivateExplosionCollider()
    {
        effectCollider.collider.enabled = false;
        // base.Die calls the Enemy version directly, so the steps in this class's Die override do
        // not run here; CreateExplosion has already scheduled DestroyModel.
        base.Die();
    }
}
