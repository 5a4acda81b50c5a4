/*
 * Shows the room object only while a collider tagged Player is inside this object's trigger, and
 * fires Open and Close triggers on an optional door Animator. Start hides the room, and the
 * trigger callbacks toggle playerInRoom and visibility. Every visibility change goes through
 * setActive, which does nothing while playerInRoom is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HideUnHideRoom : MonoBehaviour
{
    public GameObject room;
    public Animator doorsAnimator;

    public bool playerInRoom = false;

    public bool checkerStarted = false;

    // Use this for initialization
    void Start()
    {      
        setActive(false);
    }

    private void OnEnable()
    {
        checkerStarted = true;
    }

    private void OnDisable()
    {
        checkerStarted = false;
    }

    IEnumerator checkIfPlayerInRoom()
    {
        while (checkerStarted)
        {
            yield return new WaitForSeconds(3);
            if(!playerInRoom)
                setActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("NAME: " + collision.gameObject.name);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.tag.Equals("Player")) return;

        // This call comes before playerInRoom is set, because setActive ignores every request once
        // that flag is true.
        setActive(true);
        playerInRoom = true;

        if (doorsAnimator != null)
        {
            doorsAnimator.SetTrigger("Open");
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (!other.tag.Equals("Player")) return;

        // The flag is cleared first so that the setActive(false) call below is not blocked by its
        // guard.
        playerInRoom = false;
        setActive(false);

        if (doorsAnimator != null)
        {
            doorsAnimator.SetTrigger("Close");
        }
    }

    IEnumerator closeDelay()
    {
        yield return new WaitForSeconds(5);
        setActive(false);
    }

    void setActive(bool val)
    {
        if (playerInRoom)
            return;
        room.SetActive(val);
    }
}
