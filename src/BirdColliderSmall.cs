/*
 * Tracks opposing units with the same trigger list as BirdCollider, but a qualifying entry calls
 * FlyBird.Attack on the grandparent instead of EnemySpoted, and no announcement is shown. Side
 * selection by the grandparent's "eagle" tag, the duplicate-free list and the two query methods
 * work the same way.
 */
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class BirdColliderSmall : MonoBehaviour
{

    bool human;

    private bool canAttack = false;
    private bool inFocus = true;

    /// <summary>
    /// Drops null entries before counting, including destroyed enemies that raised no exit event,
    /// so [A, destroyed B] gives 1.
    /// </summary>
    public int GetEnemiesCount()
    {
        var list = new List<GameObject>();
        foreach (var gO in enemyesInRange)
        {
            if (gO != null)
            {

                list.Add(gO);
            }
        }
        enemyesInRange = list;


        return enemyesInRange.Count;
    }

    /// <summary>
    /// Removes gobj permanently, then draws an index from 0 to Count-1. Returns null if the list is
    /// then empty.
    /// </summary>
    public GameObject GetRandomInRange(GameObject gobj)
    {
        if (enemyesInRange.Contains(gobj))
        {
            enemyesInRange.Remove(gobj);
        }
        if (enemyesInRange.Count > 0)
        {

            return enemyesInRange[Random.Range(0, enemyesInRange.Count)];
        }
        return null;
    }

    void Start()
    {
        if (transform.parent.parent.tag == "eagle")
        {
            human = true;

        }
        else
        {
            human = false;
        }

        // Nothing in the class sets inFocus to true again, so after Start every qualifying entry
        // calls Attack.
        inFocus = false;
    }

    List<GameObject> enemyesInRange = new List<GameObject>();

    void OnTriggerEnter(Collider other)
    {
        if (human)
        {
            if (other.transform.tag == "orc" || other.transform.tag == "dragon")
            {

                // Keeps an object that is already listed from being added a second time.
                if (!enemyesInRange.Contains(other.gameObject))
                {
                    enemyesInRange.Add(other.gameObject);
                }
                if (!inFocus)
                {

                    transform.parent.parent.GetComponent<FlyBird>().Attack(other.transform);
                }
            }
        }
        else if (!human)
        {
            if (other.transform.tag == "human" || other.transform.tag == "eagle")
            {
                if (!enemyesInRange.Contains(other.gameObject))
                {
                    enemyesInRange.Add(other.gameObject);
                }

                if (!inFocus)
                {

                    transform.parent.parent.GetComponent<FlyBird>().Attack(other.transform);
                }

            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (human)
        {
            if (other.transform.tag == "orc" || other.transform.tag == "dragon")
            {
                // Removing an object that was never added has no effect.
                enemyesInRange.Remove(other.gameObject);
            }
        }
        else if (!human)
        {
            if (other.transform.tag == "human" || other.transform.tag == "eagle")
            {
                enemyesInRange.Remove(other.gameObject);
            }

        }

    }
}
