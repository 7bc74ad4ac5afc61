using System;
using UnityEngine;

/// <summary>
/// A UI button, Unity's part: a click that the example marks is handled in the next frame's Update.
/// </summary>
public class Button : MonoBehaviour
{
    public Action onClick;                              //What the button calls, in order
    public bool clicked;                                //Set by the example's click command

    private void Update()
    {
        if (clicked)
        {
            clicked = false;
            onClick();
        }
    }
}
