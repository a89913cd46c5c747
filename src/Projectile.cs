using UnityEngine;

/// <summary>
/// A shot from the "Projectiles" pool: a tower's missile chasing its target, or a lightning bolt
/// or meteor falling on a point (followEnemy off). On arrival it hurts, plays its impact and goes
/// back to the pool.
/// </summary>
public class Projectile : MonoBehaviour {

	public CameraAudio impactSound;
	// Side of the tower that fired; a chasing shot hurts only the other side.
	public bool human;
	public float damage;
	// On (prefab default): chase target. Off: fly to endPos and hurt every unit around it.
	public bool followEnemy = true;
	public Vector3 endPos;
	public Transform target;

	const float speed = 10f;
	// Units this close to endPos (ground distance) are hit by a shot on a point.
	const float radius = 1.5f;
	const string impactClip = "Impact";

	void Update(){
		// While the target lives the shot follows it; once it is gone the shot lands where the
		// target was last seen.
		if(followEnemy && TargetAlive()){
			endPos = target.position;
		}

		float step = speed * Time.deltaTime;
		if(Vector3.Distance(transform.position, endPos) > step){
			transform.position = Vector3.MoveTowards(transform.position, endPos, step);
			return;
		}
		transform.position = endPos;

		if(followEnemy){
			if(TargetAlive()){
				HitTarget();
			}
		}else{
			HitAround();
		}
		if(impactSound != null){
			impactSound.PlayGameEffect(impactClip, endPos);
		}
		target = null;
		PoolManager.Pools["Projectiles"].Despawn(gameObject);
	}

	bool TargetAlive(){
		return target != null && target.gameObject.activeInHierarchy;
	}

	// Dead units are "Untagged", so they are not hit again.
	void HitTarget(){
		string tag = target.tag;
		if(human){
			if(tag == "orc" || tag == "orcTower"){
				Hurt(target.gameObject);
			}
		}else{
			if(tag == "human" || tag == "humanTower"){
				Hurt(target.gameObject);
			}
		}
	}

	// Lightning and meteors hit both sides.
	void HitAround(){
		Vector3 ground = new Vector3(endPos.x, 0f, endPos.z);
		foreach(string side in new string[] { "human", "orc" }){
			foreach(GameObject unit in GameObject.FindGameObjectsWithTag(side)){
				Vector3 pos = unit.transform.position;
				if(Vector3.Distance(new Vector3(pos.x, 0f, pos.z), ground) <= radius){
					Hurt(unit);
				}
			}
		}
	}

	void Hurt(GameObject go){
		HumanCharacter humanChar = go.GetComponent<HumanCharacter>();
		if(humanChar != null) humanChar.Hit(damage);
		HumanBossCharacter humanBoss = go.GetComponent<HumanBossCharacter>();
		if(humanBoss != null) humanBoss.Hit(damage);
		OrcCharacter orcChar = go.GetComponent<OrcCharacter>();
		if(orcChar != null) orcChar.Hit(damage);
		OrcBossCharacter orcBoss = go.GetComponent<OrcBossCharacter>();
		if(orcBoss != null) orcBoss.Hit(damage);
		GolemCharacter golem = go.GetComponent<GolemCharacter>();
		if(golem != null) golem.Hit(damage);
		Tower tower = go.GetComponent<Tower>();
		if(tower != null) tower.Hit(damage);
	}
}
