/*
 * Keeps a pool of maxFlotagesCount cloud copies under this object and hands them to FlotageAni,
 * which moves them and deactivates them once they pass the right edge. Start builds the pool
 * inactive and launches three clouds: two inside the map and one just off its left edge. After
 * that, one more is launched every randomFlotageInteval frames. A cloud is launched only when an
 * inactive one is free, so at most maxFlotagesCount drift at once.
 */
using System.Collections.Generic;
using UnityEngine;

//生出飘动的云
public class CreateFlotages : MonoBehaviour
{
    private const string flotageName = "Cloud";

    public GameObject flotagePref;
    public Vector2 minVelocity, maxVelocity;
    public int maxFlotagesCount = 8;
    public int maxFlotagesType = 5;
    public int randomFlotageInteval = 500;
    public int floatageHeight = 300;
    public int floatRange = 200;
    public int mapWidth = 1280;
    GameObject currentFlotage;
    List<GameObject> flotageList = new List<GameObject>();

    void Start()
    {
        CreateActors();

        InitOneActor(true, -1);
        InitOneActor(true, 1);
        InitOneActor(false, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.frameCount % randomFlotageInteval == 0)
        {
            InitOneActor(false, 0);
        }
    }

    //生出飘动的云
    void CreateActors()
    {
        for (int i = 0; i < maxFlotagesCount; ++i)
        {
            flotageList.Add(Object.Instantiate(flotagePref, flotagePref.transform.position, flotagePref.transform.rotation) as GameObject);

            flotageList[i].transform.parent = gameObject.transform;

            flotageList[i].transform.localPosition = flotagePref.transform.position;

            flotageList[i].transform.localScale = flotagePref.transform.localScale;
            // Starting inactive marks every copy as free for GetCloud.
            flotageList[i].SetActiveRecursively(false);
        }
    }

    //初始化一个云 -1表示从左向右 1表示从右向左
    void InitOneActor(bool firstInit, int direction)
    {
        currentFlotage = GetCloud();

        if (currentFlotage)
        {
            currentFlotage.GetComponent<FlotageAni>().InitFlotage(RandomVelocity(), floatageHeight, floatRange);

            if (firstInit)
            {
                currentFlotage.transform.localPosition = GetDirectionStartPosition(direction);
            }
            else
            {
                currentFlotage.transform.localPosition = GetStartPosition();
            }

            // The int Random.Range excludes its maximum, so with 5 types the name is "Cloud0" to
            // "Cloud4".
            currentFlotage.GetComponent<UISprite>().spriteName = flotageName + Random.Range(0, maxFlotagesType);
            currentFlotage.SetActiveRecursively(true);
        }
    }

    //获取不在显示列表中的云
    GameObject GetCloud()
    {
        foreach (GameObject flotage in flotageList)
        {
            if (flotage.active == false)
            {
                return flotage;
            }
        }

        return null;
    }

    //从最左边出现云 
    Vector3 GetStartPosition()
    {
        Vector3 tmp = currentFlotage.transform.position;
        // The integer halves give, with mapWidth 1280 and an x scale of 100, x = -640 - 50 = -690,
        // just left of the map.
        tmp.x = -mapWidth / 2 - (currentFlotage.transform.localScale.x) / 2;
        // With Screen.height 720 and the defaults 300 and 200, y is an integer from 220 to 419,
        // inside the band FlotageAni keeps the cloud in.
        tmp.y = Random.Range(Screen.height - floatageHeight - floatRange, Screen.height - floatageHeight);

        return tmp;
    }

    //从左右中间，出现云 -1表示从左向右 1表示从右向左
    Vector3 GetDirectionStartPosition(int direction)
    {
        Vector3 tmp = currentFlotage.transform.position;

        // A positive direction places the cloud in the left half, x from -640 to -1 by default;
        // zero or negative places it in the right half, x from 0 to 639.
        if (direction > 0)
        {
            tmp.x = Random.Range(-mapWidth / 2, 0);
            tmp.y = Random.Range(Screen.height - floatageHeight - floatRange, Screen.height - floatageHeight);
        }
        else
        {
            tmp.x = Random.Range(0, mapWidth / 2);
            tmp.y = Random.Range(Screen.height - floatageHeight - floatRange, Screen.height - floatageHeight);
        }

        return tmp;
    }


    Vector2 RandomVelocity()
    {
        return new Vector2() { x = Random.Range(minVelocity.x, maxVelocity.x), y = Random.Range(minVelocity.y, maxVelocity.y) };
    }
}
