/*
 * Each frame while InFight is true and an Enemy is set, turns this object toward the enemy around
 * the vertical axis only; callers supply both values.
 */
using UnityEngine;

public class ArcherRotation : MonoBehaviour
{
    private bool inFight;
    private Transform enemy;

    public bool InFight
    {
        get { return inFight; }
        set { inFight = value; }
    }

    public Transform Enemy
    {
        get { return enemy; }
        set { enemy = value; }
    }

    void Update()
    {
        if (InFight && Enemy != null)
        {
            Vector3 lookAngles = Quaternion.LookRotation((Enemy.position) - transform.position).eulerAngles;
            lookAngles.x = 0;
            lookAngles.z = 0;
            // Taking 180 off the yaw points the model's back at the enemy. Slerp with deltaTime
            // eases the turn over many frames instead of snapping.
            lookAngles.y -= 180;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(lookAngles), Time.deltaTime);
        }
    }
}
