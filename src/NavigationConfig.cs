using UnityEngine;

/// <summary>
/// Navigation settings
/// </summary>
public class NavigationConfig
{
	/// <summary>
	/// Settings in use
	/// </summary>
	public static readonly NavigationConfig Instance = new NavigationConfig();

	/// <summary>
	/// Background color of the navigation camera
	/// </summary>
	public Color CameraColor = new Color(0, 0, 0, 1);
}
