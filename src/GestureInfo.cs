/*
 * Holds a gesture name together with its list of integer moves, both set once by the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gesture info.
/// </summary>
public class GestureInfo
{
	public string Datas { get; set; }
	public List<int> Moves { get; set; }

	public GestureInfo(string datas, List<int> moves)
	{
		Datas = datas;
		Moves = moves;
	}
}
