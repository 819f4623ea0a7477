/*
 * Divides this object's scaled mesh into a grid of blockWidth by blockHeight cells and records in
 * blockType what each cell holds: 0 for empty, 1 for a road waypoint, 4 for a tower or brick
 * point. Awake builds the grid, marks the cells, collects the road waypoint lists, and places
 * majorCity at the last waypoint of the last road. Start then creates a BrickAndTower object and
 * runs SpawnMap, which calls TowerBrickSpawn for each type-4 cell. The public methods turn cell
 * coordinates into world positions and expose the grid data.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapInformation : MonoBehaviour {
    /**
     * 格子宽度和格子高度
     */
    public float blockWidth = 128.0f;
    public float blockHeight = 128.0f;

    /**
     * 重要建筑物的预预设
     */
    public GameObject majorCityPrefab;

    /**
     * 道路的预设
     */
    public GameObject roadPrefab;

    /**
     * 地图上的砖块预设
     */
    public GameObject brickPrefab;

    /**
     * 地图上的路标预设
     */
    public GameObject signPrefab;

    /**
     * 地图上的一共道路塔
     */
    public GameObject [] towerPrefab;

    /**
     * 地图上的道路信息
     */
    public Road [] road;

    /**
     * 地图上的砖块和塔信息
     */
    public TowerPoint [] towerBrick;

    /**
     * 地图的宽度
     */
    private float mapWidth;

    /**
     * 地图的高度
     */
    private float mapHeight;

    /*
     * 格子的行数和列数
     */
    private int row;
    /// <summary>
    /// Both counts are truncated. A scaled width of 1300 with 128-wide cells gives 10 columns, and
    /// the leftover strip belongs to no cell.
    /// </summary>
    private int col;

    /**
     * 每个方块上的有什么东西
     */
    private Dictionary<Vector2, int> blockType;

    /**
     * 地图上的道路信息，给怪物走的路
     */
    private List<List<Vector2>> totalRoad;

    /**
     * 地图上砖块和塔的信息
     */
    private List<GameObject> totalTowerBrick;

    /**
     * 重要建筑物的引用
     */
    private GameObject majorCity;
    private GameObject BrickAndTower;
    private GameObject RoadParent;
    private int count;

    void Awake() {
        // Uses the mesh's local bounds scaled by this object's localScale only; the scale of any
        // parent is not included.
        Vector3 size = gameObject.GetComponent<MeshFilter>().mesh.bounds.size;
	
        mapWidth = Vector3.Scale(size, gameObject.transform.localScale).x;
        mapHeight = Vector3.Scale(size, gameObject.transform.localScale).y;
	
        col = (int)(mapWidth / blockWidth);
        row = (int)(mapHeight / blockHeight);

        totalRoad = new List<List<Vector2>>();
        totalTowerBrick = new List<GameObject>();

        blockType = new Dictionary<Vector2, int>();
        for(int i = 0; i < col; i++) {
            for(int j = 0; j < row; j++) {
                blockType.Add(new Vector2(i, j), 0);
            }
        }

        foreach(Road r in road) {
            totalRoad.Add(r.point);

            foreach(Vector2 w in r.point) {
                // Waypoints with x at or beyond col, or y at or beyond row, are logged and not
                // marked.
                if(w.x < col && w.y < row) {
                    blockType[w] = 1;
                }
                else {
                    Debug.LogError("Waypoints must included in " + col + " column and " + row + " row!!");
                }
            }
        }

        // Tower and brick points are marked after the roads, so a cell listed in both ends up as
        // 4.
        foreach(TowerPoint t in towerBrick) {
            foreach(Vector2 v in t.point) {
                if(v.x < col && v.y < row) {
                    blockType[v] = 4;
                }
                else {
                    Debug.LogError("Waypoints must included in " + col + " column and " + row + " row!!");
                }
            }
        }

        // majorCity is created only when both arrays are non-empty; otherwise GetMajorCity returns
        // null.
        if(road.Length != 0 && towerBrick.Length != 0) {
            //重要建筑物初始化
            InitMajorCity();
        }
    }

    // Use this for initialization
    void Start () {
        BrickAndTower = new GameObject("BrickAndTower");
        BrickAndTower.transform.parent = transform.root;
        SpawnMap();     //生成地图信息
    }

    void FixedUpdate() {
    }
    //对外开放的API

    /**
     * 设置地图上一个方格的装载信息
     */
    public void SetBlockType(Vector2 block, int type) {
        blockType[block] = type;
    }

    /**
     * 获取地图上一个方格的装载信息
     * 目前地图信息有：普通方块，路，砖块，塔
     */
    public int GetBlockType(Vector2 block) {
        return blockType[block];
    }

    /**
     * 获取地图的道路信息
     */
    public List<List<Vector2>> GetTotalRoadPoint() {
        return totalRoad;
    }

    // 获取方块中心点坐标
    public Vector2 GetBlockPosition(Vector2 block) {
        float x, y;
        // Measures from the map's left and bottom edges, which assumes the mesh is centred on the
        // transform. Example: map at x 0, width 1280, cells 128 wide, column 2 gives -640 + 2.5 *
        // 128 = -320.
        x = gameObject.transform.position.x - mapWidth / 2 + (block.x + 0.5f) * blockWidth;
        y = gameObject.transform.position.y - mapHeight / 2 + (block.y + 0.5f) * blockHeight;
        return new Vector2(x, y);
    }

    // 获取子道路的途经点坐标
    public Vector2 GetSubWayPointPostion(Vector2 block, int subIndex, int roadNumberInWayPoint) {
        // Starts at the cell's top-left corner and steps diagonally down and right by 1/(n+1) of
        // the cell per subIndex, where n is roadNumberInWayPoint. With n = 3 and 128-pixel cells,
        // subIndex 1 lies 32 right of and 32 below that corner, and subIndex 0 is the corner
        // itself.
        float startX, startY;
        startX = gameObject.transform.position.x - mapWidth / 2 + block.x * blockWidth;
        startY = gameObject.transform.position.y - mapHeight / 2 + (block.y + 1) * blockHeight;
        float xWidth = blockWidth / (roadNumberInWayPoint + 1);
        float yHeight = blockHeight / (roadNumberInWayPoint + 1);
        return new Vector2(startX + xWidth * subIndex, startY - yHeight * subIndex);
    }

    //使脚色出生在靠近边线的地方，显得更真实
    public Vector2 GetCharacterBornPoint(Vector2 point, int subIndex, int roadNumberInWayPoint) {
        // Moves the spawn cell span (2) cells past the nearest edge. In the left column, bottom
        // and top corners go down or up half the time and otherwise left. In the right column,
        // corners always go down or up and other cells go right. In any other column, the bottom
        // row goes down and every other row goes up.
        int span = 2;
        if(point.x == 0) {       //从左边成一个点出现还是完全从左边出现？
            if(point.y == 0) {   //出底部置出
                if(Random.Range(0, 2) == 0) {
                    return GetSubWayPointPostion(new Vector2(point.x, point.y - span), subIndex, roadNumberInWayPoint);
                }
            }else if(point.y == row - 1) { //从顶部置出
                if(Random.Range(0, 2) == 0) {
                    return GetSubWayPointPostion(new Vector2(point.x, point.y + span), subIndex, roadNumberInWayPoint);
                }
            }
            return GetSubWayPointPostion(new Vector2(point.x - span, point.y), subIndex, roadNumberInWayPoint);
        }else if(point.x == col - 1) {
            if(point.y == 0) {   //出底部置出
                return GetSubWayPointPostion(new Vector2(point.x, point.y - span), subIndex, roadNumberInWayPoint);
            }else if(point.y == row - 1) { //从顶部置出
                return GetSubWayPointPostion(new Vector2(point.x, point.y + span), subIndex, roadNumberInWayPoint);
            }else
                return GetSubWayPointPostion(new Vector2(point.x + span, point.y), subIndex, roadNumberInWayPoint);
        }else {

            if(point.y == 0) {
                return GetSubWayPointPostion(new Vector2(point.x, point.y - span), subIndex, roadNumberInWayPoint);
            }else
                return GetSubWayPointPostion(new Vector2(point.x, point.y + span), subIndex, roadNumberInWayPoint);
        }
    }

    //生成地图信息，主要和塔和方块有关
    public void SpawnMap() {
        // Road cells (type 1) fall into an empty branch; only type-4 cells are passed to
        // TowerBrickSpawn.
        foreach(Vector2 v in blockType.Keys) {
            if((blockType[v] & 0xFFFFFFFF) == 1) {   //按位与，判断是否含有这个属性
            } else if((blockType[v] & 0xFFFFFFFF) == 4) {
                TowerBrickSpawn(v);
            }
        }
    }

    //获取重要建筑物的对象
    public GameObject GetMajorCity() {
        return majorCity;
    }

    private void InitMajorCity() {
        // The last road's final waypoint must exist, since its list is indexed at Count - 1.
        Vector2 majorPoint = GetBlockPosition(road[road.Length - 1].point[road[road.Length - 1].point.Count - 1]);
        majorCity = (GameObject)Instantiate(majorCityPrefab,
            new Vector3(majorPoint.x, majorPoint.y, majorCityPrefab.transform.position.z), majorCityPrefab.transform.rotation);
    }

    /// <summary>
    /// Builds a neighbour mask from adjacent road cells: 8 left, 2 right, 1 below, 4 above. For
    /// example, left plus above gives 12, which maps to LEFT_TO_TOP. A single neighbour at a map
    /// edge turns the road toward that edge. Straight runs pick one of four consecutive variants at
    /// random, with +1 because the upper bound is excluded. With no neighbours the type stays 0.
    /// </summary>
    private void RoadBlockSpawn(Vector2 v) {
        int roadPolygon = 0;
        int roadAnimationType = 0;
        if(v.x != 0 && (blockType[new Vector2(v.x - 1, v.y)] & 0xFFFFFFFF) == 1) {
            roadPolygon |= 8;
        }
        if(v.x != col - 1 && (blockType[new Vector2(v.x + 1, v.y)] & 0xFFFFFFFF) == 1) {

            roadPolygon |= 2;
        }
        if(v.y != 0 && (blockType[new Vector2(v.x, v.y - 1)] & 0xFFFFFFFF) == 1) {

            roadPolygon |= 1;
        }
        if(v.y != row - 1 && (blockType[new Vector2(v.x, v.y + 1)] & 0xFFFFFFFF) == 1) {
            roadPolygon |= 4;
        }

        switch(roadPolygon) {
            case 8:
                if(v.y == 0) {
                    roadAnimationType = Road.LEFT_TO_BOTTOM;
                }else if(v.y == row - 1) {
                    roadAnimationType = Road.LEFT_TO_TOP;
                }else {
                    roadAnimationType = Random.Range(Road.HORIZONTAL_1, Road.HORIZONTAL_4 + 1);
                }
                break;

            case 2:
                if(v.y == 0) {
                    roadAnimationType = Road.RIGHT_TO_BOTTOM;
                }else if(v.y == row - 1) {
                    roadAnimationType = Road.RIGHT_TO_TOP;
                }else {
                    roadAnimationType = Random.Range(Road.HORIZONTAL_1, Road.HORIZONTAL_4 + 1);
                }
                break;

            case 10:
                roadAnimationType = Random.Range(Road.HORIZONTAL_1, Road.HORIZONTAL_4 + 1);
                break;

            case 4:
                if(v.x == 0) {
                    roadAnimationType = Road.LEFT_TO_TOP;
                }else if(v.x == col - 1) {
                    roadAnimationType = Road.RIGHT_TO_TOP;
                }else {
                    roadAnimationType = Random.Range(Road.VERTICAL_1, Road.VERTICAL_4 + 1);
                }
                break;

            case 1:
                if(v.x == 0) {
                    roadAnimationType = Road.LEFT_TO_BOTTOM;
                }else if(v.x == col - 1) {
                    roadAnimationType = Road.RIGHT_TO_BOTTOM;
                }else {
                    roadAnimationType = Random.Range(Road.VERTICAL_1, Road.VERTICAL_4 + 1);
                }
                break;

            case 5:
                roadAnimationType = Random.Range(Road.VERTICAL_1, Road.VERTICAL_4 + 1);
                break;

            case 12:
                roadAnimationType = Road.LEFT_TO_TOP;
                break;

            case 9:
                roadAnimationType = Road.LEFT_TO_BOTTOM;
                break;

            case 6:
                roadAnimationType = Road.RIGHT_TO_TOP;
                break;

            case 3:
                roadAnimationType = Road.RIGHT_TO_BOTTOM;
                break;

            case 7:
                roadAnimationType = Road.TRANGLE_TO_RIGHT;
                break;

            case 13:
                roadAnimationType = Road.TRANGLE_TO_LEFT;
                break;

            case 14:
                roadAnimationType = Road.TRANGLE_TO_TOP;
                break;

            case 11:
                roadAnimationType = Road.TRANGLE_TO_BOTTOM;
                break;

            case 15:
                roadAnimationType = Road.CROSS;
                break;

            default:
                break;
        }
        Vector2 point = GetBlockPosition(v);
        // Moves from the cell centre by half a cell right and down, to the cell's bottom-right
        // corner.
        point.Set(point.x + blockWidth / 2, point.y - blockHeight / 2);
        GameObject roadBlock = (GameObject)Instantiate(roadPrefab,
            new Vector3(point.x, point.y, roadPrefab.transform.position.z), gameObject.transform.rotation);
        roadBlock.transform.parent = RoadParent.transform;
        roadBlock.GetComponent<PlayAnimation>().ChangeAct(roadAnimationType);
    }

    private void TowerBrickSpawn(Vector2 v) {

    }

    //获取道路塔的预设类型
    public GameObject [] GetTowerPrefab() {
        // Returns the array itself, so callers that write into it change this component's prefabs.
        return towerPrefab;
    }
}
