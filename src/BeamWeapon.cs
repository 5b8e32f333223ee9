/*
 * Draws a beam as a two-point LineRenderer from the shooter to what a 2D raycast along the
 * sprite's facing hits within weapon range. When nothing is hit, only the player's beam is
 * redrawn, out to the mouse position.
 */
using UnityEngine;

public class BeamWeapon : MonoBehaviour
{
    public LineRenderer beam;
    float remainingRange;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void ManageBeam(Weapon originWeapon, GameObject shooter)
    {
        RaycastHit2D beamHit = FireBeam(originWeapon, shooter);
        if (beamHit)
        {
            Debug.LogWarning("hit: " + beamHit.collider.name);
            beam.SetPosition(0, shooter.transform.position);
            beam.SetPosition(1, beamHit.point);
            // Subtracts the distance to the hit object's transform, not to the hit point.
            remainingRange = remainingRange - Vector2.Distance(shooter.transform.position, beamHit.transform.position);
        }
        else
        {
            if (shooter == BattleMaster.playerBattleToken)
            {
                Vector3 endPoint = Input.mousePosition;
                endPoint.z = 0;
                // z is cleared again after conversion so the end lies in the z = 0 plane.
                endPoint = Camera.main.ScreenToWorldPoint(endPoint);
                endPoint.z = 0;
                beam.SetPosition(0, shooter.transform.position);
                beam.SetPosition(1, endPoint);
            }
        }
        beam.enabled = true;
    }

    RaycastHit2D FireBeam(Weapon originWeapon, GameObject shooter)
    {
        // Casts from the shooter's first child's second child along the sprite's up axis, which
        // faces the target under rotationAdjust's -90.
        return Physics2D.Raycast(shooter.transform.GetChild(0).transform.GetChild(1).transform.position, shooter.Control().sprite.transform.up, originWeapon.range);
    }
}
