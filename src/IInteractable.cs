/*
 * Lets implementers expose a category string, readable through GetInteractType.
 */
using UnityEngine;

public interface IInteractable
{
    void DoNothing();
    string category {get;set;}

    #nullable enable

    /// <summary>
    /// Default interface method, available only through an IInteractable reference.
    /// </summary>
    string GetInteractType()
    {
        return this.category;
    }
}
