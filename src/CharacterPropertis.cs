using UnityEngine;

/// <summary>
/// Serializable so Unity shows and saves these stats in the inspector as part of the owning
/// component.
/// </summary>
[System.Serializable]
public class CharacterPropertis
{

	public int id = 1; //character ID
	public int damage; //how much damage it does
	public float speed; //move speed
	public int price; //how much it costs to buy
	public float health; //health bar
	
}
