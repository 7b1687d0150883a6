/*
 * Wraps IMGUI layout groups so that a block of GUILayout calls runs between a matching Begin and
 * End call. VerticalStyled falls back to the default vertical group when the style is null.
 */
using System;
using UnityEngine;

public static class GuiX
{
	public static Action<Action> Horizontal = (horizontalBlockActions) => {
		GUILayout.BeginHorizontal();
		horizontalBlockActions();
		GUILayout.EndHorizontal();
	};

	public static Action<Action> Vertical = (verticalBlockActions) => {
		GUILayout.BeginVertical();
		verticalBlockActions();
		GUILayout.EndVertical();
	};

	public static Action<GUIStyle, Action> VerticalStyled = (blockStyle, verticalBlockActions) => {
		if (blockStyle == null)
		{
			GUILayout.BeginVertical();
		}
		else
		{
			GUILayout.BeginVertical(blockStyle);	
		}

		verticalBlockActions();
		GUILayout.EndVertical();
	};
}
