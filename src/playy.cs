/*
 * Clicking this object loads the "selectlevel" scene.
 */
using System;
using UnityEngine;

[Serializable]
public class playy : MonoBehaviour
{
    /// <summary>
    /// Runs when a mouse press hits this object's collider.
    /// </summary>
    public virtual void OnMouseDown() => Application.LoadLevel("selectlevel");

    public virtual void Main() { }
}
