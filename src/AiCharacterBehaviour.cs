/*
 * Makes a NavMesh character wander. OnEnable caches the agent and the AICharacterControl and
 * starts AiBehavior, which sends the character to a random reachable point and picks the next one
 * once the agent has stopped there. Each point is held by a new empty GameObject, which getTarget
 * and OnDisable destroy when it is replaced.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class AiCharacterBehaviour : MonoBehaviour
{

    NavMeshAgent mNavMeshAgent;
    private GameObject target;
    AICharacterControl aiControl;
    private float walkRadius = 30;

    void OnEnable()
    {
        mNavMeshAgent = gameObject.GetComponent<NavMeshAgent>();
        aiControl = gameObject.GetComponent<AICharacterControl>();
        StartCoroutine("AiBehavior");
    }
    void OnDisable()
    {
        StopCoroutine("AiBehavior");
        // The next OnEnable picks a new target, so the marker goes with this one.
        if (target != null)
        {
            Destroy(target);
        }
    }

    System.Collections.IEnumerator AiBehavior()
    {

        // Without an agent the character removes itself instead of wandering.
        if (mNavMeshAgent == null)
        {
            Destroy(gameObject);
            yield break;
        }

        aiControl.SetTarget(getTarget());
        yield return new WaitForSeconds(1);

        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            // pathPending is checked first because remainingDistance is not valid while a new path
            // is still being computed.
            if (!mNavMeshAgent.pathPending && mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance)
            {
                yield return new WaitForSeconds(Time.fixedDeltaTime);
                aiControl.SetTarget(getTarget());
            }
        }
    }

	 


    Transform getTarget()
    {
        if (target != null)
        {
            Destroy(target);
        }

        Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * walkRadius;
        randomDirection += transform.position;
        NavMeshHit hit;
        // Snaps a random point up to walkRadius away onto the NavMesh, within area mask 1.
        NavMesh.SamplePosition(randomDirection, out hit, walkRadius, 1);
        Vector3 finalPosition = hit.position;

        target = new GameObject();
        target.transform.position = finalPosition;
        return target.transform;
    }
}
