/*
 * Declares an empty subclass of Base_TeamPerson and TeamArray, which holds a name, a level and a
 * float added attribute behind plain get and set properties.
 */
using UnityEngine;

public class TS_TeamPerson : Base_TeamPerson
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
public class TeamArray
{
	private string name;
	private int level;
	private float addAttribute;

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}


	public int Level {
		get {
			return level;
		}
		set {
			level = value;
		}
	}

	public float AddAttribute {
		get {
			return addAttribute;
		}
		set {
			addAttribute = value;
		}
	}
}
