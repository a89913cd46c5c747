/*
 * Holds a slot's position index, which stays -1 until assigned.
 */
using UnityEngine;

public class CSlotId : MonoBehaviour {

	private int positionId = -1;

	public int PositionId{
		get { return positionId;}
		set { positionId = value;}
	}
}
