/*
 * Runs one shooter's weapon timers and turns fire requests into projectiles. Update counts down
 * the shot and reload timers and bleeds off recoil. RequestFire reloads the shooter and primary
 * weapon from the MonoControl and fires only once the shot timer has run out and the weapon is not
 * reloading. A shot spends a round and resets the shot timer, while an empty magazine calls
 * Reload, which moves rounds from reserve and starts the reload delay.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireControl : MonoBehaviour {
	public MonoControl control;

	public GameObject primaryFirePoint;
	public GameObject secondaryFirePoint;

	private CombatEntity shooter;

	private Weapon hostWeapon;

	private List<GameObject> primaryRoundObjects = new List<GameObject>();
	private List<GameObject> secondaryRoundObjects = new List<GameObject>();

	public float firingTimer;
	public float magazineReloadTimer;
	public float recoilRecoveryTimer;

	void Start() {
		Assign();
	}

	void Update() {
		ManageShotDelay();
		ManageRecoil();
		ManageReloadDelay();
	}

	void Assign() {
		control = gameObject.Control();
		shooter = gameObject.Control().actor;
		hostWeapon = gameObject.Control().actor.primaryWeapon;
		firingTimer = 0;
		magazineReloadTimer = 0;
	}


	void ManageReloadDelay() {
		// The timer keeps falling below zero, and isReloading is cleared on every frame while it
		// stays at or below zero.
		magazineReloadTimer -= Time.deltaTime;
		if (magazineReloadTimer <= 0) {
			hostWeapon.isReloading = false;
		}
	}

	void ManageShotDelay() {
		firingTimer -= Time.deltaTime;
	}

	void ManageRecoil() {
		if (hostWeapon.currentRecoil > 0) {
			if (shooter.aiming) {
				// While aiming, recoil drops by AimedShots() per second instead of
				// recoilRecoveryRate; once it reaches zero or less neither branch runs.
				hostWeapon.currentRecoil -= hostWeapon.AimedShots() * Time.deltaTime;
			} else {
				hostWeapon.currentRecoil -= hostWeapon.recoilRecoveryRate * Time.deltaTime;
			}
		}
	}

	public void RequestFire() {
		shooter = control.actor;
		hostWeapon = shooter.primaryWeapon;
		// Requests are ignored while the time scale is zero.
		if (Time.timeScale != 0) {
			Debug.Log("Requesting fire: " + hostWeapon.weaponName);

			if (firingTimer <= 0 && !hostWeapon.isReloading) {
				Fire(hostWeapon, control);

			} else {
				Debug.Log("Waiting...");
			}
		}
	}


	void Fire(Weapon hostWeapon, MonoControl controlIn) {
		Debug.Log("Firing");
		if (hostWeapon.magazineRounds > 0) {
			switch(hostWeapon.fireMode) {
				case (Weapon.FireType.single):{
					BattleMaster.BuildBullet(hostWeapon, controlIn.gameObject);
					hostWeapon.magazineRounds--;
					// fireRate serves as the delay in seconds before the next shot, counted down
					// by ManageShotDelay.
					firingTimer = hostWeapon.fireRate;

					hostWeapon.currentRecoil += hostWeapon.recoilPerShot;
					// Accumulated recoil is capped at 0.25; the beam case adds none.
					if (hostWeapon.currentRecoil > 0.25f) {
						hostWeapon.currentRecoil = 0.25f;
					}
					break;
				} case (Weapon.FireType.burst): {
					BattleMaster.BuildBullet(hostWeapon, controlIn.gameObject);
					hostWeapon.magazineRounds--;
					firingTimer = hostWeapon.fireRate;

					hostWeapon.currentRecoil += hostWeapon.recoilPerShot;
					if (hostWeapon.currentRecoil > 0.25f) {
						hostWeapon.currentRecoil = 0.25f;
					}
					break;
				} case (Weapon.FireType.beam): {
					BattleMaster.BuildBeam(hostWeapon, controlIn.gameObject);
					hostWeapon.magazineRounds--;
					firingTimer = hostWeapon.fireRate;
					break;
				} default: {
					break;
				}
			}
		} else {
			// A request made with an empty magazine fires nothing and only reloads, so the next
			// shot waits for the reload delay.
			Reload(gameObject.Control());
		}
	}

	public void Reload(MonoControl shooter) {
		hostWeapon = shooter.actor.primaryWeapon;
		bool NonfullMagazine() {
			if (hostWeapon.magazineRounds < hostWeapon.magazineCap) {
				return true;
			} else {
				return false;
			}
		}
		bool UnusedRounds() {
			if (hostWeapon.reserveRounds > 0) {
				return true;
			} else {
				return false;
			}
		}

		if (NonfullMagazine() && UnusedRounds()) {
			// Example: a magazine at 3 of 10 with 4 in reserve takes all 4, ending at 7 with 0 in
			// reserve.
			for (short i = hostWeapon.magazineRounds; i < hostWeapon.magazineCap && hostWeapon.reserveRounds > 0; i++) {
				hostWeapon.reserveRounds--;
				hostWeapon.magazineRounds++;
			}

			// Set even when the magazine is only partly filled, and the timer always starts at the
			// full magazineReloadDelay.
			hostWeapon.isReloading = true;
			magazineReloadTimer = hostWeapon.magazineReloadDelay;
		}
	}

	void ResetPool(GameObject recycledRound, GameObject homeLocation) {
		recycledRound.GetComponent<IRecycle>().Recycle(recycledRound, homeLocation);
	}
}
