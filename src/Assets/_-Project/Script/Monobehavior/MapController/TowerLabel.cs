/*
 * Shows one of its child labels, hides all the others, and then moves the whole object to pos.
 * VisibleLabel reads its type argument as a 1-based label number, so a value of 0 or above
 * labels.Length leaves every label hidden. TowerManager passes its count of selected heroes as
 * that number.
 */
using UnityEngine;

public class TowerLabel : MonoBehaviour
{
    public GameObject[] labels;

    public int type = 0;

    void Start()
    {

    }

    void Update()
    {
    }

    public void VisibleLabel(Vector3 pos, int type)
    {
        for (int i = 0; i < labels.Length; i++)
        {
            // Only labels[type - 1] is shown. For example, three selected heroes make type 3, so
            // labels[2] is activated and every other label is deactivated.
            if (i == type - 1)
            {
                // The label sits 70 units below pos when pos.y is above 200, and 70 above
                // otherwise. It shifts 95 right past x -380 and 95 left past x 380. For example,
                // pos (-400, 250) gives a local position of (95, -70).
                if (pos.y > 200.0f)
                {
                    if (pos.x < -380.0f || pos.x > 380.0f)
                    {
                        if (pos.x < -380.0f)
                        {
                            labels[i].transform.localPosition = new Vector3(95.0f, -70.0f, 0.0f);
                        }
                        else if (pos.x > 380.0f)
                        {
                            labels[i].transform.localPosition = new Vector3(-95.0f, -70.0f, 0.0f);
                        }
                    }
                    else
                    {
                        labels[i].transform.localPosition = new Vector3(0, -70.0f, 0.0f);
                    }
   
                }

                else
                {
                    if (pos.x < -380.0f || pos.x > 380.0f)
                    {
                        if (pos.x < -380.0f)
                        {
                            labels[i].transform.localPosition = new Vector3(95.0f, 70.0f, 0.0f);
                        }
                        else if (pos.x > 380.0f)
                        {
                            labels[i].transform.localPosition = new Vector3(-95.0f, 70.0f, 0.0f);
                        }
                    }
                    else
                    {
                        labels[i].transform.localPosition = new Vector3(0, 70.0f, 0.0f);
                    }
                }

                labels[i].SetActive(true);
            }
            else
            {
                labels[i].SetActive(false);
            }
        }
        transform.position = pos;
    }
}
