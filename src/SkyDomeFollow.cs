using UnityEngine;

public class SkyDomeFollow : MonoBehaviour
{
    GameObject policeCar;
    Vector3 skyPos;
    Vector3 policePos;

    // Use this for initialization
    void Start()
    {
        policeCar = GameObject.FindGameObjectWithTag("car");
    }

    // Update is called once per frame
    void Update()
    {
        skyPos = transform.position;
        policePos = policeCar.transform.position;

        // Keeps the dome 10 units ahead of the "car"-tagged object on z; x and y stay fixed.
        skyPos.z = policePos.z+10;

        transform.position = skyPos;
    }
}
