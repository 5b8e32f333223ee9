/*
 * Reads the player's keyboard and mouse while on foot and drives the token. Unless tactical pause
 * is on, Update turns the sprite toward the cursor, sets the sprint and aim flags, and handles
 * weapon cycling, reload, firing, interact and carry keys. FixedUpdate turns the stored input into
 * a Rigidbody2D velocity. Interact first takes the token off any vehicle, then acts on the
 * interact object's archetype: it hides the foot sprite at a vehicle door or uses a supply box.
 */
using UnityEngine;

public class FootControls : MonoBehaviour {
	public GameObject footGO;

	public CombatEntity actor;

	public PrimaryControls controlMaster;

	[SerializeField]
	public Rigidbody2D fiziksHost;
	private float editedSpeed;

	private Vector2 movement;
	public FireControl fireControl;

	void Start() {
		Assign();
	}

	void Update() {
		if (!TacticalMode.tacticalPause) {
			ScanMovement();
			ScanAim();
			ScanSwitchGun();
			ScanFiring();
			ScanInteract();
			ScanGrabDrop();
		}
	}

	void FixedUpdate() {
		Step();
	}

	void ScanMovement() {
		void CalcRotate() {
			if (Time.timeScale != 0) {
				Camera mainCam = Camera.main;
				Vector3 mousePos = Input.mousePosition;
				mousePos.z = 0;
				// Cursor and token are compared in screen space. The atan2 angle is measured in
				// degrees from the +x axis, so a cursor straight above gives 90 before
				// Rules.rotationAdjust is added.
				Vector3 relativePos = mainCam.WorldToScreenPoint(transform.position);
				mousePos.x = mousePos.x - relativePos.x;
				mousePos.y = mousePos.y - relativePos.y;
				float angle = Mathf.Atan2(mousePos.y, mousePos.x) * Mathf.Rad2Deg;
				angle += Rules.rotationAdjust;
				footGO.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
			}
		}
		
		void CalcSprint() {
			if (Input.GetKey(KeyCode.F)) {
				gameObject.Control().actor.sprinting = true;
			} else if (!Input.GetKey(KeyCode.F)) {
				gameObject.Control().actor.sprinting = false;
			}
		}

		void CalcStep() {
			float h = Input.GetAxis("Horizontal");
			float v = Input.GetAxis("Vertical");
			// Stored raw and normalized only in Step, so diagonal input moves no faster than
			// straight input.
			movement = new Vector2(h, v);
		}

		CalcRotate();
		CalcSprint();
		CalcStep();
	}


	// Pre-flight
	void Assign() {
		// The actor is taken from the foot object's parent, which carries the MonoControl; Step
		// recomputes editedSpeed on every physics step.
		actor = footGO.transform.parent.gameObject.Control().actor;
		editedSpeed = actor.adjustedSpeed;
	}

	// Mechanical
	void Step() {
		CalcSpeed();
		movement = movement.normalized;
		// Speed is multiplied by fixedDeltaTime, so the velocity set here scales with the physics
		// step length.
		fiziksHost.velocity = movement * editedSpeed * Time.fixedDeltaTime;
	}
	void CalcSpeed() {
		editedSpeed = footGO.transform.parent.gameObject.Control().actor.CalcMoveSpeed();
	}
	void ScanAim() {
		if (Input.GetMouseButton(1)) {
			actor.aiming = true;
		} else {
			actor.aiming = false;
		}
	}
	void ScanFiring() {
		// Only burst weapons fire from this method, on held mouse button 0, and carrying an object
		// stops the request.
		if (gameObject.Control().actor.primaryWeapon.fireMode == Weapon.FireType.burst) {
			if (Input.GetMouseButton(0)) {
				if (gameObject.Control().carriedObject == null) {
					Debug.Log("Mouse 0 clicked, requesting fire");
					fireControl.GetComponent<FireControl>().RequestFire();
				}
			}
		}
	}
	void ScanSwitchGun() {
		if (Input.GetKeyUp(KeyCode.Q)) {
			gameObject.Control().actor.CycleWeapons();
			Debug.Log("Player switching weapons");
		}
		if (Input.GetKeyUp(KeyCode.R)) {
			Debug.Log("Reload requested");
			fireControl.GetComponent<FireControl>().Reload(gameObject.Control());
		}
	}
	void ScanInteract() {
		void CalcPlayerEmbark() {
			Debug.LogWarning("Attempting to enter vehicle");
			GetIn();
		}
		void SupplyBoxInteract() {
			Debug.LogWarning("Attempting to use supply crate");
			if (gameObject.Control().interactObject != null) {
				gameObject.Control().interactObject.GetComponent<SupplyBox>().TryUse(gameObject);
			}
		}

		if (Input.GetKeyUp(KeyCode.E)) {
			Debug.LogWarning("Interact key pressed, checking conditions...");
			// GetOut runs on every E press before the interact check, so the token returns to the
			// on-foot state even when it is about to embark again.
			GetOut();
			if (BattleMaster.playerBattleToken.Control().interactObject == null) {
				Debug.Log("E key pressed, no interact object found");
			}
			if (BattleMaster.playerBattleToken.Control().interactObject != null) {
				Debug.LogWarning("Found interact object, deciding what to do with it...");
				// The interact object needs a MonoControl with an actor for this archetype check.
				if (BattleMaster.playerBattleToken.Control().interactObject.Control().actor.archetype == CombatEntity.EntityArchetype.VehicleInteractPoint) {
					CalcPlayerEmbark();
				} else if (BattleMaster.playerBattleToken.Control().interactObject.Control().actor.archetype == CombatEntity.EntityArchetype.Equipment) {
					SupplyBoxInteract();
				}
			}
		}
	}
	void ScanGrabDrop() {
		void CalcGrabDrop() {
			if (Input.GetKeyUp(KeyCode.G)) {
				// With an interact object in range G can only grab, and a carried object is
				// dropped only when nothing is in range.
				if (gameObject.Control().interactObject != null) {
					if (gameObject.Control().carriedObject == null) {
						if (gameObject.Control().interactObject.GetComponent<SupplyBox>() != null && gameObject.Control().interactObject.GetComponent<SupplyBox>().mayCarry == true) {
							GrabObject();
						}
					}
				} else if (gameObject.Control().interactObject == null) {
					if (gameObject.Control().carriedObject != null) {
						DropObject();
					}
				}
			}
		}
		void GrabObject() {
			gameObject.Control().carriedObject = gameObject.Control().interactObject;
			// The box takes the rotation of the "Player Sprite" child, moves to its "Object
			// Anchor" child and is parented there, so it follows the player.
			gameObject.Control().interactObject.gameObject.transform.rotation = gameObject.transform.Find("Player Sprite").gameObject.transform.rotation;
			gameObject.Control().interactObject.gameObject.transform.position = 
				gameObject.transform.Find("Player Sprite").gameObject.transform.Find("Object Anchor").gameObject.transform.position;
			gameObject.Control().interactObject.gameObject.transform.SetParent(gameObject.transform.Find("Player Sprite").gameObject.transform.Find("Object Anchor").gameObject.transform);
			// SetFunctional is switched off on grab and on again on drop; interactObject is
			// cleared so the carried box no longer counts as the interact target.
			gameObject.Control().interactObject.GetComponent<SupplyBox>().SetFunctional(false);
			gameObject.Control().interactObject = null;
		}
		void DropObject() {
			gameObject.Control().carriedObject.transform.SetParent(null);
			gameObject.Control().carriedObject.GetComponent<SupplyBox>().SetFunctional(true);
			gameObject.Control().carriedObject = null;
		}
		CalcGrabDrop();
	}
	void GetIn() {
		GameObject passenger = footGO;
		GameObject vehicle = BattleMaster.playerBattleToken.Control().interactObject;
		passenger.GetComponent<Collider2D>().enabled = false;
		// The foot object is hidden and moved to the primary door, and its parent is attached to
		// the door so the token rides with the vehicle.
		passenger.SetActive(false);
		passenger.transform.position = vehicle.Control().actor.vehicleStuff.primaryDoor.transform.position;
		passenger.gameObject.transform.parent.gameObject.transform.SetParent(vehicle.Control().actor.vehicleStuff.primaryDoor.transform);
	}
	void GetOut() {
		GameObject FindExitPoint(GameObject passenger) {
			GameObject exitPoint = passenger;
			return exitPoint;
		}
		GameObject player = BattleMaster.playerBattleToken;
		FindExitPoint(player);

		// Takes the token off a vehicle's door; with no parent this changes nothing.
		player.transform.SetParent(null);
		player.transform.rotation = Quaternion.identity;
		player.Control().sprite.GetComponent<Collider2D>().enabled = true;
		player.Control().sprite.SetActive(true);
		// Control returns to the foot pattern.
		player.GetComponent<PrimaryControls>().controlPattern = PrimaryControls.ControlPattern.foot;
	}
}
