using UnityEngine;

//Communication altars I could call from
public delegate void Basic();
/// <summary>
/// Handler shape for broadcasts that pass one string to every subscriber.
/// </summary>
public delegate void passString(string sendString);
public delegate void passGameObject(GameObject sendObject);
