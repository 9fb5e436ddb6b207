using UnityEngine;

public class SelectBuyTower : MonoBehaviour
{
    #region Variables
    public int type;


    #endregion

    #region Methods

    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns null if no active object is named TowerManager, which leaves the
        // button without a target.
        gameObject.GetComponent<tk2dButton>().targetObject = GameObject.Find("TowerManager");
    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion
}
