/*
 * Plays a one-shot hazard, a stone hand or a worm, with particles, animation and sound, and
 * triggers an earthquake through the in-game manager.
 */
using UnityEngine;

public class Extra : MonoBehaviour {

	public enum TypeExtra
	{	StoneHand,
		Worm	
	}
	public Animation anim;
	public ParticleSystem startParticles;
	public ParticleSystem endParticles;
	private bool inPlay=false;
	/// <summary>
	/// StepInCollider compares this against Random.Range(0,100), an integer from 0 to 99, so only
	/// 76 to 99 pass: about a 24% chance per step.
	/// </summary>
	private float chanceToHit=75;
	CameraAudio cAudio;
	public TypeExtra type=TypeExtra.StoneHand;
	DfManagerInGame dfManager;
	// Use this for initialization
	void Start () {
	    cAudio=FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
		anim.playAutomatically=false;
		dfManager=FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
	}
	
	public void StartExtra()
	{
		inPlay=true;
		startParticles.Play();
		switch(type)
		{
			case TypeExtra.StoneHand:
				anim.Play("Ruka smash");
				cAudio.PlayGameEffect("Ruka izranja i pada EHO low",cAudio.gameObject.transform.position);
				break;
			case TypeExtra.Worm:
				anim.Play("Crv Anim");
				cAudio.PlayGameEffect("crv udar",cAudio.gameObject.transform.position);
				break;
			default:
				anim.Play("Ruka smash");
				cAudio.PlayGameEffect("Ruka izranja i pada EHO low",cAudio.gameObject.transform.position);
				break;	
		}
	}
	public void StepInCollider()
	{ if(!inPlay && Random.Range(0,100)>chanceToHit)
			{
				StartExtra();
				// inPlay stays true for 75 seconds, which blocks any retrigger until ResetState
				// clears it.
				Invoke("ResetState",75);
			}
		
	}
	public void StartSmashing()
	{
		endParticles.Play();
		dfManager.StartEarthquake();
	}
	
	void ResetState()
	{
		inPlay=false;
	}
}
