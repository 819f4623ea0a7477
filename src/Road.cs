/*
 * Serializable list of 2D points for one road, plus static integer ids 0 to 16 for piece kinds:
 * four horizontal, four vertical, four corners, four T-pieces and one cross. The ids are static,
 * so they are not stored in each Road and Unity does not serialize them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Road
{
	/*
	 			   7
				   |
			 3______|_______1
				   |
			 _______|_______
				   |
				   |2
				   4
	*/
	public static int HORIZONTAL_1 = 0;
	public static int HORIZONTAL_2 = 1;
	public static int HORIZONTAL_3 = 2;
	public static int HORIZONTAL_4 = 3;
		
	/// <summary>
	/// Vertical pieces take ids 4 to 7, right after the horizontal pieces 0 to 3.
	/// </summary>
	public static int VERTICAL_1 = 4;
	public static int VERTICAL_2 = 5;
	public static int VERTICAL_3 = 6;
	public static int VERTICAL_4 = 7;
	
	/// <summary>
	/// Corner pieces, 8 to 11, named by the two sides they join.
	/// </summary>
	public static int RIGHT_TO_BOTTOM = 8;
	public static int RIGHT_TO_TOP = 9;
	public static int LEFT_TO_BOTTOM = 10;
	public static int LEFT_TO_TOP = 11;
	
	/// <summary>
	/// T-piece ids 12 to 15, named by the direction they open toward.
	/// </summary>
	public static int TRANGLE_TO_RIGHT = 12;
	public static int TRANGLE_TO_LEFT = 13;
	public static int TRANGLE_TO_TOP = 14;
	public static int TRANGLE_TO_BOTTOM = 15;
	
	/// <summary>
	/// Four-way crossing, the highest id.
	/// </summary>
	public static int CROSS = 16;
	
	/// <summary>
	/// Points of this road, edited in the inspector.
	/// </summary>
	public List<Vector2> point;
} // This class for road.
