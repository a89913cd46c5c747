/*
 * Drives a shop button that places towers or soldiers by dragging or clicking. Start finds the
 * scene's PositionHandler and camera controller and subscribes to food changes, disabling the
 * sprite while food is below SpellCost and enabling it again otherwise. Dragging turns camera
 * control off and shows construction or soldier spots. Releasing after enough vertical movement
 * asks the PositionHandler to place the selected item at the mouse. Both kinds of spot are then
 * hidden and camera control is restored.
 */
using UnityEngine;

public class TowerEvents : MonoBehaviour {
	
	private dfSlicedSprite sprite;
	public int seletcItem;
	private int spellCost;
	private float lastPosition;
	public bool tower = false;
	private PositionHandler ph;
	private CameraControlNew cControl;
	public dfLabel labelOnBar ;
	public int SpellCost {
		get {
			return spellCost;
		}
		set {
			spellCost = value;
			// Every set also rewrites the bar label, so labelOnBar must be assigned before the
			// cost is set.
			labelOnBar.Text = spellCost.ToString();
		}
	}
	void Start(){
		ph = FindObjectOfType(typeof(PositionHandler)) as PositionHandler;
		cControl = FindObjectOfType(typeof(CameraControlNew)) as CameraControlNew;
		sprite = transform.GetComponent<dfSlicedSprite>();
		ph.DfManager.onFoodChanged += delegate(int food) {
			if(food < SpellCost){
				if(sprite.IsEnabled){

					sprite.Disable();
				}
			}else{
				if(!sprite.IsEnabled){
					
					sprite.Enable();
				}
			}

		};
	}
	public void OnDragStart( dfControl control, dfDragEventArgs dragEvent ) 
	{
				cControl.DisableControl();
				lastPosition = dragEvent.Position.y;
				if (tower){
					ph.phTowerId = seletcItem;
					ph.ConstructionSpots(true);
				}else{
					ph.SoldiersSpot(true);
				}
	}
	
	public void OnDragEnd( dfControl control, dfDragEventArgs dragEvent ) 
	{
		cControl.EnableControl();
		// Screen.height/10 is integer division; on a 1080-pixel screen the pointer must move more
		// than 108 pixels vertically to count as a drop.
		if(Mathf.Abs(dragEvent.Position.y - lastPosition) > Screen.height/10 )
			
		{	
			if(ph != null ) 
			{	

				// Items 1 to 3 are always placed; items 4, 5 and 6 are placed only while the
				// matching soldier count is below 20. Any other value places nothing.
				switch (seletcItem){
					case 1: case 2: case 3:
						ph.Tower(Input.mousePosition, seletcItem, SpellCost );
					break;
					case 4:
						if(ph.DfManager.Soldier1 < 20){
							ph.Tower(Input.mousePosition, seletcItem, SpellCost );
						}
					break;
					case 5:
						if(ph.DfManager.Soldier2 < 20){
							ph.Tower(Input.mousePosition, seletcItem, SpellCost );
						}
					break;
					case 6:
						if(ph.DfManager.Soldier3 < 20){
							ph.Tower(Input.mousePosition, seletcItem, SpellCost );
						}
					break;
				}
				
			}
		}
		ph.ConstructionSpots(false);
		ph.SoldiersSpot(false);
		
	}
	
	public void ClickStvoriVojnika(){

		switch (seletcItem){
		case 1: case 2: case 3:
				ph.Tower(Input.mousePosition, seletcItem, SpellCost );
			break;
		case 4:
				if(ph.DfManager.Soldier1 < 20){
					ph.Tower(Input.mousePosition, seletcItem, SpellCost );
				}
			break;
		case 5:
				if(ph.DfManager.Soldier2 < 20){
					ph.Tower(Input.mousePosition, seletcItem, SpellCost );
				}
			break;
		case 6:
				if(ph.DfManager.Soldier3 < 20){
					ph.Tower(Input.mousePosition, seletcItem, SpellCost );
				}
			break;
		}
	}
}
