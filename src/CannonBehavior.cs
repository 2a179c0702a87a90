/*
 * Runs a trial-and-error firing loop: wait a second, launch the ball with the current forces, wait
 * three seconds, measure its distance to the target, then retry or store the forces in Brain.
 * Later shots use the average of all stored forces.
 */
using System.Collections;
using UnityEngine;
using System.Linq;

public class CannonBehavior : MonoBehaviour
{
    [SerializeField]
    private GameObject ball;
    [SerializeField]
    private Transform target;
    [SerializeField]
    private Brain brain;
    private float distToTarget;
    private float forceValueX;
    private float forceValueZ;
    private bool inRange;

    void Start()
    {
        forceValueX = Random.Range(-50, 50);
        forceValueZ = Random.Range(-250, 250);

        StartCoroutine(KillDelay());
    }

    void Recalibrate()
    {
        StartCoroutine(KillDelay());
    }

    void CalculateSurvivalOdds()
    {
        // The retry chance grows with distance. At distance 4 it is 20%, and from distance 20 on
        // nearly every shot retries.
        if (Random.Range(0f, 100f) < distToTarget * 5)
        {
            Recalibrate();
        }
        else
        {
            // A successful shot starts no new KillDelay, so the loop stops here.
            if (brain != null)
            {
                brain.valuesX.Add(forceValueX);
                brain.valuesZ.Add(forceValueZ);
                inRange = true;
                enabled = false;
            }
        }
    }

    IEnumerator KillDelay()
    {
        yield return new WaitForSeconds(1f);

        if (!inRange && ball != null)
        {
            if (ball != null)
            {
                ball.GetComponent<Transform>().position = GetComponent<Transform>().position;
                ball.GetComponent<Rigidbody>().AddForce(new Vector3(forceValueX, 0, forceValueZ), ForceMode.Impulse);
            }
            yield return new WaitForSeconds(3);

            // The ball is stopped before the distance is measured, so the distance reflects where
            // it came to rest.
            ball.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
            distToTarget = Vector3.Distance(ball.GetComponent<Transform>().position, target.GetComponent<Transform>().position);
            CalculateSurvivalOdds();
            // This runs right after Recalibrate has queued the next shot but before that shot's
            // one-second wait ends, so the new averages apply to it.
            CalculateNextShot();
        }
    }

    void CalculateNextShot()
    {
        if (brain != null && brain.valuesX.Count != 0 && brain.valuesZ.Count != 0)
        {
            forceValueX = brain.valuesX.AsQueryable().Average();
            forceValueZ = brain.valuesZ.AsQueryable().Average();
            
            Debug.Log(brain.valuesX.AsQueryable().Average());
            Debug.Log(brain.valuesZ.AsQueryable().Average());
        }
    }
}
