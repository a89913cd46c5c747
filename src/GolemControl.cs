/*
 * Runs the golem event. StartGolem zeroes the health bar of each orc whose bar is above zero,
 * shows an announcement, and starts a coroutine that sinks this object to y -4.5. The coroutine
 * then spawns the golem aimed at the human home and, ten seconds later, an eagle prefab whose
 * human character is started. Start must have found DfManagerInGame before StartGolem runs,
 * because the announcement and both spawns read from it.
 */
using UnityEngine;
using System.Collections;

public class GolemControl : MonoBehaviour {

    public GameObject gGolem;
    public GameObject eagle;
    public DfManagerInGame dfManager;

    void Start() {
        dfManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
    }
    
    //Golem attack to human's base part
    public void StartGolem()
    {
        //Get all orcs and set their health bar to zero
        foreach (OrcCharacter item in FindObjectsOfType(typeof(OrcCharacter)))
        {
            // Zeroing the health bar on every living orc; a body still lying there has died already.
            if (item.HealthBar > 0)
                item.HealthBar = 0;
        }

        StartCoroutine(DemolitionOfTheMountain());

        dfManager.lblAnouncement.Show();
        dfManager.lblAnouncement.Text = "Golem is about to attack our main tower, defend it with you lives!";
        
        dfManager.lblAnouncement.GetComponent<dfTweenFloat>().Play();
    }

    //Demolition of the Mountain (without animation model)
    public IEnumerator DemolitionOfTheMountain()
    {
        Vector3 endPos = new Vector3(transform.position.x, -4.5f, transform.position.z);

        // Each pass moves at most Time.deltaTime*10 units but waits 0.1 s, so at 0.02 s per frame
        // the object drops 0.2 units per pass; from y 0 that is 23 passes, about 2.3 s. An object
        // already at or below -4.5 goes straight to the golem.
        while (endPos.y < transform.position.y)
        {
            transform.position = Vector3.MoveTowards(transform.position, endPos, Time.deltaTime * 10);

            yield return new WaitForSeconds(0.1f);
        }

        CreateGolem();

        yield return new WaitForSeconds(10);

        // The eagle appears at a fixed world position and gets the same damage, health and speed
        // values as the golem.
        GameObject eagleSoldiers = PoolManager.Pools["Characters"].Spawn(eagle, new Vector3(-3, 5, 2), transform.rotation);
        HumanCharacter humanCar = eagleSoldiers.GetComponentInChildren<HumanCharacter>();

        if (humanCar != null)
        {
            humanCar.CharacterProper.damage = 199;
            humanCar.CharacterProper.health = 3000;
            humanCar.CharacterProper.speed = 0.9f;

            humanCar.gameObject.SetActive(true);
            humanCar.StartOther();
        }
    }

    //Create golem and make it the orcs' home target
    private void CreateGolem()
    {                
        GameObject soldier = PoolManager.Pools["Characters"].Spawn(gGolem, new Vector3(9.0f, transform.root.position.y, 16.0f), transform.rotation);
        soldier.name = "Golem";
        GolemCharacter golem = soldier.GetComponent<GolemCharacter>();

        if (golem != null)
        {
            golem.CharacterProper.damage = 199;
            golem.CharacterProper.health = 3000;
            golem.CharacterProper.speed = 0.9f;
            golem.StartSoldier();
            golem.StartControl(dfManager.humanHome);
        }

        // From here on orcHome is the golem's transform, so later code that targets orcHome, such
        // as newly spawned human soldiers, heads for the golem.
        dfManager.orcHome = soldier.transform;
    }
}
