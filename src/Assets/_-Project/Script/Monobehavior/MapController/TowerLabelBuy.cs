/*
 * Start spawns a tower prefab for each nonzero entry of SelectMapController.arrSelectHeroes and
 * parents each one under this object. Hero slot i maps to prefab i - 1 below 10 and to i - 2 from
 * 10 on, so slots 3 and 12 give prefabs 2 and 10. The nth spawned tower takes the position and
 * rotation of arrLocalTower[n], so arrLocalTower needs at least as many entries as there are
 * selected heroes.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerLabelBuy : MonoBehaviour
{
    public GameObject[] arrSelectTower;
    public int type = 0;
    public GameObject[] arrLocalTower;
    List<int> listArrSelect = new List<int>();
    void Start()
    {
        for (int i = 0; i < SelectMapController.arrSelectHeroes.Length; i++)
        {
            if (SelectMapController.arrSelectHeroes[i] != 0)
            {
                if (i < 10)
                    listArrSelect.Add(i - 1);
                else
                    listArrSelect.Add(i - 2);
            }
        }

        for (int i = 0; i < listArrSelect.Count; i++)
        {
            GameObject newTower = (GameObject)Instantiate(arrSelectTower[listArrSelect[i]], arrLocalTower[i].transform.position, arrLocalTower[i].transform.rotation);
            newTower.transform.parent = gameObject.transform;
        }
        switch (type)
        {
            case 1:
                break;
            case 2:

                break;
            case 3:

                break;
            case 4:

                break;
            case 5:

                break;
        }
    }

    void Update()
    {

    }
}
