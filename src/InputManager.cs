using System;
using UnityEngine;

/// <summary>Raises the mouse events of the scene from Input.</summary>
public class InputManager : MonoBehaviour
{
	public static event Action<Vector3> onMouseDown;
	public static event Action<Vector3> onMouseUp;

	void Update()
	{
		if (Input.GetMouseButtonDown(0) && onMouseDown != null)
			onMouseDown(Input.mousePosition);
		if (Input.GetMouseButtonUp(0) && onMouseUp != null)
			onMouseUp(Input.mousePosition);
	}
}
