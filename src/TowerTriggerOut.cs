/*
 * When an object leaves this trigger, it reports an opposite-side object to the parent Tower as
 * escaped and passes an own-side object to CurikMajstore. Which tag counts as which side depends
 * on humanTower.
 */
using UnityEngine;

public class TowerTriggerOut : MonoBehaviour {

	private Tower tower;
	void Start(){
		tower = transform.parent.GetComponent<Tower>();
	}
	void OnTriggerExit(Collider other) {
		if(tower != null){
			if(tower.humanTower){
				if(other.tag == "orc"){
					tower.EnemyEscaped(other.gameObject);
				}
				else if(other.tag == "human"){
					tower.CurikMajstore(other.gameObject);
				}
			}else{
				if(other.tag == "human"){
					tower.EnemyEscaped(other.gameObject);
				}
				else if(other.tag == "orc"){
					tower.CurikMajstore(other.gameObject);
				}
			}
			
		}

	}	
}
