/*
 * Holds a tower's per-level upgrade options and applies the current level's range to the tower's
 * inner and outer trigger spheres and its range indicator. Start caches the Tower and those child
 * objects, then applies the level range. If no options are assigned, it only logs a warning and
 * leaves the colliders unset. When curLvl is the last option, LVLchange asks a tower builder to
 * spawn that level's swap model at this position and then returns this tower to the Towers pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Upgrade : MonoBehaviour
{
	#region Variables
	/// <summary>
	/// Indexed by curLvl, so curLvl must stay below Count.
	/// </summary>
	public List<UpgOptions> options = new List<UpgOptions>(3);				// List of upgrade options
	[HideInInspector]
	public int curLvl;														// Tower level of current tower
	private SphereCollider sphereColIn;
	private SphereCollider sphereColOut;					
	private Transform rangeIndicator;
	private Tower towerScript;
	#endregion
	#region Functions

	public Tower TowerScript {
		get {
			return towerScript;
		}
		set {
			towerScript = value;
		}
	}
	void Start()
	{

		towerScript = gameObject.GetComponent<Tower>();
		if (options.Count == 0)
		{
			Debug.LogWarning("No upgrade options for tower " + gameObject.name + " assigned! This will cause errors at runtime.");
			return;
		}
		
		sphereColIn = transform.FindChild("TowerTriggerIn").gameObject.GetComponent<SphereCollider>();
		sphereColOut = transform.FindChild("TowerTriggerOut").gameObject.GetComponent<SphereCollider>();
		rangeIndicator = transform.FindChild("RangeIndicator");

			RangeChange(false);

	}
	public void LVLchange(){
		if(curLvl == options.Count-1){

			// A tower on the player's side is routed through ai.PoHandler, and a tower on the
			// other side goes to ai directly. The bool passed is the tower's own side.
			if(DfManagerInGame.Human){
				if(TowerScript.humanTower){
					TowerScript.DfManager.ai.PoHandler.StartTowerBuilder(true, options[curLvl].swapModel, this.transform.position);
				}else{
					TowerScript.DfManager.ai.StartTowerBuilder(false, options[curLvl].swapModel, this.transform.position);
				}
			}else{
				if(TowerScript.humanTower){
					TowerScript.DfManager.ai.StartTowerBuilder(true, options[curLvl].swapModel, this.transform.position);
				}else{
					TowerScript.DfManager.ai.PoHandler.StartTowerBuilder(false, options[curLvl].swapModel, this.transform.position);
				}
			}
			TowerScript.DeActivateProgresBar();
			Debug.Log("*************************DESPAWNUJEM*********" + gameObject.name);
			PoolManager.Pools["Towers"].Despawn(transform.gameObject);
		}

	}
	/// <summary>
	/// With true, it uses fixed radii of 2.5 inner and 3 outer and sizes the indicator to 5 units
	/// across. With false, it uses the level radius, with the outer sphere half a unit larger, and
	/// sizes the indicator to twice that radius.
	/// </summary>
	public void RangeChange(bool changeValue){
		if(changeValue){
			sphereColIn.radius = 2.5f;
			sphereColOut.radius = 3f;
			Vector3 curMeshSize = rangeIndicator.renderer.bounds.size;
			Vector3 rangeScale = rangeIndicator.transform.localScale;
			rangeScale.z = 5 * rangeScale.z/curMeshSize.z;
			rangeScale.x = 5 * rangeScale.x/curMeshSize.x;
			rangeIndicator.transform.localScale = rangeScale;

		}else{
			sphereColIn.radius = options[curLvl].radius;
			sphereColOut.radius = options[curLvl].radius + 0.5f;
			Vector3 curMeshSize = rangeIndicator.renderer.bounds.size;
			Vector3 rangeScale = rangeIndicator.transform.localScale;
			// The scale is rescaled so the rendered size matches: an indicator 4 units wide at
			// scale 2 with radius 3 gets 3*2*2/4 = 3, which renders it 6 units wide.
			rangeScale.z = options[curLvl].radius * 2 * rangeScale.z/curMeshSize.z;
			rangeScale.x = options[curLvl].radius * 2 * rangeScale.x/curMeshSize.x;
			rangeIndicator.transform.localScale = rangeScale;
		}
	}
	#endregion
}

#region Upgrade options
/// <summary>
/// Per-level settings: the base stats from InitTower plus the model that replaces the tower.
/// </summary>
[System.Serializable]
public class UpgOptions : InitTower
{
	public GameObject swapModel;
	public int targetCount = 1;								// Number of enemies a tower can attack at once
															// Variables must be public
}

/// <summary>
/// Serializable, so these stats can be edited per option in the inspector.
/// </summary>
[System.Serializable]
public class InitTower
{
	public int id;
	public int cost;						// Starting cost of the tower
	public int maxhealth;					
	public float radius;					// StartingTower Radius
	public int damage;
	public float shootDelay;
}
#endregion
