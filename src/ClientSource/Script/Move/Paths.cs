using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the waypoints of one path, taken from this object's children.
/// </summary>
public class Paths : MonoBehaviour
{
    #region Variables

    public List<Transform> pathArr = new List<Transform>();

    #endregion

    #region Methods

    // Use this for initialization
    void Awake()
    {
        //get Transform child
        foreach (Transform child in transform)
        {
            // Only direct children are added, in hierarchy order, after any entries already set in
            // the inspector.
            pathArr.Add(child);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion
}
