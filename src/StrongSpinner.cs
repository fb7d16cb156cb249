/*
 * Controls a heavy spinner enemy that basic attacks cannot hurt and that attacks with either a
 * gust or an explosion it survives. While the player is inside a "ZoneAttack" trigger, Update
 * rolls every timeAttackCoolDown seconds to pick gust, explosion or nothing. The attack timer
 * advances only when none of the state flags (dying, exploding, gusting, charging, knocked back)
 * is set. A gust first charges, turning the model toward the player, then enables the gust
 * collider for timeGustAttack seconds. Starting either attack clears canMove and stops steering;
 * StopExplosion or StopGust sets canMove again and turns steering back on. Knockback sets
 * isBeingKnockBack until GetBack runs half a second later.
 */
using UnityEngine;

public class StrongSpinner : Enemy
{

    // graphics
    public GameObject spinner;

    /// <summary>
    /// Shown while a gust charges and hidden when Gust fires.
    /// </summary>
    public ParticleSystem anticipationFX;

    public StrongSpinnerAnimation animationController;

    // FX
    public AscencionFX headFX;
    public AscencionFX gustFX;
    public Transform headPosition;

    // scripts
    Interaction_Chase scriptChase;
    Interaction_Wander scriptWander;
    SteeringAgentComponent scriptSteering;

    // Private var
    bool isAttacking = false;
    bool isGusting = false;
    bool isCharging = false;
    bool isBeingKnockBack = false;

    /// <summary>
    /// timerGust counts time spent charging a gust; range holds the last attack roll, from 1 to
    /// 100.
    /// </summary>
    float timerGust = 0f;
    int range = 0;

    // Private FX
    private GameObject headFXInstancied;
    private GameObject gustFXInstancied;

    public SelfRotate scriptRotate;

    // Explosion
    public int explosionPercent = 25;
    public float timeBeforeExplosion = 1f;
    public Explosion effectExplosionCollider;
    public Explosion effectGustCollider;
    public int explosionDamage = 35;
    public ParticleSystem explosionFX;
    public ParticleSystem explosionAnticipationFX;
    private bool isExplosing = false;
    private bool hasTryExplosion = false;

    // Gust
    public float chanceOfGusting = 30f;
    public float speedTargetingGust = 0.5f;
    public float timeGustCharging = 1f;
    public float timeGustAttack = 3f;
    public int gustDamage = 20;

    // Mouvements booléens
    private bool canMove = true;

    /// <summary>
    /// Seconds timerAttack must build up, while the enemy is free and in range, before the next
    /// attack roll.
    /// </summary>
    public float timeAttackCoolDown = 2f;

    // Dying anim
    Material[] materials;
    Color[] colors;
    private bool isDying = false;

    //=========================================================================================================================================//
    //=========================================================================================================================================//
    //=========================================================================================================================================//

    protected override void Start()
    {
        // Both the head effect and the gust effect come from the weapon's ascension type, one
        // prefab pair for each of the four types.
        switch(weapon.Ascension.ascensionType)
        {
            case Ascension.ASCENSION_TYPE.NONE:
                headFXInstancied = Instantiate(headFX.normalFX) as GameObject;
                gustFXInstancied = Instantiate(gustFX.normalFX) as GameObject;
                break;
            case Ascension.ASCENSION_TYPE.CRYSTAL:
                headFXInstancied = Instantiate(headFX.crystalFX) as GameObject;
                gustFXInstancied = Instantiate(gustFX.crystalFX) as GameObject;
                break;
            case Ascension.ASCENSION_TYPE.DARKNESS:
                headFXInstancied = Instantiate(headFX.darknessFX) as GameObject;
                gustFXInstancied = Instantiate(gustFX.darknessFX) as GameObject;
                break;
            case Ascension.ASCENSION_TYPE.LIGHT:
                headFXInstancied = Instantiate(headFX.lightFX) as GameObject;
                gustFXInstancied = Instantiate(gustFX.lightFX) as GameObject;
                break;
        }

        headFXInstancied.transform.parent = headPosition.transform;
        headFXInstancied.transform.localPosition = Vector3.zero;
        headFXInstancied.transform.localEulerAngles = Vector3.zero;

        // The gust effect is parented to the model, 3.29 units ahead and slightly down, so it
        // turns with the model while charging; it is stopped until Gust plays it.
        gustFXInstancied.transform.parent = model.transform;
        gustFXInstancied.transform.localPosition = new Vector3(0, -0.2f, 3.29f);
        gustFXInstancied.transform.localEulerAngles = Vector3.zero;
        gustFXInstancied.particleSystem.Stop();

        animationController.SetAnimatedModel(gameObject.transform);
        scriptChase = GetComponent<Interaction_Chase>();
        scriptChase.enabled = false;
        scriptWander = GetComponent<Interaction_Wander>();
        scriptSteering = GetComponent<SteeringAgentComponent>();

        // Each collider carries its own damage; CreateExplosion and Gust enable them.
        effectExplosionCollider.SetDamage(explosionDamage, weapon, true);
        effectGustCollider.SetDamage(gustDamage, weapon, true);

        explosionFX.gameObject.SetActive(false);
        explosionAnticipationFX.gameObject.SetActive(false);
        anticipationFX.gameObject.SetActive(false);

        base.Start();
    }

    public override void Hit(int _damages, BaseWeapon _weapon, CharacterBase.AttackType _hurtReaction, Vector3 _impactPosition, bool _byPassInvincibility = false)
    {
        if (!isExplosing && !isDead)
        {
            // A basic attack bounces the player away and is passed to base.Hit with zero damage. A
            // SPINNER_BUMP gets half-force knockback and no hurt effect. Unlike SmallSpinner,
            // taking damage never rolls an explosion; the explosion comes only from Update's roll.
            switch (_hurtReaction)
            {
                case CharacterBase.AttackType.BASIC_ATTACK:
                    Singletons.player.KnockBack(transform.position, Singletons.player.bigHit.hitForce);
                    _damages = 0;
                    break;
                case CharacterBase.AttackType.SPINNER_ATTACK:
                    KnockBack(_impactPosition, bigHit.hitForce);
                    PlayBigHit(_impactPosition, _weapon);
                    break;
                case CharacterBase.AttackType.STORM_ATTACK:
                    KnockBack(_impactPosition, bigHit.hitForce);
                    PlayBigHit(_impactPosition, _weapon);
                    break;
                case CharacterBase.AttackType.STORM_ATTACK_REVERSE:
                    KnockBack(_impactPosition, bigHit.hitForce, true);
                    PlayBigHit(_impactPosition, _weapon);
                    break;
                case CharacterBase.AttackType.CHARGED_ATTACK:
                    KnockBack(_impactPosition, bigHit.hitForce);
                    PlayBigHit(_impactPosition, _weapon);
                    break;
                case CharacterBase.AttackType.SPINNER_BUMP:
                    KnockBack(_impactPosition, bigHit.hitForce / 2f);
                    break;
            }

            base.Hit(_damages, _weapon, _hurtReaction, _impactPosition, _byPassInvincibility);           
        }
    }

    protected override void Update()
    {
        // The timer runs only while no attack, knockback or death is in progress, so the cooldown
        // always starts again after each of these.
        if (!isDying && !isExplosing && !isGusting && !isCharging && !isBeingKnockBack)
        {
            timerAttack += Time.deltaTime;

            if (isAttacking)
            {
                if (canMove)
                {
                    if (timerAttack >= timeAttackCoolDown)
                    {
                        // The integer range 1 to 101 gives 1 to 100. A roll up to chanceOfGusting
                        // starts a gust and a roll up to explosionPercent plus chanceOfGusting an
                        // explosion; with the defaults 30 and 25, 1 to 30 gusts, 31 to 55 explodes
                        // and 56 to 100 does nothing. The timer resets whatever the outcome.
                        range = Random.Range(1, 101);
                        timerAttack = 0f;

                        if (chanceOfGusting >= range)
                        {
                            scriptSteering.enabled = false;

                            // The target keeps the model's own height, so the first turn toward
                            // the player is horizontal only.
                            model.transform.LookAt(new Vector3(Singletons.player.transform.position.x, model.transform.position.y, Singletons.player.transform.position.z));
                            canMove = false;

                            // isCharging skips the attack block above on later frames and runs the
                            // charge block below; velocity is zeroed so the enemy stands still
                            // while charging.
                            isCharging = true;
                            rigidbody.velocity = Vector3.zero;

                            anticipationFX.gameObject.SetActive(true);

                            animationController.PlayGustAttack();
                        }
                        else if (explosionPercent + chanceOfGusting >= range)
                        {
                            scriptSteering.enabled = false;

                            canMove = false;

                            StartCountDown();
                        }
                    }
                }
            }
        }

        if (isCharging && !isDying)
        {
            // Slerp moves a fraction of speedTargetingGust times deltaTime toward the player each
            // frame; at 0.5 and 50 frames per second that is 1% of the remaining angle, so the aim
            // trails a moving player. This LookRotation includes the height difference.
            model.transform.rotation = Quaternion.Slerp(model.transform.rotation, Quaternion.LookRotation(Singletons.player.transform.position - transform.position, Vector3.up), speedTargetingGust * Time.deltaTime);

            timerGust += Time.deltaTime;

            // After timeGustCharging seconds of charging, 1 by default, the gust fires and the
            // timer resets for the next charge.
            if (timerGust >= timeGustCharging)
            {
                timerGust = 0f;
                isCharging = false;
                Gust();
            }
        }

        // base.Update runs every frame whatever state the flags are in.
        base.Update();
    }

    private void PlaySmallHit(Vector3 _positionEnemy, BaseWeapon _weapon)
    {
        animationController.PlaySmallHurt();

        // The hit effect is placed 3 units from the centre toward the impact and 1.5 units up,
        // twice the SmallSpinner offset.
        Vector3 dirFx = _positionEnemy - transform.position;
        dirFx.Normalize();
        dirFx *= 3f;
        dirFx += transform.position + Vector3.up * 1.5f;

        PlaySmallHitFX(_weapon, dirFx);

        AudioController.Play("EnemySmallHurt");
    }

    private void PlayBigHit(Vector3 _positionEnemy, BaseWeapon _weapon)
    {
        animationController.PlayBigHurt();

        // Same placement as PlaySmallHit, with the big hit effect and sound.
        Vector3 dirFx = _positionEnemy - transform.position;
        dirFx.Normalize();
        dirFx *= 3f;
        dirFx += transform.position + Vector3.up * 1.5f;

        PlayBigHitFX(_weapon, dirFx);

        AudioController.Play("EnemyBigHurt");
    }

    public override void SwitchToAttack(EnemySlotManager.EnemySlot target)
    {
        if (!isDying)
        {
            // A dying enemy ignores AI switches; wandering stops and navigation is cleared before
            // chasing starts.
            scriptWander.enabled = false;
            CleanNavitation();

            scriptChase.enabled = true;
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
            // Chase is disabled and navigation cleared before wandering resumes, so the two
            // behaviours never overlap.
            scriptChase.enabled = false;
            CleanNavitation();

            scriptWander.enabled = true;
            scriptWander.ResetWandering();

            base.SwitchToWander();
        }
    }

    protected override void Die(bool fallDeath = false)
    {
        // isDying stops the attack logic in Update and blocks the AI switches and knockbacks. The
        // spinning motion is stopped and set to a fixed local angle so the death animation starts
        // from a known pose.
        isDying = true;
        scriptChase.enabled = false;
        scriptWander.enabled = false;
        scriptSteering.enabled = false;
        CleanNavitation();

        scriptRotate.enabled = false;

        scriptRotate.transform.localEulerAngles = new Vector3(0, 3.05f, 0);
        Vector3 tempLocalEuler = model.transform.localEulerAngles;

        // The model's rotation is reset and the object turned toward the player before the death
        // animation, as in SmallSpinner.
        model.transform.localEulerAngles = new Vector3(0, 0, 0);

        gameObject.transform.LookAt(Singletons.player.transform);

        animationController.PlayDeath();

        enemySlot.occupied = false;

        scriptChase.enabled = false;

        base.Die(fallDeath);
        // The object is destroyed one second after death.
        Invoke("DestroyModel", 1f);
    }

    void DestroyModel()
    {
        Destroy(this.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        // Entering the zone stops steering and lets Update roll attacks.
        if (other.tag == "ZoneAttack")
        {
            scriptSteering.enabled = false;
            isAttacking = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "ZoneAttack")
        {
            // On leaving, steering resumes only if no attack or knockback is still holding it off;
            // otherwise StopExplosion, StopGust or GetBack restores it.
            if (canMove && !isBeingKnockBack)
            {
                scriptSteering.enabled = true;
            }

            isAttacking = false;
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (!isExplosing && other.gameObject.tag == "Player")
        {
            // Contact deals attackDamage as a BIG_SPINNER_BUMP; unlike SmallSpinner, the enemy
            // does not bounce off the player.
            Singletons.player.Hit(attackDamage, weapon, AttackType.BIG_SPINNER_BUMP, transform.position);
        }
    }

    public override void KnockBack(Vector3 _impactPosition, float _impactForce, bool _isAttracting = false)
    {
        // Knockback is ignored while exploding or gusting, so these attacks cannot be interrupted.
        if (!isExplosing && !isGusting)
        {
            if (!isDying)
            {
                GetComponent<SteeringAgentComponent>().enabled = false;
                pathAgent.CancelActiveRequest();

                Vector3 dir;

                if (!_isAttracting)
                {
                    dir = transform.position - _impactPosition;
                }
                else
                {
                    dir = _impactPosition - transform.position;
                }
                dir.Normalize();

                // Speed is twice the force along the unit direction; a force of 5 gives 10.
                rigidbody.velocity = dir * _impactForce * 2f;
                // isBeingKnockBack pauses Update's attack logic until GetBack runs half a second
                // later.
                isBeingKnockBack = true;
                Invoke("GetBack", .5f);
            }
        }
    }

    private void GetBack()
    {
        if (!isDying)
        {
            isBeingKnockBack = false;

            // Steering resumes only if no attack has started in the meantime; StopExplosion and
            // StopGust restore it themselves.
            if (!isExplosing && !isGusting)
            {
                GetComponent<SteeringAgentComponent>().enabled = true;
                scriptChase.ResetRequest();
            }
        }
    }

    #region Explosion
    void StartCountDown()
    {
        // isExplosing pauses Update's rolls and blocks Hit and KnockBack until StopExplosion. The
        // anticipation effect stops 0.2 seconds before the blast, at 0.8 seconds with the default.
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
        AudioController.Play("StrongSpinnerExplosion");

        // Unlike SmallSpinner, the model stays visible and the enemy survives its own explosion.
        explosionFX.gameObject.SetActive(true);
        effectExplosionCollider.collider.enabled = true;
        pathAgent.CancelActiveRequest();

        // The effects are hidden 0.5 seconds after the blast; the collider stays enabled until
        // StopExplosion, 1 second after the blast, which also restores movement.
        Invoke("DesactivateExplosionCollider", .5f);
        Invoke("StopExplosion", 1f);
    }

    void DesactivateExplosionCollider()
    {
        explosionFX.gameObject.SetActive(false);
        explosionAnticipationFX.gameObject.SetActive(false);
    }

    void StopExplosion()
    {
        effectExplosionCollider.collider.enabled = false;
        scriptSteering.enabled = true;
        canMove = true;
        isExplosing = false;
    }
    #endregion

    #region Gust
    void Gust()
    {
        AudioController.Play("StrongSpinnerGust");
        gustFXInstancied.particleSystem.Play();
        anticipationFX.gameObject.SetActive(false);

        // isGusting blocks Update and KnockBack while the gust collider is active, timeGustAttack
        // seconds, 3 by default.
        isGusting = true;
        effectGustCollider.collider.enabled = true;
        pathAgent.CancelActiveRequest();

        Invoke("StopGust", timeGustAttack);
    }

    void StopGust()
    {
        gustFXInstancied.particleSystem.Stop();

        // Clearing isGusting and setting canMove again restores movement. The timer was reset at
        // the roll and did not advance during the charge or the gust, so a full cooldown must pass
        // before the next roll.
        isGusting = false;
        effectGustCollider.collider.enabled = false;
        scriptSteering.enabled = true;
        canMove = true;

        animationController.StopGustAttack();
    }
    #endregion
}
