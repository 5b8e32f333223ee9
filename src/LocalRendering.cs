/*
 * Colors a unit's renderer by side, flashes it white when hit, and shows it only on its party's
 * planet. Start finds a renderer and sets the base color, Update times out any flash and restores
 * that color, and while enabled the component answers Common.RenderingPlanetBroadcast by showing
 * the child renderer only when the party's host planet matches the broadcast name.
 */
using UnityEngine;

public class LocalRendering : MonoBehaviour
{
    public Renderer rendering;

    #region Control And Color
    Color naturalColor = Color.red;
    /// <summary>
    /// flashCountdown is the flash length in seconds that HitFlash copies into flashCurrent, which
    /// Update then counts down.
    /// </summary>
    float flashCountdown = 0.2f;
    float flashCurrent = 0.3f;
    bool flashEffect = false;
    #endregion
    #region Monobehavior Methods
    private void Start()
    {
        Assign();
        CalcFriendFoeColors();
    }

    private void Update()
    {
        CountdownFlash();
    }

    private void OnEnable()
    {
        Common.RenderingPlanetBroadcast += CalcRendering;
    }

    private void OnDisable()
    {
        Common.RenderingPlanetBroadcast -= CalcRendering;
    }
    #endregion

    #region Assignment
    private void Assign()
    {
        // A renderer set in the Inspector is kept; otherwise this object's own renderer is tried
        // before its children, and the field stays null if none is found.
        if (rendering == null)
        {
            if (gameObject.GetComponent<Renderer>() != null)
            {
                rendering = gameObject.GetComponent<Renderer>();
            }
            else if (gameObject.GetComponentInChildren<Renderer>() != null)
            {
                rendering = gameObject.GetComponentInChildren<Renderer>();
            }
        }
    }
    #endregion

    #region Calc Color Methods

    //Passed in method from GameObjectOrbit
    private void CalcRendering(string planetName)
    {
        Renderer renderer = GetComponentInChildren<Renderer>();
        
        if (GetComponent<PartyMono>().campaignParty.hostPlanet == planetName)
        {
            renderer.enabled = true;
        }
        else
        {
            renderer.enabled = false;
        }
    }

    private void CalcFriendFoeColors()
    {
        Renderer rendering = GetComponentInChildren<Renderer>();

        // In combat the side comes from the actor's faction name, and objects whose parent is
        // cover keep the starting red; elsewhere it comes from the party's faction reference.
        if(Master.staticMaster.currentScope == Master.GameScale.Combat)
        {
            if(gameObject.transform.parent.gameObject.Control().actor.archetype != CombatEntity.EntityArchetype.CoverObject)
            {
                if(gameObject.Control().actor.factionOwnerName == "enemyFaction")
                {
                    naturalColor = Color.red;
                }
                else
                {
                    naturalColor = Color.green;
                }
            }
        }
        else
        {
            if(GetComponent<PartyMono>().campaignParty.factionRef == "Pirates")
            {
                naturalColor = Color.red;
            }
            else
            {
                naturalColor = Color.green;
            }
        }

        rendering.material.color = naturalColor;
    }


    public void HitFlash()
    {
        // Example: with flashCountdown at 0.2, the white lasts about 0.2 seconds of scaled time,
        // and a second hit restarts the full 0.2.
        rendering.material.color = Color.white;

        flashCurrent = flashCountdown;
        flashEffect = true;
    }

    private void CountdownFlash()
    {
        if(flashEffect)
        {
            flashCurrent -= Time.deltaTime;

            if(flashCurrent <= 0)
            {
                flashEffect = false;
                flashCurrent = 0;

                rendering.material.color = naturalColor;
            }
        }
    }
    #endregion
}
