/*
 * Shared static helpers for event flares, distance, random rolls, and guarded list adds and
 * removes. Each Fire method invokes its event only when it has subscribers, so firing with none
 * does nothing beyond any logging. The Roll helpers wrap Unity's integer Random.Range, whose upper
 * bound is exclusive. The list helpers compare with List.Contains, which means reference equality
 * for classes without their own Equals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//---------------------------------------------------------
//COMMON DEFINITIONS
//Basic stuff that's all over the place!
//---------------------------------------------------------
public static class Common
{
    //--------------------------------------------------------
    //BROADCAST EVENTS
    //--------------------------------------------------------
    public readonly static short tokenRenderingLayer = -1;

    //--------------------------------------------------------
    //DEBUG TIMED SPAWN FLARE
    //--------------------------------------------------------
    public static event Basic debugTimedSpawnBroadcast;
    public static void FireSpawnBroadcast()
    {
        Debug.Log("Firing spawn broadcast");
        if (debugTimedSpawnBroadcast != null)
        {
            debugTimedSpawnBroadcast();
        }
    }

    //--------------------------------------------------------
    // TACTICAL PAUSE FLARE
    //--------------------------------------------------------
    public static event Basic TacticalPauseBroadcast;
    public static void FireTacticalPauseFlare()
    {
        if (TacticalPauseBroadcast != null)
        {
            TacticalPauseBroadcast();
        }
    }

    //--------------------------------------------------------
    // CAMERA ANCHOR REQUEST FLARE
    //--------------------------------------------------------
    public static event Basic CameraAnchorRequest;
    public static void FireCameraAnchorFlare()
    {
        if (CameraAnchorRequest != null)
        {
            Debug.Log("Camera anchor request flare fired");
            CameraAnchorRequest();
        }
    }

    //--------------------------------------------------------
    //REPORT DISTANCE
    //Reports the distance between two points described by Vectors
    //--------------------------------------------------------
    public static float ReportDistance(Vector2 pointA, Vector2 pointB)
    {
        float ax = pointA.x; //returned x value from the first vector
        float bx = pointB.x; //returned x value from the second vector
        float ay = pointA.y; //returned y value from the first vector
        float by = pointB.y; //returned y value from the second vector
        // Plain Euclidean distance in the x–y plane: points (0,0) and (3,4) give 5.
        return Mathf.Sqrt((ax - bx) * (ax - bx) +
                          (ay - by) * (ay - by));
    }
    public static float ReportDistance(GameObject pointA, GameObject pointB)
    {
        // Transform positions are Vector3 and convert to Vector2 here, so any difference in z is
        // dropped.
        return ReportDistance(pointA.transform.position, pointB.transform.position);
    }

    //-------------------------------------------------------
    //COMBAT RELATED
    //-------------------------------------------------------
    public static event passGameObject ObjectDiedBroadcast;
    public static void FireObjectDiedFlare(GameObject sentObject)
    {
        if (ObjectDiedBroadcast != null)
        {
            ObjectDiedBroadcast(sentObject);
        }
    }

    public static event Basic SerializeMonoBroadcast;
    /// <summary>
    /// Asks every handler subscribed to SerializeMonoBroadcast to serialize; the log line appears
    /// only when there is at least one.
    /// </summary>
    public static void FireSerializeFlare()
    {
        if(SerializeMonoBroadcast != null)
        {
            Debug.Log("Firing serialize monocontrol serialization request");
            SerializeMonoBroadcast();
        }
    }

    public static event passString RenderingPlanetBroadcast;
    public static void FireRenderingPlanetFlare(string planetName)
    {
        if(RenderingPlanetBroadcast != null)
        {
            Debug.Log("Firing planet rending broadcast for " + planetName);
            RenderingPlanetBroadcast(planetName);
        }
    }

    public static event passString ArmyDefeatedBroadcast;
    public static void FireArmyDefeatedFlare(string army)
    {
        // Like FireSpawnBroadcast, this logs before the subscriber check, so the log appears even
        // with no listeners.
        Debug.Log("Firing army defeat flare for " + army);
        if(ArmyDefeatedBroadcast != null)
        {
            ArmyDefeatedBroadcast(army);
        }
    }
    //--------------------------------------------------
    //RANDOMIZER CALCULATION
    //--------------------------------------------------
    public static short Roll(short min, short max) { return (short)UnityEngine.Random.Range(min, max); }
    /// <summary>
    /// Gives 0 up to max − 1.
    /// </summary>
    public static UInt16 Roll(ushort max) { return (UInt16)UnityEngine.Random.Range(0, (short)max); }
    /// <summary>
    /// The integer overload excludes the upper bound, so 11 gives 1 to 10.
    /// </summary>
    public static UInt16 RollTen() { return (UInt16)UnityEngine.Random.Range(1, 11); }
    //--------------------------------------------------
    // MAY ADD only if not already in the list
    //--------------------------------------------------
    public static bool MayAdd<T>(T thing, List<T> manyThings)
    {
        if (manyThings.Contains(thing))
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    //--------------------------------------------------
    //ADD only if not redundant
    //--------------------------------------------------
    public static bool TryAdd<T>(T thing, List<T> manyThings)
    {
        if (MayAdd(thing, manyThings))
        {
            // On a duplicate, TryAdd logs an error, leaves the list unchanged and returns false.
            manyThings.Add(thing);
            return true;
        }
        Debug.LogError("Tried to add existing element to list");
        return false;
    }
    //--------------------------------------------------
    // REMOVE only if something is actually in the list
    //--------------------------------------------------
    public static bool TryRemove<T>(T thing, List<T> manyThings)
    {
        if (MayRemove(thing, manyThings))
        {
            // List.Remove drops only the first matching element, so a list holding duplicates
            // keeps the rest.
            manyThings.Remove(thing);
            return true;
        }
        else
        {
            // A failed removal is logged as an ordinary message, not as an error the way TryAdd
            // logs.
            Debug.Log(string.Format("Failed to remove from list: {0}, {1}", thing, manyThings));
            return false;
        }
    }
    //--------------------------------------------------
    //Is there something to remove?
    //--------------------------------------------------
    public static bool MayRemove<T>(T thing, List<T> manyThings)
    {
        // Uses the same Contains equality that MayAdd relies on to refuse duplicates.
        if (manyThings.Contains(thing))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    //-----------------------------------------
    //COIN FLIP
    //-----------------------------------------
    public static bool CoinFlip()
    {
        // Roll(0, 100) gives 0 to 99, so 0–49 wins 50 of 100 rolls.
        if (Roll(0, 100) < 50)
        {
            return true;
        }
        else { return false; }
    }
}
