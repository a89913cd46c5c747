/*
 * Every four seconds, points this object's renderer at a randomly picked scene lightmap, for as
 * long as the object lives.
 */
using UnityEngine;
using System.Collections;

public class BrisiLajtmapu : MonoBehaviour {
	void Start () {
		StartCoroutine("DeleteWithDelay");
	}
	
	private IEnumerator DeleteWithDelay () {
		while(true) {
			int id = Random.Range(0, LightmapSettings.lightmaps.Length);
			renderer.lightmapIndex = id;
			yield return new WaitForSeconds(4.0f);
		}
	}
	void Update () {
	}
}
