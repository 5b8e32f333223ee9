using UnityEngine;

/// <summary>
/// Enemy unit brain: picks the player as target, faces and fires at it, drops it when far, or walks
/// to a commanded point.
/// </summary>
public class AI : MonoBehaviour
{

    public MonoControl control;
    public CombatEntity actor;

    //actor components
    public Weapon activeWeapon;

    
    //AI stuff
    public Objective mainObjective;

    public Objective secondaryObjective;
    public Vector3 targetLocation;
    bool obeysPlayer;
    bool sendTo;
    
    void Start()
    {
        control = this.gameObject.Control();
        SetObjectives();
    }

    /// <summary>
    /// Subscribes on every enable and nothing here unsubscribes, so re-enabling adds the handler
    /// again.
    /// </summary>
    void OnEnable()//subsriptions!
    {
        TroopCommand.MoveToCoordinateBroadcast += DebugMoveOnCommand;
    }
    // Update is called once per frame
    void Update()
    {
        // Order matters: target is chosen before facing and firing, and dropped last so a target
        // lost this frame is still shot at once.
        SetHostileObjective();
        LookAtTarget();
        TryFire();
        LoseTarget();
    }

    void FixedUpdate()
    {
         MoveTo();
    }

    void SetObjectives()
    {
        mainObjective = new Objective();
        actor = this.gameObject.Control().actor;
        activeWeapon = this.gameObject.Control().actor.primaryWeapon;
        }
    
    /// <summary>
    /// A move command overrides chasing until the unit gets within a quarter of its weapon range.
    /// </summary>
    void DebugMoveOnCommand(Vector3 newTarget)
    {
        Debug.Log("Receiving moveto command");
        targetLocation = newTarget;
        sendTo = true;
    }

    void TryFire()
    {   
        //draw firing range from character's weapon
        //get its distance
        //center at character

        float range = actor.primaryWeapon.range;

        //if hostile objective, then test if hostile objective is within firing range
        if (mainObjective.hostileFocus != null && Vector3.Distance(this.gameObject.transform.position, mainObjective.hostileFocus.transform.position) < range)
        {
            //if so, then fire
            this.gameObject.GetComponent<FireControl>().RequestFire();
        }
        
    }

    void SetHostileObjective()
    {
        // Acquires the player within 1.5 times weapon range; with range 10 that is 15 units.
        if (Vector3.Distance(BattleMaster.playerBattleToken.transform.position, this.gameObject.transform.position) <= activeWeapon.range * 1.5)
        {
            mainObjective.hostileFocus = BattleMaster.playerBattleToken;
        }
    }

    void MoveTo()
    {
        // The unit stands still unless the chase below sets its velocity again this step.
        this.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Chasing only runs when no move command is pending.
        if(sendTo == false)
        {
            //if the ai can't see its own primary objective hostile, then head towards where it last saw it
            if (mainObjective.hostileFocus != null)
            {
                targetLocation = mainObjective.hostileFocus.transform.position;

                // Keeps closing in while at or beyond three quarters of range, so with range 10 it
                // stops pushing at 7.5.
                if(Vector3.Distance(this.gameObject.transform.position, targetLocation) >= activeWeapon.range*0.75)
                {
                    LookAtTarget();
                    BeelineToTarget();
                }
            }
        }
        else if (sendTo)
        {
            //don't run methods to do this
            Debug.Log("AI character on the move");
            Vector3 turnTo = targetLocation;
            turnTo.z = 0;
            Vector3 origin = gameObject.transform.position;
            turnTo.x = turnTo.x - origin.x;
            turnTo.y = turnTo.y - origin.y;
            float angle = Mathf.Atan2(turnTo.y, turnTo.x) * Mathf.Rad2Deg;
            angle = angle + Rules.rotationAdjust;
            this.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f,0f,angle));
            float speed = this.gameObject.Control().actor.adjustedSpeed;
            // Moves along local up by speed times frame time, matching the facing set just above.
            this.gameObject.transform.Translate(new Vector3(0,Time.deltaTime * speed, 0));
            // Command ends within a quarter of range, 2.5 units for range 10.
            if (Vector3.Distance(this.gameObject.transform.position, targetLocation) < actor.primaryWeapon.range*0.25) {
                sendTo = false;}
        }
    }

    void LoseTarget()
    {
        //if it has focused on a main target, and it's too far away, then give up
        if (mainObjective.hostileFocus != null && Vector3.Distance(mainObjective.hostileFocus.transform.position, this.gameObject.transform.position) >= actor.primaryWeapon.range * 2.5)
        {
            mainObjective.hostileFocus = null;
        }
    }

    void LookAtTarget()
    {
        if (mainObjective.hostileFocus != null)
        {
            Vector3 turnTo = mainObjective.hostileFocus.transform.position;//direction goes here
            turnTo.z = 0;
            Vector3 origin = gameObject.transform.position;
            turnTo.x = turnTo.x - origin.x;
            turnTo.y = turnTo.y - origin.y;
            float angle = Mathf.Atan2(turnTo.y, turnTo.x) * Mathf.Rad2Deg;
            angle = angle + Rules.rotationAdjust;
            this.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f,0f,angle));
        }
    }

    void BeelineToTarget()
    {
        float speed = this.gameObject.Control().actor.adjustedSpeed;
        // Velocity is scaled by the fixed step, so the effective speed is far lower than
        // adjustedSpeed itself.
        this.gameObject.GetComponent<Rigidbody2D>().velocity = transform.up * speed * Time.fixedDeltaTime;
    }
}
