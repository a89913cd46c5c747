/*
 * At scene start, finds the DfManagerInGame and, for the player's side (DfManagerInGame.Human),
 * spawns one pooled construction marker for each child whose tag matches that side, then one
 * soldier marker for that side's home. Each marker is bound to its target through dfFollowObject
 * and moved under the manager's GUI transform. Without a manager nothing is spawned.
 */
using UnityEngine;

public class ConstructionSpots : MonoBehaviour {

    DfManagerInGame dfManager;

    void Start()
    {

        dfManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;

        if (dfManager != null)
        {
            // Iterating a Transform visits only direct children, so deeper descendants are never
            // marked.
            foreach (Transform child in transform)
            {
                if ((DfManagerInGame.Human && child.tag == "humanTeren") || (!DfManagerInGame.Human && child.tag == "orcTeren"))
                {
                    SetConstructionSpot(child.gameObject);
                }
            }

            if (DfManagerInGame.Human)
            {
                SetSoldierSpot(dfManager.humanHome.gameObject);
            }
            else
            {
                SetSoldierSpot(dfManager.orcHome.gameObject);
            }
        }
    }

    //Instatiate construction prefab
    public void SetConstructionSpot(GameObject goPosition)
    {
        // The marker is spawned at the origin; if its prefab has no dfFollowObject, it stays there
        // with no attach target and no GUI parent.
        GameObject construction = PoolManager.Pools["ConstructionSpots"].Spawn(dfManager.constructionSpot, new Vector3(0,0,0), Quaternion.identity);
        var followControl = construction.GetComponent<dfFollowObject>();

        if (followControl != null)
        {
            followControl.attach = goPosition;
            followControl.transform.parent = dfManager.GUI.transform;
            followControl.enabled = true;
        }
    }

    public void SetSoldierSpot(GameObject goPosition)
    {
        GameObject soldierSpot = PoolManager.Pools["ConstructionSpots"].Spawn(dfManager.soldierSpot, new Vector3(0, 0, 0), Quaternion.identity);
        var followControl = soldierSpot.GetComponent<dfFollowObject>();

        if (followControl != null)
        {
            followControl.attach = goPosition;
            followControl.transform.parent = dfManager.GUI.transform;
            followControl.enabled = true;
        }
    }
}
