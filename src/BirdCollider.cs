/*
 * Keeps a trigger-based list of opposing units near a flying unit and reports new arrivals to that
 * unit's FlyBird. Start picks the side from the tag of the grandparent object. Tag "eagle" tracks
 * "orc" and "dragon" targets, and any other tag tracks "human" and "eagle" targets. The trigger
 * handlers keep enemyesInRange in step, and callers read it through GetEnemiesCount and
 * GetRandomInRange.
 */
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class BirdCollider : MonoBehaviour
{

    bool human;

    private bool canAttack=true;
    /// <summary>
    /// Start clears this and nothing in the class sets it again, so after Start every qualifying
    /// entry is reported to FlyBird.
    /// </summary>
    private bool inFocus=true;

    private DfManagerInGame manager;

    /// <summary>
    /// Rebuilds the list without null entries, which also drops enemies Unity destroyed inside the
    /// trigger, since they raise no exit event. For [A, destroyed B, C] the list becomes [A, C] and
    /// 2 is returned.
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
    /// Removes gobj for good, so it comes back only on a later trigger entry. It then picks
    /// uniformly among the rest, because int Random.Range excludes the upper bound and gives an
    /// index from 0 to Count-1. Returns null when nothing else is listed.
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

        inFocus = false;
        // Looked up once here and used only by the non-eagle branch of OnTriggerEnter for the
        // announcement.
        manager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;

    }

    List<GameObject> enemyesInRange = new List<GameObject>();

    void OnTriggerEnter(Collider other)
    {
        if (human)
        {
            if (other.transform.tag == "orc" || other.transform.tag == "dragon")
            {

                // Stops an object with several colliders, or one that re-enters, from being listed
                // twice.
                if (!enemyesInRange.Contains(other.gameObject))
                {
                    enemyesInRange.Add(other.gameObject);
                }
                if (!inFocus)
                {

                    transform.parent.parent.GetComponent<FlyBird>().EnemySpoted(other.transform);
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

					transform.parent.parent.GetComponent<FlyBird>().EnemySpoted(other.transform);
					// Only the non-eagle side shows this announcement and then plays its
					// dfTweenFloat.
					manager.lblAnouncement.Show();
					manager.lblAnouncement.Text = "Incoming fire breathing dragon!!!";
					manager.lblAnouncement.GetComponent<dfTweenFloat>().Play();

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
                // List.Remove does nothing for an object that was never added.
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
