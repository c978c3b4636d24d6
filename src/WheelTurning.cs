using UnityEngine;
using System.Collections.Generic;

public class WheelTurning : MonoBehaviour
{
    public List<GameObject> wheels = new List<GameObject>();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        foreach (GameObject wheel in wheels)
        {
            // Turns each wheel 5 degrees per frame about its local x axis.
            wheel.transform.Rotate(Vector3.left * 5, Space.Self);
        }
    }
}
