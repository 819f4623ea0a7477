/*
 * Static values shared across scenes: the current scene name, an enemy id kept as a string and a
 * room, plus a fixed 0.01 coefficient.
 */
using UnityEngine;

public class Common
{
    public const float coefficient = 0.01f;
    private static string sceneName;
    private static string enemyId;
    private static RoomEnum.Room room;

    public static string EnemyId
    {
        get { return enemyId; }
        set { enemyId = value; }
    }

    public static RoomEnum.Room Room
    {
        get { return room; }
        set { room = value; }
    }

    public static string SceneName
    {
        get { return sceneName; }
        set { sceneName = value; }
    }
}
