using UnityEngine;

/*This class is the standard gun projectile trip to recycling */
public interface IRecycle
{
    /// <summary>
    /// Implemented by whatever takes spent projectiles back for reuse.
    /// </summary>
    void Recycle(GameObject projectile, GameObject homeLocation);
}
