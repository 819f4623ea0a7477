using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TowerPoint
{
	/// <summary>
	/// The points of this tower, as serialized in the inspector.
	/// </summary>
	public List<Vector2> point;
} // This class for tower.
