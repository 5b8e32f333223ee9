/*
 * Trigger sensor that keeps its control's list of nearby cover objects while the game is at combat
 * scale. It ignores colliders from the host's own hierarchy. Other colliders must carry a control
 * with an actor, and only cover archetypes are added or removed. When the host is the player's
 * battle token, the cover's fade logic is also switched on at entry and off at exit.
 */
using System.Collections.Generic;
using UnityEngine;
public class ObjectSensor : MonoBehaviour
{
    public GameObject host;
    public MonoControl control;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!RelatedToMe(collision))
        {
            Debug.Log(collision.gameObject.name + " entered cover box");
            if (Master.Scale == Master.GameScale.Combat)
            {
                TryAddCover(collision.gameObject);
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log(collision.gameObject.name + " exited cover box");
        if (!RelatedToMe(collision))
        {
            if (Master.Scale == Master.GameScale.Combat)
            {
                TryRemoveCover(collision.gameObject);
            }
        }
    }
    public void TryAddCover(GameObject coverIn)
    {
        Debug.Log(string.Format("Trying to add {0}", coverIn));
        if (coverIn.Control().actor.archetype == CombatEntity.EntityArchetype.CoverObject)
        {
            Debug.Log("Object is cover object");
            // If the same cover is entered twice, TryAdd logs an error instead of adding a second
            // entry.
            Common.TryAdd(coverIn, control.coverObjects);
            if (host == BattleMaster.playerBattleToken)
            {
                Debug.Log("Player object detected, firing sprite rendering logic");
                coverIn.GetComponent<Cover>().FadeLogic(true);
            }
        }
    }
    public void TryRemoveCover(GameObject coverIn)
    {
        Debug.Log(string.Format("Trying to remove {0}", coverIn));
        if (coverIn.Control().actor.archetype == CombatEntity.EntityArchetype.CoverObject)
        {
            Common.TryRemove(coverIn, control.coverObjects);
            if (host == BattleMaster.playerBattleToken)
            {
                Debug.Log("Player object leaving, ending sprite rendering logic");
                coverIn.GetComponent<Cover>().FadeLogic(false);
            }
        }
    }
    private bool RelatedToMe(Collider2D collisionIn)
    {
        // Transform.IsChildOf covers the host's whole hierarchy, not just its direct children.
        if (collisionIn.gameObject.transform.IsChildOf(host.transform))
        {
            return true;
        }
        return false;
    }
}
