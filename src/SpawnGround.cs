/*
 * Lays road segments 1000 units apart along z ahead of the player, and destroys old segments by
 * the names it gave them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnGround : MonoBehaviour
{
    public List<GameObject> grounds = new List<GameObject>();
    GameObject player;
    Vector3 playerPos;
    
    int groundCounter = 1;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Reventon");
    }

    // Update is called once per frame
    void Update()
    {
        playerPos = player.transform.position;

        // Example: with groundCounter 1, once the player passes z 300 a segment is placed at z
        // 1000, named ground1, and the counter becomes 2.
        if (playerPos.z+700 > groundCounter * 1000)
        {
            Vector3 gPos = new Vector3(0,0,groundCounter * 1000);
            GameObject ground = Instantiate(grounds[Random.Range(0,2)], gPos, Quaternion.identity) as GameObject;	//Instantiate the road
            ground.transform.position = gPos;
            ground.name = "ground" + groundCounter;
            groundCounter++;
        }
        // When the counter is 5, ground2 is looked up and destroyed. Lookup is by name, so
        // segments must keep the names set above.
        if (groundCounter > 4)
        {
            GameObject removeObj = GameObject.Find("ground" + (groundCounter - 3));
            Destroy(removeObj);		//destroy other ground object
        }
    }
}
