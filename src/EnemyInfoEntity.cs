/*
 * An inspector-editable list of enemy groups, each with a folder, a level and a list of actor ids.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Enemy
{
    public int enemyId;
    public int folder;
    public int level;
    public List<int> actorId = new List<int>();
}

public class EnemyInfo : MonoBehaviour
{
    public List<Enemy> enemyList = new List<Enemy>();
}
