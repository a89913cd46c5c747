/*
 * Applies a heavy hit to whatever enters this trigger, choosing by the collider's tag. Orc and
 * human objects get Hit(1000) on each character script they carry, dragon and eagle objects go
 * through FlyBird.KillMe, and any other tag is ignored.
 */
using UnityEngine;

public class ExtraSmashEnemy : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        switch (other.tag)
        {
            // Every character component of the side is checked because one object may carry a
            // soldier, a boss or (for orcs) the golem script.
            case "orc":
                OrcCharacter orc = null;
                OrcBossCharacter orcBoss = null;
                if (other.transform.GetComponent<OrcCharacter>() != null) {
                    orc = other.transform.GetComponent<OrcCharacter>();
                    orc.Hit(1000);                   
                }
                if (other.transform.GetComponent<OrcBossCharacter>() != null) {
                    orcBoss = other.transform.GetComponent<OrcBossCharacter>();
                    orcBoss.Hit(1000);
                }
                if (other.transform.GetComponent<GolemCharacter>() != null) {
                    other.transform.GetComponent<GolemCharacter>().Hit(1000);
                }
                break;
            // The human side has no golem script to look for, so only the soldier and boss scripts
            // are checked and hit.
            case "human":
                HumanCharacter human = null;
                HumanBossCharacter humanBoss = null;
                if (other.transform.GetComponent<HumanCharacter>() != null) {
                    human = other.transform.GetComponent<HumanCharacter>();
                    human.Hit(1000);
                }
                if (other.transform.GetComponent<HumanBossCharacter>() != null) {
                    humanBoss = other.transform.GetComponent<HumanBossCharacter>();
                    humanBoss.Hit(1000);
                }
                break;
            // Flying units are not hit with a damage amount; both of these tags call
            // FlyBird.KillMe instead.
            case "dragon":
                other.transform.GetComponent<FlyBird>().KillMe();
                break;
            case "eagle":
                other.transform.GetComponent<FlyBird>().KillMe();
                break;
        }
    }
}
