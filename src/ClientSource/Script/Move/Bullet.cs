using UnityEngine;

/// <summary>
/// Behaviour with no fields or logic; its Start and Update hooks are empty.
/// </summary>
public class Bullet : MonoBehaviour
{
    #region Variables



    #endregion

    #region Methods

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion
}
