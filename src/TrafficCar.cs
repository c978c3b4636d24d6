/*
 * Moves a spawned traffic car along its local backward axis every frame. The car destroys itself
 * once it is 50 units behind the player in z, and it freezes at game over.
 */
using UnityEngine;

public class TrafficCar : MonoBehaviour
{
    GameObject player;
    Vector3 carPos;
    Vector3 playerPos;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Reventon");
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameController.isGameOver)
        {
            // Moves 1/8 unit per frame, not per second, so the speed follows the frame rate.
            transform.Translate(-Vector3.forward / 8);
            playerPos = player.transform.position;
            carPos = transform.position;

            if (carPos.z + 50 < playerPos.z)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
