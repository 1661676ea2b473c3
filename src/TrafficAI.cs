/*
 * Pauses a spline-following vehicle when a tagged car or character enters its trigger, and spins
 * its wheels only while nothing is inside. It resumes movement once the trigger has stayed clear
 * through a half-second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficAI : MonoBehaviour
{
    public GameObject[] wheels;
    public bool isInTrigger = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Traffic") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Civillians"))
        {
            isInTrigger = true;
            gameObject.GetComponent<SWS.splineMove>().Pause(0);
            StartCoroutine(WaitForTraffic());
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Traffic") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Civillians"))
        {
            isInTrigger = false;
        }
    }

    void FixedUpdate()
    {
        if (isInTrigger == false)
        {
            // Turns each of the four wheels 25 degrees per physics step, so wheels needs at least
            // four entries.
            wheels[0].transform.Rotate(25, 0, 0);
            wheels[1].transform.Rotate(25, 0, 0);
            wheels[2].transform.Rotate(25, 0, 0);
            wheels[3].transform.Rotate(25, 0, 0);
        }
    }

    IEnumerator WaitForTraffic()
    {
        yield return new WaitUntil(() => isInTrigger == false);
        yield return new WaitForSeconds(0.5f);
        // Checking again catches a car that entered during the half-second delay, keeping the
        // vehicle paused until the trigger clears.
        yield return new WaitUntil(() => isInTrigger == false);
        gameObject.GetComponent<SWS.splineMove>().Resume();
    }
}
