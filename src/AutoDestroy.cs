/*
 * Removes its own GameObject the moment the component wakes up.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour 
{
	//=======================================
	private void Awake()
	{
		Destroy(gameObject);
	}
}
