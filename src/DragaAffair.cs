using UnityEngine;


/// <summary>
/// MonoBehaviour with empty Start and Update; it holds no state or behaviour.
/// </summary>
public class DragaAffair : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
