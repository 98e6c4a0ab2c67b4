using UnityEngine;
using strange.extensions.context.impl;

/// <summary>
/// Application context, created by Main. Nothing is bound or injected.
/// </summary>
public class MainContext : Context
{
	public MainContext(MonoBehaviour view) : base(view)
	{
	}
}
