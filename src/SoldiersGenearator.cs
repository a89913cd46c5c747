/*
 * Spawns waves of units from this object's position for as long as the manager's game object
 * exists. Start loads a prefab from Resources, chosen by the saved Story value and the isHuman
 * flag, and starts StartGenearator. That coroutine starts StartSoldier once per unit in each wave.
 * StartSoldier spawns the prefab from the Characters pool, sets damage, health and speed on
 * whichever soldier or boss script it carries, and sends soldiers toward the opposing home.
 * Weather events from the manager set rainOrFog, which slows units spawned afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoldiersGenearator : MonoBehaviour {

    //Soldiers will be geberated to next missions
    private int numberSoldiers;
    private GameObject soldierGO;
    public bool isHuman;
    private DfManagerInGame dfManager;
    /// <summary>
    /// Only the Story 1 setup subscribes TimeAstralEvents, so in other stories this stays false.
    /// </summary>
    private bool rainOrFog;

    void Start()
    {
        dfManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;

        // PlayerPrefs.GetInt returns 0 when no Story key is saved; 0 matches no case, so no prefab
        // is loaded and no waves start.
        int capitol = PlayerPrefs.GetInt("Story");

        switch (capitol)
        {
            case 1: {
                if (isHuman) {
                  soldierGO = Resources.Load<GameObject>("Prefabs/Characters/Human/Reinforce");
                }                
                else
                {
                  soldierGO = Resources.Load<GameObject>("Prefabs/Characters/Orc/Orc");
                }        
                
                dfManager.onTimeOrAstral += new DfManagerInGame.TimeAndAstralDelegate(TimeAstralEvents);
                StartCoroutine(StartGenearator());
                break;
            }
            case 2: {
                //Reinrorce Enemy
                if (isHuman) {
                  soldierGO = Resources.Load<GameObject>("Prefabs/Characters/Orc/ReinforceEnemy");
                  // Clearing isHuman sends StartSoldier down the orc branch, so this generator
                  // spawns ReinforceEnemy as an orc unit.
                  isHuman = false;
                }                
                else
                {
                  soldierGO = Resources.Load<GameObject>("Prefabs/Characters/Orc/Orc");
                }     

                StartCoroutine(StartGenearator());
                break;
            }
        }
    }
	
	public IEnumerator StartGenearator()
    {
        // The loop ends once the manager's game object tests false under Unity's object-to-bool
        // conversion.
        while (dfManager.gameObject)
        {
            // Integer Random.Range excludes its upper bound, so the pause is 30 to 149 whole
            // seconds and a wave holds 1 to 4 units.
            yield return new WaitForSeconds(Random.Range(30, 150)); //Generators wait until a new troops arrive

           numberSoldiers = Random.Range(1, 5);

            // All units of a wave are started in the same frame, each with its own random offset.
            for (int i = 0; i < numberSoldiers; i++) {
                StartCoroutine(StartSoldier());
            }
        }
    }

    //Show current troop with scale effect
    private IEnumerator StartSoldier()
    {
        // The x and y of a point inside the unit circle become x and z offsets, so units land up
        // to one unit from the generator at its height.
        Vector2 circle = Random.insideUnitCircle;

        if (isHuman)
        {           
            //generate human unit
            GameObject soldier = PoolManager.Pools["Characters"].Spawn(soldierGO, new Vector3(transform.position.x + circle.x, transform.position.y, transform.position.z + circle.y), transform.rotation);

            HumanCharacter human = soldier.GetComponentInChildren<HumanCharacter>();
            HumanBossCharacter humanBoss = soldier.GetComponentInChildren<HumanBossCharacter>();            

            if (human != null)
            {
                // Generated soldiers get isGenerate true and a target home, while bosses get false
                // and start through StartHuman or StartOrc with no target passed.
                human.isGenerate = true;
                
                human.CharacterProper.damage = 20;                
                human.CharacterProper.health = 100;
                if (human.NavMesh == null) {
                    human.NavMesh = soldier.GetComponent<NavMeshAgent>();
                }
                if (rainOrFog) {
                    // In rain or fog the agent speed is 70 to 89 divided by 100, so 0.70 to 0.89;
                    // otherwise it is 1.2.
                    human.NavMesh.speed = Random.Range(70, 90)/100f; 
                } else {
                    human.NavMesh.speed = 1.2f;
                }
                human.CharacterProper.speed = 1.2f;

                human.CharacterProper.health = 100; //Health bar apper after first hit

                human.StartSoldier();
                human.StartControl(dfManager.orcHome);
            }

            if (humanBoss != null)
            {
                humanBoss.isGenerate = false;
                
                humanBoss.CharacterProper.damage = 20;                
                humanBoss.CharacterProper.health = 100;
                if (humanBoss.NavMesh == null) {
                    humanBoss.NavMesh = soldier.GetComponent<NavMeshAgent>();
                }
                if (rainOrFog) {
                    humanBoss.NavMesh.speed = Random.Range(70, 90)/100f; 
                } else {
                    humanBoss.NavMesh.speed = 1.2f;
                }
                humanBoss.CharacterProper.speed = 1.2f;

                humanBoss.CharacterProper.health = 100; //Health bar apper after first hit

                humanBoss.StartHuman();
            }
        }
        else
        {            
            //generate orcs unit
            GameObject soldier = PoolManager.Pools["Characters"].Spawn(soldierGO, new Vector3(transform.position.x + circle.x, transform.position.y, transform.position.z + circle.y), transform.rotation);
                        
            OrcCharacter orc = soldier.GetComponentInChildren<OrcCharacter>();
            OrcBossCharacter orcBoss = soldier.GetComponentInChildren<OrcBossCharacter>();
                        

            if (orc != null)
            {
                orc.isGenerate = true;
                
                orc.CharacterProper.damage = 20;                
                orc.CharacterProper.health = 100;
                if (orc.NavMesh == null) {
                    orc.NavMesh = soldier.GetComponent<NavMeshAgent>();
                } 
                
                if (rainOrFog)
                {
                    orc.NavMesh.speed = Random.Range(70, 90)/100f;                     
                }
                else
                {
                    orc.NavMesh.speed = 1.2f;                                               
                }
                
                orc.CharacterProper.health = 100;

                orc.StartSoldier();
                orc.StartControl(dfManager.humanHome);
            }


            if (orcBoss != null)
            {
                orcBoss.isGenerate = false;
                
                orcBoss.CharacterProper.damage = 20;                
                orcBoss.CharacterProper.health = 100;
                if (orcBoss.NavMesh == null) {
                    orcBoss.NavMesh = soldier.GetComponent<NavMeshAgent>();
                }                
                
               if (rainOrFog)
                {
                    orcBoss.NavMesh.speed = Random.Range(70, 90)/100f;                     
                }
                else
                {
                    orcBoss.NavMesh.speed = 1.2f;                                               
                }
                
                orcBoss.CharacterProper.health = 100;

                orcBoss.StartOrc();
            }
        }

        // Everything above runs before this single yield, so the coroutine ends on the frame after
        // it starts.
        yield return null;
    }



    public void TimeAstralEvents(int idEvent, bool changeValue)
    {
        // idEvent is ignored: any time or astral event sets rainOrFog to changeValue.
        rainOrFog = changeValue;
    }
}
