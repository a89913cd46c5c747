/*
 * Drives one pooled boss enemy that walks a NavMeshAgent toward the nearest tower, attacks the
 * towers it touches, and shows its health on a floating progress bar. StartOrc resets the boss on
 * each spawn and hands a first target to StartControl. From there DirectMe, StartControl and
 * StartControlPosition choose between guarding, walking and fighting, while the coroutines
 * DestinationReached and DoRepathOnMesh keep the agent moving. enemyesInRange is the shared target
 * queue, and most methods treat index 0 as the current foe. Damage goes through Hit into the
 * HealthBar setter, which calls OnDeath at zero or below; OnDeath then starts RemoveCharacter,
 * which plays the final clip, updates counters and despawns the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OrcBossCharacter : MonoBehaviour
{
		/// <summary>
		/// Point that DoRepathOnMesh sends back to the agent when the boss stalls; it is reset to
		/// the boss's own position whenever the boss is parked.
		/// </summary>
		private Vector3 posTargeta = Vector3.zero;

		public bool isDestReacherActive;

		public bool isDestReacherActiveSliding;

		public DfManagerInGame dfManager;

		public CharacterPropertis propertis;

		public int damage;

		public GameObject mydestination;

		public NavMeshAgent navMesh;

		public bool isGenerate;

		public Animation anim;

		public AnimationClip walkAnim;

		public AnimationClip dieAnim;

		public AnimationClip defenseAnim;

		public AnimationClip attackAnim;

		public GameObject deathEffect, hitEffect;

		public dfProgressBar progress;

		private Vector3 lastPos = Vector3.zero;

		/// <summary>
		/// Grows by 0.1 for each stalled check in DoRepathOnMesh and drops back to 1.2 once the
		/// boss has moved.
		/// </summary>
		private float repathTime = 1.2f;

		[SerializeField]
		public float health = 1200f;

		/// <summary>
		/// Full-bar value: the progress bar shows health as a percentage of this.
		/// </summary>
		public float hbHealth = 1500f;

		/// <summary>
		/// Ordered target queue. Touched or commanded targets are moved to the front, and
		/// CreateDamage, DirectMe and CheckIfMyTargetDead all look at index 0.
		/// </summary>
		public List<GameObject> enemyesInRange = new List<GameObject>();

		/// <summary>
		/// Each clip setter registers the clip on anim under the clip's own name, so that
		/// anim.Play(clip.name) works later; anim must already be assigned.
		/// </summary>
		public AnimationClip AttackAnim {
				get { return attackAnim; }
				set {
						attackAnim = value;
						anim.AddClip(attackAnim, attackAnim.name);
						anim[attackAnim.name].speed = 0.8f;
				}
		}

		public AnimationClip WalkAnim {
				get { return walkAnim; }
				set {
						walkAnim = value;
						anim.AddClip(walkAnim, walkAnim.name);
						// Walk speed follows propertis.speed, so propertis must be set before this
						// setter runs.
						anim[walkAnim.name].speed = propertis.speed;
				}
		}

		public AnimationClip DieAnim {
				get { return dieAnim; }
				set {
						dieAnim = value;
						anim.AddClip(dieAnim, dieAnim.name);
						anim[dieAnim.name].speed = 0.8f;
				}
		}

		public AnimationClip DefenseAnim {
				get { return defenseAnim; }
				set {
						defenseAnim = value;
						anim.AddClip(defenseAnim, defenseAnim.name);
				}
		}

		/// <summary>
		/// Setting the value also refreshes the bar, for example 750 against hbHealth 1500 shows
		/// 50. Any value at or below zero calls OnDeath, which ignores repeat calls once the
		/// collider is off.
		/// </summary>
		public float HealthBar {
				get { return health; }
				set {
						health = value;
						if (progress != null) {
								progress.Value = value != 0 ? 100 * value / hbHealth : 0;
						}
						if (health <= 0) {
								OnDeath();
						}
				}
		}

		public CharacterPropertis CharacterProper {
				get { return propertis; }
				set { propertis = value; }
		}

		public NavMeshAgent NavMesh {
				get { return navMesh; }
				set { navMesh = value; }
		}

		public void SetProgressBar()
		{
				// Takes a bar from the "ProgressBars" pool and makes it follow this boss 2.4 units
				// up, parented under the GUI.
				GameObject ProgressBar = PoolManager.Pools ["ProgressBars"].Spawn(dfManager.progressBars [0], new Vector3(0.0f, 1.0f, 0.0f), Quaternion.identity);
				var fObject = ProgressBar.GetComponent<dfFollowObject>();
				if (fObject != null) {
						fObject.attach = transform.gameObject;
						fObject.transform.parent = dfManager.GUI.transform;
						progress = ProgressBar.GetComponent<dfProgressBar>();
						progress.ProgressColor = Color.red;
						fObject.enabled = true;
						fObject.offset.y = 2.4f;
				}
				// Assigning through the property rather than the field refills the bar, so 1500 of
				// 1500 shows 100.
				HealthBar = hbHealth;
		}

		private void LoadOrcBossAnimations()
		{
				DieAnim = (AnimationClip)Resources.Load("Prefabs/Characters/OrcBossAnimacije/DeathOrcBoss");
				DefenseAnim = (AnimationClip)Resources.Load("Prefabs/Characters/OrcBossAnimacije/idle");
				AttackAnim = (AnimationClip)Resources.Load("Prefabs/Characters/OrcBossAnimacije/UdaracOrcBoss");
				// WalkAnim is set last here, and its setter reads propertis.speed.
				WalkAnim = (AnimationClip)Resources.Load("Prefabs/Characters/OrcBossAnimacije/run");
		}

		/// <summary>
		/// Runs once for each spawn from the pool. The handlers added here are removed in
		/// RemoveCharacter or DeActivated, which keeps them from piling up across reuses.
		/// </summary>
		public void StartOrc()
		{
				gameObject.tag = "orc";
				dfManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
				enemyesInRange.Clear();
				mydestination = null;
				navMesh = GetComponent<NavMeshAgent>();
				navMesh.enabled = true;
				// Parks the agent at its current spot so it stays put until StartControl gives it
				// a real destination.
				if (navMesh.isActiveAndEnabled) {
						navMesh.destination = transform.position;
						posTargeta = transform.position;
						isDestReacherActive = false;
						navMesh.Stop();
				}
				collider.enabled = true;

				dfManager.onGameOver += OnDeath;
				dfManager.onCharDied += CheckIfMyTargetDead;
				LoadOrcBossAnimations();
				damage = 45;
				// Written to the field directly, so the bar is not refreshed until SetProgressBar
				// runs below.
				health = 1500f;
				hbHealth = 1500f;
				navMesh.speed = 1.5f;
				anim.Play(defenseAnim.name);
				SetProgressBar();
				if (!isGenerate)
						DirectMe();
				// The Human flag picks the tower source: ai.listTower for the AI case,
				// allAliveTowers otherwise.
				if (!DfManagerInGame.Human)
						StartControl(GetMeTargetTowerAI());
				else
						StartControl(GetMeTargetTower());
		}

		/// <summary>
		/// Runs on each death that dfManager broadcasts. It forgets the dead object whether it sat
		/// in the queue or was only the chase target, then re-plans with DirectMe while the agent
		/// is active.
		/// </summary>
		void CheckIfMyTargetDead(GameObject deadEnemy)
		{
				if (enemyesInRange.Contains(deadEnemy)) {
						mydestination = null;
						if (navMesh.isActiveAndEnabled) {
								StopCoroutine("DestinationReached");
								enemyesInRange.Remove(deadEnemy);
								Debug.Log("Removing " + deadEnemy.name);
						}
				} else if (mydestination == deadEnemy) {
						mydestination = null;
						if (navMesh.isActiveAndEnabled) {
								StopCoroutine("DestinationReached");
						}
				}
				if (navMesh.isActiveAndEnabled)
						DirectMe();
		}

		void DirectMe()
		{
				// OnDeath untags dead characters, so an untagged head entry is treated as gone.
				// Only the first entry is checked.
				if (enemyesInRange.Count > 0 && enemyesInRange [0].tag == "Untagged")
						enemyesInRange.RemoveAt(0);
				if (enemyesInRange.Count > 0) {
						transform.LookAt(navMesh.destination);
						// Touching the head target means an immediate attack; otherwise the boss
						// chases it through DestinationReached.
						if (collider.bounds.Intersects(enemyesInRange [0].collider.bounds)) {
								AttackEnemy();
						} else {
								anim.Play(walkAnim.name);
								if (enemyesInRange.Count > 0) {
										mydestination = enemyesInRange [0];
										StartCoroutine("DestinationReached");
								} else {
										if (!DfManagerInGame.Human)
												StartControl(GetMeTargetTowerAI());
										else
												StartControl(GetMeTargetTower());
								}
						}
				} else {
						if (!DfManagerInGame.Human)
								StartControl(GetMeTargetTowerAI());
						else
								StartControl(GetMeTargetTower());
				}
		}

		void OnTriggerEnter(Collider other)
		{
				if (HealthBar <= 0)
						return;
				switch (other.transform.tag) {
				case "humanTower":
						FightAfterCollision(other.gameObject);
						break;
				}
		}

		/// <summary>
		/// Moves the enemy to the front of the queue, removing it first if it is already present so
		/// it appears only once, then halts and attacks.
		/// </summary>
		void FightAfterCollision(GameObject enemy)
		{
				if (!enemyesInRange.Contains(enemy))
						enemyesInRange.Insert(0, enemy);
				else {
						enemyesInRange.RemoveAt(enemyesInRange.IndexOf(enemy));
						enemyesInRange.Insert(0, enemy);
				}
				mydestination = enemy;
				if (navMesh.isActiveAndEnabled)
						navMesh.Stop();
				transform.LookAt(enemy.transform);
				AttackEnemy();
		}

		/// <summary>
		/// Every 1.2 seconds, if the boss moved 0.5 units or less since the last check, the agent
		/// is resent to posTargeta. For example, a move from (0,0,0) to (0.3,0,0) counts as
		/// stalled. The loop ends once isDestReacherActive is cleared, as AttackEnemy does.
		/// </summary>
		IEnumerator DoRepathOnMesh()
		{
				while (isDestReacherActive) {
						if (Vector3.Distance(lastPos, transform.position) <= 0.5f) {
								navMesh.destination = posTargeta;
								repathTime = repathTime + 0.1f;
						} else
								repathTime = 1.2f;
						lastPos = transform.position;
						yield return new WaitForSeconds(1.2f);
				}
		}

		/// <summary>
		/// DeActivated and RemoveCharacter detach this method from onDefenceAttackChanged. Each
		/// call clears the queue and stops both movement coroutines before choosing a new course.
		/// </summary>
		public void StartControl(Transform transf)
		{
				if (gameObject.activeSelf) {
						enemyesInRange.Clear();
						StopCoroutine("DestinationReached");
						StopCoroutine("DoRepathOnMesh");
						// If the boss is already touching the target, it does not walk. At its own
						// "orcTower", or at itself when no tower is left, it stands on guard facing
						// orcHome; otherwise it fights at once.
						if (collider.bounds.Intersects(transf.collider.bounds)) {
								if (navMesh.isActiveAndEnabled) {
										navMesh.destination = transform.position;
										posTargeta = transform.position;
										isDestReacherActive = false;
										navMesh.Stop();
								}
								if (transf.tag == "orcTower" || transf == transform) {
										transform.rotation = dfManager.orcHome.rotation;
										anim.Play(defenseAnim.name);
								} else
										FightAfterCollision(transf.gameObject);
						} else {
								anim.Play(walkAnim.name);
								try {
										if (navMesh.isActiveAndEnabled) {
												mydestination = null;
												// Only "humanTower" targets get a fresh destination,
												// on a point from Helpers.PointOnCircleHuman:
												// MainTower uses Constants.POINT_ON_CIRCLE and other
												// towers use 0.5. For any other tag the boss keeps
												// its old destination.
												if (transf.tag == "humanTower") {
														if (transf.name == "MainTower")
																navMesh.destination = Helpers.PointOnCircleHuman(Constants.POINT_ON_CIRCLE, transf.position);
														else
																navMesh.destination = Helpers.PointOnCircleHuman(0.5f, transf.position);
														posTargeta = navMesh.destination;
														isDestReacherActive = true;
														StartCoroutine("DoRepathOnMesh");
												}
												transform.LookAt(navMesh.destination);
										}
								} catch {
										if (gameObject.activeSelf) {
												navMesh = GetComponent<NavMeshAgent>();
												mydestination = null;
												if (transf.tag == "orcTower") {
														navMesh.destination = Helpers.PointOnCircleOrc(Constants.POINT_ON_CIRCLE, transf.position);
												} else if (transf.tag == "humanTower") {
														navMesh.destination = Helpers.PointOnCircleHuman(Constants.POINT_ON_CIRCLE, transf.position);
												}
										}
								}
						}
				}
		}

		/// <summary>
		/// Handles direct attack orders and is detached from onAttackObject on removal. Bosses with
		/// isGenerate set ignore it. A touched target is fought only if it is a "humanTower";
		/// otherwise the boss walks and chases it.
		/// </summary>
		public void StartControlPosition(Transform transf)
		{
				if (gameObject.activeSelf && !isGenerate) {
						StopCoroutine("DoRepathOnMesh");
						StopCoroutine("DestinationReached");
						if (collider.bounds.Intersects(transf.collider.bounds)) {
								if (transf.tag == "humanTower")
										FightAfterCollision(transf.gameObject);
						} else {
								anim.Play(walkAnim.name);
								try {
										if (navMesh.isActiveAndEnabled) {
												navMesh.destination = transf.position;
												transform.LookAt(navMesh.destination);
										}
								} catch {
										if (gameObject.activeSelf) {
												navMesh = GetComponent<NavMeshAgent>();
												navMesh.destination = transf.position;
										}
								}
								if (!enemyesInRange.Contains(transf.gameObject)) {
										enemyesInRange.Insert(0, transf.gameObject);
										mydestination = transf.gameObject;
										StartCoroutine("DestinationReached");
								} else {
										enemyesInRange.RemoveAt(enemyesInRange.IndexOf(transf.gameObject));
										enemyesInRange.Insert(0, transf.gameObject);
										mydestination = transf.gameObject;
										StartCoroutine("DestinationReached");
								}

								anim.Play(walkAnim.name);
						}
				}
		}

		/// <summary>
		/// Every 0.1 seconds it re-aims the agent at the target's current position until the boss
		/// touches it. On contact it attacks a "humanTower" and clears mydestination, which ends
		/// the loop. The loop also ends if the target goes inactive or the agent is disabled.
		/// Exceptions are logged and the loop carries on.
		/// </summary>
		IEnumerator DestinationReached()
		{
				while (mydestination != null && mydestination.activeSelf) {
						if (!collider.bounds.Intersects(mydestination.collider.bounds)) {
								try {
										if (navMesh.isActiveAndEnabled) {
												navMesh.SetDestination(mydestination.transform.position);
												transform.LookAt(navMesh.destination);
										} else {
												mydestination = null;
										}
								} catch {
										Debug.Log("ovde puca");
								}
						} else {
								if (mydestination.tag == "humanTower")
										AttackEnemy();													
								mydestination = null;
						}
						yield return new WaitForSeconds(0.1f);
				}
		}

		public void Hit(float damage)
		{
				// Hits are ignored once the boss is dead. Otherwise the subtraction goes through
				// HealthBar, so 1500 minus 45 leaves 1455 and the bar shows 97.
				if (HealthBar <= 0)
						return;
				if (health > 0)
						OnHit();
				HealthBar -= damage;
		}

		void OnHit()
		{
				if (hitEffect) {
						PoolManager.Pools ["Particles"].Spawn(hitEffect, transform.position, hitEffect.transform.rotation);
				}
		}

		/// <summary>
		/// Turns toward the head target on the horizontal plane only, keeping its own y. Only a
		/// "humanTower" with a Tower component takes damage.
		/// </summary>
		public void CreateDamage()
		{
				if (enemyesInRange.Count > 0) {
						transform.LookAt(new Vector3(enemyesInRange [0].transform.position.x, transform.position.y,
								enemyesInRange [0].transform.position.z));
						switch (enemyesInRange [0].gameObject.tag) {
						case "humanTower":
								{
										Tower tow = enemyesInRange [0].GetComponent<Tower>();
										if (tow != null) {
												tow.Hit(damage);
												// The boss pays for each blow. damage / 2 is integer
												// division, so 45 costs the boss 22 health.
												Hit(damage / 2);
										}
										break;
								}						
						}
				}
		}

		public void StartAttack(GameObject enemy)
		{
				if (navMesh.isActiveAndEnabled)
						navMesh.Stop();
				// A new enemy is appended at the end, so index 0 may still be another target. If
				// the enemy is already queued, the boss only halts and no attack starts.
				if (enemyesInRange.Count == 0 || !enemyesInRange.Contains(enemy)) {
						enemyesInRange.Add(enemy);
						AttackEnemy();
				}
		}

		void AttackEnemy()
		{
				// Clearing this flag ends DoRepathOnMesh at its next check.
				isDestReacherActive = false;
				if (navMesh.isActiveAndEnabled)
						navMesh.Stop();
				anim.Play(attackAnim.name);
		}

		/// <summary>
		/// The tag changes before the activity check, so even an inactive boss stops matching
		/// "orc". A boss already dead (its collider off) is not taken through its death again.
		/// </summary>
		void OnDeath()
		{
				gameObject.tag = "Untagged";
				if (gameObject.activeSelf && collider.enabled) {										
						collider.enabled = false;
						enemyesInRange.Clear();
						mydestination = null;						
						if (navMesh.isActiveAndEnabled) {							
								navMesh.Stop();
								navMesh.enabled = false;
						}
						// Coroutines are stopped before RemoveCharacter starts, so the removal
						// coroutine itself is not cancelled.
						StopAllCoroutines();
						// This broadcast reaches other characters' CheckIfMyTargetDead.
						dfManager.OnCharDied(gameObject);
						if (name == "Golem")
								dfManager.Victory = true;
						StartCoroutine("RemoveCharacter");
						if (DfManagerInGame.Human)
								dfManager.Food += 25;
				}
		}

		/// <summary>
		/// Immediate removal: no final clip plays and no counters change. The character and its bar
		/// go back to their pools at once, and the bar is reparented under its pool.
		/// </summary>
		public void DeActivated()
		{
				if (navMesh != null && navMesh.isActiveAndEnabled)
						navMesh.Stop();
				if (DfManagerInGame.Human) {
						dfManager.ai.onDefenceAttackChanged -= StartControl;
						dfManager.ai.onAttackObject -= StartControlPosition;
				} else {
						dfManager.onDefenceAttackChanged -= StartControl;
						dfManager.onAttackObject -= StartControlPosition;
				}
				enemyesInRange.Clear();
				dfManager.onCharDied -= CheckIfMyTargetDead;
				dfManager.onGameOver -= OnDeath;
				PoolManager.Pools ["Characters"].Despawn(gameObject);
				if (progress != null && progress.transform.gameObject.activeSelf) {
						PoolManager.Pools ["ProgressBars"].Despawn(progress.transform.gameObject);
						var fObject = progress.transform.GetComponent<dfFollowObject>();						
						if (fObject != null) {
								fObject.attach = null;
								fObject.transform.parent = PoolManager.Pools ["ProgressBars"].transform;
						}
						progress = null;
				}
		}

		/// <summary>
		/// Runs after OnDeath. With health at zero or below it shows the death effect and clip;
		/// with health left, as when onGameOver fires, it stands on guard facing orcHome. It then
		/// waits out the clip's length before tidying up.
		/// </summary>
		IEnumerator RemoveCharacter()
		{
				enemyesInRange.Clear();

				if (DfManagerInGame.Human) {
						dfManager.ai.onDefenceAttackChanged -= StartControl;
						dfManager.ai.onAttackObject -= StartControlPosition;
				} else {
						dfManager.onDefenceAttackChanged -= StartControl;
						dfManager.onAttackObject -= StartControlPosition;
				}

				if (health <= 0) {
						if (deathEffect) {
								PoolManager.Pools ["Particles"].Spawn(deathEffect, transform.position, Quaternion.identity);						
						}
						if (dieAnim) {
								anim.Play(dieAnim.name);
								yield return new WaitForSeconds(dieAnim != null ? dieAnim.length : 1);
						}
				} else {
						if (defenseAnim) {
								transform.rotation = dfManager.orcHome.rotation;
								anim.Play(defenseAnim.name);
								yield return new WaitForSeconds(defenseAnim != null ? defenseAnim.length : 1);
						}
				}
				// progress is used without a null check here, so the bar from SetProgressBar must
				// still be attached.
				PoolManager.Pools ["ProgressBars"].Despawn(progress.transform.gameObject);
				var fObject = progress.transform.GetComponent<dfFollowObject>();
				if (fObject != null) {
						fObject.attach = null;
						fObject.transform.parent = PoolManager.Pools ["ProgressBars"].transform;
				}
				progress = null;

				dfManager.onCharDied -= CheckIfMyTargetDead;
				dfManager.onGameOver -= OnDeath;
				// In the AI case the count for soldier type propertis.id, from 1 to 3, goes down,
				// unless isGenerate is set. Otherwise the kill tallies go up and ai.liveSoldiers
				// goes down.
				if (!DfManagerInGame.Human && dfManager) {
						switch (propertis.id) {
						case 1:
								if (!isGenerate)
										dfManager.Soldier1--;
								break;
						case 2:
								if (!isGenerate)
										dfManager.Soldier2--;
								break;
						case 3:
								if (!isGenerate)
										dfManager.Soldier3--;
								break;
						}
				} else {
						if (dfManager.LoggedIn)
								dfManager.Killed++;
						dfManager.EnemyWasKilled++;
						dfManager.ai.liveSoldiers--;
				}
				yield return new WaitForSeconds(10f);
				// The body stays in the scene for 10 seconds before it returns to the "Characters"
				// pool.
				PoolManager.Pools ["Characters"].Despawn(gameObject);
		}

		/// <summary>
		/// Picks the nearest entry of allAliveTowers, falling back to the first. For distances 5, 3
		/// and 8, the first tower is taken when 5 is not below 5, and the second wins with 3. With
		/// no towers it returns the boss's own transform, which StartControl treats as guarding.
		/// </summary>
		public Transform GetMeTargetTower()
		{
				Transform towObj = null;
				if (dfManager.allAliveTowers.Count > 0) {
						float distance = Vector3.Distance(gameObject.transform.position, dfManager.allAliveTowers [0].transform.position);
						foreach (Tower tow in dfManager.allAliveTowers) {
								float dist2 = Vector3.Distance(gameObject.transform.position, tow.transform.position);
								if (dist2 < distance) {
										distance = dist2;
										towObj = tow.transform;
								} else if (towObj == null) {
										towObj = tow.transform;
								}
						}
				} else {
						towObj = transform;
						navMesh.Stop();
				}
				return towObj;
		}

		/// <summary>
		/// Same nearest-tower search over ai.listTower, and it also appends every listed tower to
		/// the queue if missing.
		/// </summary>
		public Transform GetMeTargetTowerAI()
		{

				Transform towObj = null;
				if (dfManager.ai.listTower.Count > 0) {
						float distance = Vector3.Distance(gameObject.transform.position, dfManager.ai.listTower [0].transform.position);
						foreach (Tower tow in dfManager.ai.listTower) {
								float dist2 = Vector3.Distance(gameObject.transform.position, tow.transform.position);
								if (dist2 < distance) {
										distance = dist2;
										towObj = tow.transform;
								} else if (towObj == null) {
										towObj = tow.transform;
								}
								if (!enemyesInRange.Contains(tow.gameObject))
										enemyesInRange.Add(tow.gameObject);
						}
				} else {
						towObj = transform;
						navMesh.Stop();
				}
				return towObj;
		}
}
