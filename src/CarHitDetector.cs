/*
 * Ends the run when the car hits anything tagged barrier, forward or back, by setting the static
 * GameController.isGameOver flag and playing a crash clip; the flag check lets only the first hit
 * play a sound.
 */
using UnityEngine;

public class CarHitDetector : MonoBehaviour
{
    public AudioSource crashSource;
    public AudioClip highCrashClip;
    public AudioClip lowCrashClip;


    void Start()
    {
    
    }

    void Update()
    {
    
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "barrier" ||
            col.gameObject.tag == "forward" ||
            col.gameObject.tag == "back")
        {
            if (!GameController.isGameOver)
            {
                GameController.isGameOver = true;
                // The int overload excludes its upper bound, so this yields 0 or 1, each clip
                // equally likely.
                if (Random.Range(0, 2) == 1)
                {
                    crashSource.PlayOneShot(highCrashClip);
                }
                else
                {
                    crashSource.PlayOneShot(lowCrashClip);
                }
            }
        }
    }
}
