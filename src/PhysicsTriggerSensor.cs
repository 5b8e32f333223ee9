/*
 * In combat scale only, sets the entering object's Control().interactObject to host when a 2D
 * trigger is entered, and clears it when the trigger is exited. At other scales it does nothing.
 */
using UnityEngine;
using static Master;

public class PhysicsTriggerSensor : MonoBehaviour
{
  public GameObject host;

  private void OnTriggerEnter2D(Collider2D collision)
  {
    if (Master.Scale == GameScale.Combat)
    {
      // The collider must sit on a child object; its parent is the object that gets updated.
      GameObject collisionObject = collision.gameObject.transform.parent.gameObject;
      collisionObject.Control().interactObject = host.gameObject;
    }

  }

  private void OnTriggerExit2D(Collider2D collision)
  {
    if (Master.Scale == GameScale.Combat)
    {
      GameObject collisionObject = collision.gameObject.transform.parent.gameObject;
      collisionObject.Control().interactObject = null;
    }

  }
}
