/*
 * Moves a spawner forward and drops a random traffic car at its current z about every 1.3 seconds
 * until the game ends. Each car is given a TrafficCar component, which then moves it and later
 * removes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnCars : MonoBehaviour
{
    public List<GameObject> cars = new List<GameObject>();
    GameObject playerCar;
    bool isPlayer = false;
    bool isSpawnedNewCar = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Moves 80 units per second along its own forward axis, so new cars appear further along
        // the road each time.
        this.transform.Translate(Vector3.forward * Time.deltaTime * 80);

        if (!isPlayer)
        {
            playerCar = GameObject.FindGameObjectWithTag("car");
            isPlayer = true;
        }

        // isSpawnedNewCar stays true while spawnCar waits, so only one spawn runs at a time.
        if (!isSpawnedNewCar && !GameController.isGameOver)
        {
            StartCoroutine("spawnCar");
            isSpawnedNewCar = true;
        }
    }

    IEnumerator spawnCar()
    {
        // The int range 0 to 6 needs at least seven prefabs in cars.
        GameObject trafficCar = Instantiate(cars[Random.Range(0, 7)], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        trafficCar.AddComponent<TrafficCar>();

        if (Random.Range(0, 2) == 1)
        {
            trafficCar.tag = "forward";
        }

        else
        {
            trafficCar.tag = "back";
        }

        // Forward cars go to x 3 or 9.5 and are turned 180 degrees, so TrafficCar's local backward
        // motion moves them toward +z. Back cars go to x -3 or -9.5 unrotated and move toward -z.
        if (trafficCar.tag == "forward")
        {
            Vector3 nPos;

            if (Random.Range(0, 2) == 1)
            {
                trafficCar.transform.Rotate(new Vector3(0, 180, 0));
                nPos = new Vector3(3, 0.04f, this.transform.position.z);

            }
            else
            {
                trafficCar.transform.Rotate(new Vector3(0, 180, 0));
                nPos = new Vector3(9.5f, 0.04f, this.transform.position.z);
            }

            trafficCar.transform.position = nPos;
        }
        else
        {
            Vector3 nPos;

            if (Random.Range(0, 2) == 1)
            {
                nPos = new Vector3(-3, 0.04f, this.transform.position.z);

            }
            else
            {
                nPos = new Vector3(-9.5f, 0.04f, this.transform.position.z);
            }

            trafficCar.transform.position = nPos;
        }

        // The flag is cleared only after this wait, which sets the spacing between spawns.
        yield return new WaitForSeconds(1.3f);
        isSpawnedNewCar = false;
    }
}
