/*
 * Forces the default, disabled, hover and pressed colors of the object's UIButton to full opacity
 * while keeping their RGB values.
 */
using UnityEngine;


public class ButtonHelper
{
    public static void FixColors(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();

        Color c = button.defaultColor;
        c.a = 1f;
        button.defaultColor = c;

        c = button.disabledColor;
        c.a = 1f;
        button.disabledColor = c;

        c = button.hover;
        c.a = 1f;
        button.hover = c;

        c = button.pressed;
        c.a = 1f;
        button.pressed = c;
    }
}
