/*
 * Callback signature pairing a string identifier with a Unity Texture.
 */
using UnityEngine;

/// <summary>
/// Returns nothing, so handlers report results only through side effects.
/// </summary>
public delegate void ProfilePictureArrivedCallback (string facebookID, Texture profilePic);
