/*
 * Makes this character chase the dog transform. While farther away than StoppingDistanceFromEnemy,
 * it paths there with its NavMeshAgent if it has one, faces the dog and sets EnemyMove. Within
 * that distance it only clears EnemyMove.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class FollowDog : MonoBehaviour

{
    Animator animator;
    public Transform dog;
    Transform _transform;
    NavMeshAgent nav;
    public float StoppingDistanceFromEnemy = 5f;


    // Use this for initialization
    void Start()
    {
        if (this.gameObject.GetComponent<NavMeshAgent>() != null)
        {
            nav = this.gameObject.GetComponent<NavMeshAgent>();
        }

        animator = GetComponent<Animator>();

        _transform = GetComponent<Transform>();
    }


    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(_transform.position, dog.position) > StoppingDistanceFromEnemy)
        {
                // Without a NavMeshAgent the character only turns and plays the move animation in
                // place.
                if (this.gameObject.GetComponent<NavMeshAgent>() != null)

                {
                    nav.SetDestination(dog.position);
                }

                animator.SetBool("EnemyMove", true);
                // LookAt aims straight at the dog's position, so a height difference also tilts
                // the character.
                _transform.LookAt(dog.position);



        }
        else
        {
            animator.SetBool("EnemyMove", false);
        }
    }


    void OnCollisionEnter(Collision obj)

    {
    }

    /// <summary>
    /// Turns the CapsuleCollider back on one second after the coroutine starts.
    /// </summary>
    IEnumerator BiteWait()
    {
        yield  return new  WaitForSeconds(1);
        this.gameObject.GetComponent<CapsuleCollider>().enabled = true;
     

    }





}
