/*
 * Holds an inspector-editable list of BaseEnemy stat records on a GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorInfo : MonoBehaviour
{
    public List<BaseEnemy> enemy = new List<BaseEnemy>();
}
