/*
 * Passes objects entering this trigger to the Tower on the parent. Which tag counts as enemy and
 * which as friend depends on humanTower, and objects with other tags are ignored.
 */
using UnityEngine;

public class TowerTriggerIn : MonoBehaviour {

	private Tower tower;
	void Start(){
		tower = transform.parent.GetComponent<Tower>();
	}
	void OnTriggerEnter(Collider other) {
		if(tower != null){

			if(tower.humanTower){
				if(other.tag  == "orc"){	
					tower.EnemySpoted(other.gameObject);
				}
				else if(other.tag == "human"){
					tower.FriendSpoted(other.gameObject);
				}
			}else{
				if(other.tag  == "human"){
					tower.EnemySpoted(other.gameObject);
				}
				else if(other.tag == "orc"){
					tower.FriendSpoted(other.gameObject);
				}
			}

		}
	}

}
