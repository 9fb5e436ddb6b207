/*
 * Shows an appearance effect for 0.5 s, then spawns Resources/Monster/<ID>, sets its Enemy's ID
 * and path before that Enemy's Start reads them, and adds it to GamePlayManager.arrEnemies.
 */
using UnityEngine;

public class EnemyEffectAppear : MonoBehaviour
{
    #region Variables

    public string ID;
    public float path;

    #endregion

    #region Methods

    // Use this for initialization
    void Start()
    {
        Invoke("Appear", 0.5f);
    }

    void Appear()
    {
        GameObject monsterLoad = Resources.Load("Monster/" + ID) as GameObject;
        GameObject o = (GameObject)Instantiate(monsterLoad, transform.position, monsterLoad.transform.rotation);
        o.GetComponent<Enemy>().ID = ID;
        o.GetComponent<Enemy>().path = path;
        GamePlayManager.arrEnemies.Add(o);
        Destroy(gameObject);
    }

    #endregion
}
