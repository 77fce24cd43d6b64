/*
 * Declares a component whose OnEnable and Start hooks hold no statements, so attaching it has no
 * effect.
 */
using System;
using TouchScript.Hit;
using UnityEngine;
using Random = UnityEngine.Random;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class DisableObjectOnWebGL : MonoBehaviour {
    private void OnEnable()
    {

    }

    void Start ()
    {

    }
}
