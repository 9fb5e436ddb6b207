/*
 * Gives a destructible map prop health, a temporary health bar and a gold payout. Start tags the
 * object "Props" and reads its maximum health from SettingGame by type. HurtDamage subtracts
 * damage and creates or refreshes a bar that is removed one second after the last hit. Once health
 * is zero or below, Update spawns a gold label and adds the type's gold to GamePlayManager.golds.
 * If heroesInvisible is set, it also spawns a tower with levelSkin, then destroys the prop.
 */
using UnityEngine;

public class PropMap : MonoBehaviour
{
    #region Variables

    public GameObject healthBar;
    public GameObject GoldInceament;
    public float health;
    private float healthMax;
    GameObject healthBarIns;
    public int type;
    public int levelSkin; // Skin level towerInvisible
    public GameObject heroesInvisible;
    public Transform posIns;
    #endregion

    #region Methods

    // Use this for initialization
    void Start()
    {
        // Skill shots check this tag and call HurtDamage on props, instead of lowering Enemy hp.
        this.gameObject.tag = "Props";
        healthMax = SettingGame.healthProps[type];
        health = healthMax;
    }

    // Update is called once per frame
    void Update()
    {
        if(health <= 0)
        {
            //destroy and add gold
            var goldheapIns = Instantiate(Resources.Load("Effect/GoldIncrease") as GameObject, transform.position, transform.rotation) as GameObject;
            goldheapIns.GetComponent<GoldIncreament>().gold = (int)SettingGame.goldProps[type];
            GamePlayManager.golds += (int)SettingGame.goldProps[type];
            if(heroesInvisible != null)
            {
                if(posIns !=null)
                {
                    // Spawns 20 units below posIns; z adds y/250 so z grows with height, e.g. y =
                    // 500 adds 2 to the prefab's z.
                    GameObject towerInsInvisible = Instantiate(heroesInvisible, new Vector3(posIns.position.x, posIns.position.y - 20f, heroesInvisible.transform.position.z + posIns.transform.position.y/ 250),heroesInvisible.transform.rotation) as GameObject;
                    towerInsInvisible.GetComponent<Tower>().currentSkin = levelSkin;
                }
                else
                {
                    GameObject towerInsInvisible = Instantiate(heroesInvisible, new Vector3(transform.position.x, transform.position.y - 25, heroesInvisible.transform.position.z + transform.position.y/250), heroesInvisible.transform.rotation) as GameObject;
                    towerInsInvisible.GetComponent<Tower>().currentSkin = levelSkin;
                }
            }

            Destroy(this.gameObject);
        }
        else if(healthBarIns != null)
        {
        }	
    }
    public void HurtDamage(float damage)
    {
        health -= damage;
        if(healthBarIns == null)
        {
            healthBarIns = Instantiate(healthBar, new Vector3(transform.position.x, transform.position.y + 10, transform.position.z), transform.rotation) as GameObject;
            healthBarIns.transform.parent = this.gameObject.transform;
            // The rect's x is health/healthMax - 1: full health gives 0, and 30 of 120 gives
            // -0.75.
            healthBarIns.transform.GetChild(0).GetComponent<tk2dClippedSprite>().ClipRect = new Rect(health / healthMax - 1, 0, 1, 1);
        }
        else
        {
            healthBarIns.transform.GetChild(0).GetComponent<tk2dClippedSprite>().ClipRect = new Rect(health / healthMax - 1, 0, 1, 1);
        }
        // Cancelling first restarts the one-second timer on every hit, so the bar goes only after
        // a second without damage.
        CancelInvoke("DeActive");
        Invoke("DeActive", 1);
    }
    void DeActive()
    {
        Destroy(healthBarIns);
    }
    #endregion
}
