using UnityEngine;

public class ActorIndex : MonoBehaviour
{
    public int index = 0;

    // Use this for initialization

    void Start()
    {

    }

    // Update is called once per frame

    void Update()
    {

    }

    /// <summary>
    /// Reads and writes the same public index field.
    /// </summary>
    public int Index
    {
        get
        {
            return this.index;
        }

        set
        {
            this.index = value;
        }
    }
}
