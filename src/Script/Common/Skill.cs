/*
 * Moves a tower's projectile or skill object and applies its damage and status effects. A
 * multi-hit shot (hasMulti) flies to target, deals damage on arrival, then jumps to an enemy
 * within 200 units it has not chased yet. A homing shot (isFollow) moves toward target and hits
 * within 0.2 units, while OnTriggerEnter2D hits whatever the collider touches. Enemies lose
 * mDamage halved, or divided by 2.35 once either unlock counter reaches 6. Props always take half
 * through HurtDamage. When a Spine animation is present, its "attack" event enables the collider
 * and a matching complete event removes the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skill : MonoBehaviour
{
    #region Variables

    public int mID;
    public float mDamagePer, mBuffTime, mBuffType, mBufferEffect, mDamageRange;
    public string mCriticalPer, mCriticalDamage, mBulletSpeed;
    public bool hasEffect, hasDestroy, hasBack, hasSlow, hasStun, hasMulti, hasBurning;
    public Transform mTarget;
    public GameObject explosion, frezze, _burning, stunOb;
    public GameObject target;
    public float speedBullet = 800f;
    /// <summary>
    /// Base damage that every hit divides: by 2 or 2.35 for enemies, always by 2 for props.
    /// </summary>
    public float mDamage;
    /// <summary>
    /// Enemies this multi-hit shot has already chased; a jump never picks one listed here.
    /// </summary>
    List<GameObject> arrTarget;
    public bool isFollow;
    /// <summary>
    /// Stun length in seconds; 0 means the default of 1.
    /// </summary>
    public float timeStun;
    /// <summary>
    /// Jumps left for a multi-hit shot; Start sets it to 4.
    /// </summary>
    int indexMulti;
    /// <summary>
    /// Set only when a SkeletonAnimation is on the object; its events drive ActiveSkill and
    /// CompleteSkill.
    /// </summary>
    SkeletonAnimation anim;

    #endregion

    #region Methods


    // Use this for initialization
    void Start()
    {
        // Caps the object's life at 2.5 seconds whatever path it takes, so a shot that never
        // arrives still goes away.
        Destroy(gameObject, 2.5f);
        arrTarget = new List<GameObject>();
        indexMulti = 4;
        // Projectiles without a Spine animation skip the event hookup entirely.
        if(GetComponent<SkeletonAnimation>()!= null)
        {
            anim = GetComponent<SkeletonAnimation>();
            anim.state.Event += ActiveSkill;
            anim.state.Complete += CompleteSkill;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // The multi-hit and homing blocks are separate ifs, so a shot with both flags runs both
        // each frame.
        if(hasMulti)
        {
            // Keeps flying while more than 5 units away, at a fixed 800 units per second rather
            // than speedBullet; inside 5 units the hit branch below runs.
            if(target != null && Vector3.Distance(transform.position, target.transform.position) > 5)
            {
                Vector3 dir = target.transform.position;
                dir = dir - transform.position;

                // Atan2 gives the heading from +x; subtracting 90 turns the sprite's up axis
                // toward the target, e.g. a target straight to the right gives -90.
                float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90;
                transform.position = Vector3.MoveTowards(transform.position, target.transform.position, Time.deltaTime * 800);
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                // Records the current target once, so the jump search below never returns to it.
                bool isWith = true;
                {
                    foreach(GameObject ob in arrTarget)
                    {
                        if(ob == target)
                        {
                            isWith = false;
                        }
                    }
                }
                if(isWith == true)
                {
                    arrTarget.Add(target);
                }
            }
            else
            {
                if (target != null)
                {
                    if (target.GetComponent<Enemy>() != null)
                    {
                        // Either counter reaching 6 switches the divisor from 2 to 2.35, e.g.
                        // mDamage 100 deals 50 or about 42.6.
                        if (SelectMapController.levelUnlock < 6 && SelectMapController.levelUnlockHard < 6)
                        {
                            target.GetComponent<Enemy>().hp -= mDamage / 2;
                        }
                        else
                        {
                            target.GetComponent<Enemy>().hp -= mDamage / 2.35f;
                        }
                    }
                    if (target.GetComponent<PropMap>() != null)
                    {
                        target.GetComponent<PropMap>().HurtDamage(mDamage/2);
                    }

                    // The old target shows whether the search found a new one; if not, or if the
                    // last jump was used, the shot is destroyed.
                    GameObject selected = target;
                    // Candidates come from GamePlayManager.arrEnemies and must be within 200 units
                    // of the shot; destroyed entries are skipped.
                    foreach (GameObject ob in GamePlayManager.arrEnemies)
                    {
                        if(ob!= null)
                        {
                            if(Vector3.Distance(ob.transform.position,gameObject.transform.position) <200)
                            {
                                // ob must differ from the current target and from every enemy in
                                // arrTarget; the first match wins and uses one jump.
                                if(target!= null && target!=ob)
                                {
                                    bool isWith = true;
                                    foreach (GameObject tg in arrTarget)
                                    {
                                        if (tg == ob)
                                        {
                                            isWith = false;
                                        }
                                    }
                                    if(isWith == true)
                                    {
                                        target = ob;
                                        indexMulti--;
                                        break;
                                    }
                                }
                               

                            }
                        }
                    }
                    // With indexMulti starting at 4 the run is hit, jump to 3, hit, jump to 2,
                    // hit, jump to 1, hit, jump to 0 and destroy, so at most four enemies are
                    // damaged.
                    if (selected == target || indexMulti == 0)
                    {
                        Destroy(gameObject);
                    }
                }
                else
                {
                    // With target null, the target != null test inside never passes, selected
                    // stays null like target, and the check below destroys the shot.
                    GameObject selected = target;
                    foreach (GameObject ob in GamePlayManager.arrEnemies)
                    {
                        if (ob != null)
                        {
                            if (Vector3.Distance(ob.transform.position, gameObject.transform.position) < 200)
                            {
                                if (target != null && target != ob)
                                {
                                    bool isWith = true;
                                    foreach (GameObject tg in arrTarget)
                                    {
                                        if (tg == ob)
                                        {
                                            isWith = false;
                                        }
                                    }
                                    if (isWith == true)
                                    {
                                        target = ob;
                                        indexMulti--;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (selected == target || indexMulti == 0)
                    {
                        Destroy(gameObject);
                    }
                }
            }
        }
        if(isFollow)
        {
            {

                // A homing shot whose target is gone is destroyed in the else branch.
                if (target != null)
                {
                    transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speedBullet * Time.deltaTime);

                    // Within 0.2 units counts as a hit; without hasDestroy the shot stays and hits
                    // again on each later frame it is this close.
                    if (Vector3.Distance(transform.position, target.transform.position) < 0.2f)
                    {
                        // Props take half damage through HurtDamage, which also shows their health
                        // bar.
                        if (target.CompareTag("Props"))
                        {
                            target.GetComponent<PropMap>().HurtDamage(mDamage/2);
                            if (hasDestroy)
                            {
                                Destroy(gameObject);
                            }
                        }
                        if (target.CompareTag("Enemy"))
                        {
                            if (SelectMapController.levelUnlock < 6 && SelectMapController.levelUnlockHard < 6)
                            {
                                target.GetComponent<Enemy>().hp -= mDamage / 2;
                            }
                            else
                            {
                                target.GetComponent<Enemy>().hp -= mDamage / 2.35f;
                            }
                            if (hasEffect)
                            {
                                // Visual effects are skipped in boss and endless maps, but the
                                // slow and burn below still apply there.
                                if (!SelectMapController.isBoss && !SelectMapController.isEndless)
                                {
                                    GameObject explosionIns = Instantiate(explosion, target.transform.position, transform.rotation) as GameObject;
                                    Destroy(explosionIns, 1);
                                    explosionIns.transform.parent = target.transform;
                                }
                            }
                            if (hasSlow)
                            {
                                if(!SelectMapController.isBoss && !SelectMapController.isEndless)
                                {
                                    GameObject frezzeIns = Instantiate(frezze, target.transform.position, frezze.transform.rotation) as GameObject;
                                    frezzeIns.transform.parent = target.transform;
                                    Destroy(frezzeIns, 2);
                                }
                               
                                target.GetComponent<Enemy>().slowEnemy(2f);
                            }
                            if (hasBurning)
                            {
                                if (!SelectMapController.isBoss && !SelectMapController.isEndless)
                                {
                                    GameObject burningIns = Instantiate(_burning, target.transform.position, _burning.transform.rotation) as GameObject;
                                    burningIns.transform.parent = target.transform;
                                    Destroy(burningIns, 3);
                                }
                                target.GetComponent<Enemy>().BurnEnemy(2f);
                            }
                            if (hasBack)
                            {
                                target.GetComponent<Enemy>().backEnemy(0.3f);
                            }
                            if (hasStun)
                            {
                                // Unlike slow and burn, the whole stun is skipped in boss and
                                // endless maps, not only its icon.
                                if (!SelectMapController.isBoss && !SelectMapController.isEndless)
                                {
                                    // The stun icon sits 60 units above the enemy and is parented
                                    // to it so it follows.
                                    GameObject st = Instantiate(stunOb, new Vector3(target.transform.position.x, target.transform.position.y + 60, target.transform.position.z), stunOb.transform.rotation) as GameObject;
                                    st.transform.parent = target.transform;
                                    // A timeStun of 0 falls back to a one-second stun; otherwise
                                    // the icon's lifetime and the stun length both equal timeStun.
                                    if(timeStun == 0)
                                    {
                                        Destroy(st, 1f);
                                        target.GetComponent<Enemy>().StunEnemy(1);
                                    }
                                    else
                                    {
                                        Destroy(st, timeStun);
                                        target.GetComponent<Enemy>().StunEnemy(timeStun);
                                    }
                                }
                            }
                            if (hasDestroy)
                            {
                                Destroy(gameObject);
                            }
                        }
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Runs on any trigger contact, whatever hasMulti or isFollow say, so a shot with a trigger
    /// collider can also damage what it touches on the way.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        
        if (collider.CompareTag("Enemy"))
        {
            if (SelectMapController.levelUnlock < 6 && SelectMapController.levelUnlockHard < 6)
            {
                collider.GetComponent<Enemy>().hp -= mDamage / 2;
            }
            else
            {
                collider.GetComponent<Enemy>().hp -= mDamage / 2.35f;
            }
            if (hasEffect)
            {
                if (!SelectMapController.isBoss && !SelectMapController.isEndless)
                {
                    GameObject explosionIns = Instantiate(explosion, collider.transform.position, transform.rotation) as GameObject;
                    Destroy(explosionIns, 1);
                    explosionIns.transform.parent = collider.transform;
                }
            }
            if (hasSlow)
            {
                if (!SelectMapController.isBoss && !SelectMapController.isEndless)
                {
                    GameObject frezzeIns = Instantiate(frezze, collider.transform.position, frezze.transform.rotation) as GameObject;
                    frezzeIns.transform.parent = collider.transform;
                    Destroy(frezzeIns, 2);
                }
               
                collider.GetComponent<Enemy>().slowEnemy(2f);
            }
            
            if (hasBack)
            {
                collider.GetComponent<Enemy>().backEnemy(0.3f);
            }
            if (hasStun)
            {
                if (!SelectMapController.isBoss && !SelectMapController.isEndless)
                {
                    GameObject st = Instantiate(stunOb, new Vector3(collider.transform.position.x, collider.transform.position.y + 60, collider.transform.position.z), stunOb.transform.rotation) as GameObject;
                    st.transform.parent = collider.transform;
                    if(timeStun ==0)
                    {
                        Destroy(st, 1f);
                        collider.GetComponent<Enemy>().StunEnemy(1);
                    }
                    else
                    {
                        Destroy(st, timeStun);
                        collider.GetComponent<Enemy>().StunEnemy(timeStun);
                    }
                    
                }
                
            }
            // Destroy takes effect after the current frame, so the burning block below still runs
            // for this hit.
            if (hasDestroy)
            {
                Destroy(this.gameObject);
            }
            if(hasBurning)
            {
                if (!SelectMapController.isBoss && !SelectMapController.isEndless)
                {
                    GameObject burningIns = Instantiate(_burning, collider.gameObject.transform.position, _burning.transform.rotation) as GameObject;
                    burningIns.transform.parent = collider.gameObject.transform;
                    Destroy(burningIns, 3);
                }
                collider.gameObject.GetComponent<Enemy>().BurnEnemy(2f);
            }
        }
        // Props hit by the collider also take half damage, and the shot is removed only if
        // hasDestroy is set.
        if (collider.CompareTag("Props"))
        {
            collider.GetComponent<PropMap>().HurtDamage(mDamage/2);
            if (hasDestroy)
            {
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Matches the Spine event by its string form; on "attack" it plays the sound and turns on the
    /// BoxCollider2D so trigger hits can register from then on.
    /// </summary>
    void ActiveSkill (Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "attack")
        {
            AudioController.Play("NVM_attack");
            
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    /// <summary>
    /// Removes the object when the state's string form equals "animation".
    /// </summary>
    void CompleteSkill (Spine.AnimationState state, int trackIndex, int count)
    {
        if (state.ToString() =="animation")
        {
            Destroy(gameObject);
        }
    }
    #endregion
}
