/*
 * At start, gives both towers to the side the player is not playing by setting their tag and
 * Tower.humanTower to match.
 */
using UnityEngine;

public class WinningTheTower : MonoBehaviour {

	public GameObject tower1;
	public GameObject tower2;
	void Start () {

		if(DfManagerInGame.Human){
			tower1.tag = "orcTower";
			tower1.GetComponent<Tower>().humanTower = false;
			tower2.tag = "orcTower";
			tower2.GetComponent<Tower>().humanTower = false;

		}else{
			tower1.tag = "humanTower";
			tower1.GetComponent<Tower>().humanTower = true;
			tower2.tag = "humanTower";
			tower2.GetComponent<Tower>().humanTower = true;
		}

	}

}
