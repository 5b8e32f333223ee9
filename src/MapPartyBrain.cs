/*
 * Drives one campaign-map party each frame through Observe, Orient, Decide and Act, reading
 * purpose, targetRef and hostPlanet from the PartyMono component on the same object. Observe
 * resolves the objective: pillage and attack parties chase the player token, while escort parties
 * look up a settlement by name and register as its guard. Orient checks whether the objective
 * shares the party's planet, and Act moves pillage parties toward it only then. The objective name
 * is written back to targetRef every frame and whenever the serialize broadcast fires.
 */
using UnityEngine;

public class MapPartyBrain : MonoBehaviour {

    public GameObject objectiveObject; //attach to something here
    public bool onSamePlanet = false;
    public Vector3 randomPoint = new Vector3(-1, -1, -1);
    public string objectiveString = "";

    /// <summary>
    /// Runs the first two steps before any Update, so the objective and onSamePlanet are set before
    /// the first Act.
    /// </summary>
    void Awake()
    {
        Observe();
        Orient();
    }

    void Update() {
        MapOODA();
    }

    void OnEnable()
    {
        Common.SerializeMonoBroadcast += SerializeThings;
    }

    /// <summary>
    /// Unsubscribing here keeps the static broadcast from calling into a disabled or destroyed
    /// party.
    /// </summary>
    void OnDisable()
    {
        Common.SerializeMonoBroadcast -= SerializeThings;
    }

    void MapOODA() //invoke this to perform -- intent is to internalize as much as we can
    {
        Observe();
        Orient();
        Decide();
        Act();
    }

    void Observe() //get the latest world state taken in
    {
        //determining targets, maybe to another party?
        GetObjective();
    }

    void Orient()
    {
        // With no objective, toPlanet stays empty, so this is true only if the party's own
        // hostPlanet is also empty.
        onSamePlanet = objectiveOnPlanet(); //we should always have a valid objective

    }

    void Decide()
    {
        SerializeThings();
    }

    void Act()
    {
        if (gameObject.GetComponent<PartyMono>().campaignParty.purpose == CampaignParty.PartyArchetype.escort)
        {
            Patrol();
        }

        if (onSamePlanet && gameObject.GetComponent<PartyMono>().campaignParty.purpose == CampaignParty.PartyArchetype.pillage)
        {
            MoveToPoint(objectiveObject.transform.position);
        }

    }

    void GetObjective()
    {
        // targetRef is adopted only while objectiveString is empty; later changes to targetRef are
        // overwritten by SerializeThings on the next Decide.
        if (objectiveString == "" && GetComponent<PartyMono>().campaignParty.targetRef != null)
        {
            objectiveString = GetComponent<PartyMono>().campaignParty.targetRef;
        }

        // Unity's null check is also true for a destroyed GameObject, so a lost objective is
        // looked up again on the next frame.
        if (objectiveObject == null)
        {
            PartyMono myParty = gameObject.GetComponent<PartyMono>(); //we need this since we have two possible purposes with this decision tree, and later we'll have three

                if (isPillage())
                {
                    objectiveObject = Master.staticMaster.playerTokenTrue;
                }

                if (isAttack())
                {
                    objectiveObject = Master.staticMaster.playerTokenTrue;
                }

                if (isEscort())
                {
                // GameObject.Find returns null when no active object has that name, and the lookup
                // then repeats every frame.
                objectiveObject = GameObject.Find(objectiveString); //for now this is the name of the settlement, which is also the GameObject's name
                    if(objectiveObject != null && objectiveObject.GetComponent<SettlementBrain>() != null)
                    {
                    objectiveObject.GetComponent<SettlementBrain>().guardParty = gameObject; //assign us to that settlement
                    }

            }

        }
    }

    private bool isAttack()
    {
        if (gameObject.GetComponent<PartyMono>().campaignParty.purpose == CampaignParty.PartyArchetype.attack)
        {
            return true;
        }

        return false;
    }

    private bool isPillage()
    {
        if (gameObject.GetComponent<PartyMono>().campaignParty.purpose == CampaignParty.PartyArchetype.pillage)
        {
            return true;
        }

        return false;
    }

    private bool isEscort()
    {
        if(gameObject.GetComponent<PartyMono>().campaignParty.purpose == CampaignParty.PartyArchetype.escort)
        {
            return true;
        }

        return false;
    }

    private bool objectiveOnPlanet()
    {
        string myPlanet = GetComponent<PartyMono>().campaignParty.hostPlanet;
        string toPlanet = "";

        if(objectiveObject != null)
        {
            if(objectiveObject.GetComponent<PartyMono>() != null)
            {
                toPlanet = objectiveObject.GetComponent<PartyMono>().campaignParty.hostPlanet;
            }
            // Checked after PartyMono, so an object carrying both components reports the
            // settlement's homePlanet.
            if (objectiveObject.GetComponent<SettlementMono>() != null)
            {
                toPlanet = objectiveObject.GetComponent<SettlementMono>().assignedSettlement.homePlanet;
            }

        }

        if(toPlanet == myPlanet)
        {
            return true;
        }

        return false;
    }

    private void Patrol()
    {
    }

    /// <summary>
    /// Flattens the target onto the XY plane, turns to face it, then moves 0.1 units per second
    /// along local Y. For example, a target straight to the right gives Atan2 = 0, so the final
    /// angle is just Rules.rotationAdjust.
    /// </summary>
    void MoveToPoint(Vector3 destination)
    {
        destination.z = 0;
        Vector3 posDif = transform.position;
        destination.x -= posDif.x;
        destination.y -= posDif.y;

        float radAngle = Mathf.Atan2(destination.y, destination.x);
        float angle = radAngle * Mathf.Rad2Deg;

        angle += Rules.rotationAdjust;

        gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

        float overtimeMoveSpeed = 0.1f;
        gameObject.transform.Translate(new Vector3(0, Time.deltaTime * overtimeMoveSpeed, 0));
    }

    void SerializeThings()
    {
        gameObject.GetComponent<PartyMono>().campaignParty.targetRef = objectiveString;
    }

}
