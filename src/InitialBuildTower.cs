using UnityEngine;

/// <summary>
/// Placeholder that spawns a prebuilt tower from the pool at its own position and hides its own
/// mesh.
/// </summary>
public class InitialBuildTower:MonoBehaviour
{
    public GameObject instalObject;

    public int towerId;

    //Reference used to add the new instantiated tower in list for AIs
    public AIHandler aiHand;

    private void Start()
    {
        transform.GetComponent<MeshRenderer>().enabled = false;
        
        // Requires a pool named "Towers"; the spawned tower is registered with either the AI or
        // the player's live towers.
        GameObject towerObject = PoolManager.Pools["Towers"].Spawn(instalObject, transform.position, Quaternion.identity);
        
        Tower tw = towerObject.GetComponent<Tower>();

        if (tw != null)
        {
			tw.built = true;
			transform.GetComponent<CSlotId>().PositionId = tw.towerID;
            
            //if it's an aggresive tower it should be add to list to be used by the AI
            if (tw.humanTower != DfManagerInGame.Human)
            {
                aiHand.AddToAITowers(towerId, tw);
                
                //If tower is aggressive it should be add to AI listTower, to manage how many towers it has
                aiHand.listTower.Add(tw);
            }
            else 
            {
                // Assumes a DfManagerInGame exists in the scene when player towers are placed.
                DfManagerInGame dfmi = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
                
			dfmi.allAliveTowers.Add(tw);
            
            }
        }

    }

}
