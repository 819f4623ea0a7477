using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WayPoint
{
	/// <summary>
	/// The points of the way, kept in serialized order.
	/// </summary>
	public List<Vector2> point;
} //  The class for the way.
