using UnityEngine;

public class SkyDomeFollow : MonoBehaviour
{
    GameObject playerCar;
    Vector3 skyPos;
    Vector3 playerPos;

    // Use this for initialization
    void Start()
    {
        playerCar = GameObject.FindGameObjectWithTag("car");
    }

    // Update is called once per frame
    void Update()
    {
        skyPos = transform.position;
        playerPos = playerCar.transform.position;

        // Keeps the dome 10 units ahead of the "car"-tagged object on z; x and y stay fixed.
        skyPos.z = playerPos.z+10;

        transform.position = skyPos;
    }
}
