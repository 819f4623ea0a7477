/*
 * Moves a cloud by a fixed step each frame and fades its alpha. It keeps the cloud in a vertical
 * band set by InitFlotage and deactivates it once it passes the right edge of the map, which
 * returns it to the CreateFlotages pool.
 */
using UnityEngine;

//移动 / 透明度变化
public class FlotageAni : MonoBehaviour
{
    public int mapWidth = 1280;
    public int ranDireInterval = 50;
    Vector2 velocity;
    int floatageHeight;
    int floatRange;
    int direction = 0;
    Vector3 v;
    Color color = new Color();
    float targetAlpha = 0;
    UISprite sprite;

    // Use this for initialization
    void Start()
    {
        // Start copies velocity into v once; after that only v.y is rewritten from velocity each
        // frame, with its sign set by direction.
        v = new Vector3(velocity.x, velocity.y, 0);
        sprite = gameObject.GetComponent<UISprite>();
        color = sprite.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.frameCount % ranDireInterval == 0)
        {
            RandomDirection();
            targetAlpha = Random.Range(0.5f, 1.0f);
        }

        if (sprite.color.a < targetAlpha)
        {
            color.a += 0.01f;
        }
        else if (sprite.color.a > targetAlpha)
        {
            color.a -= 0.01f;
        }

        sprite.color = color;

        if (direction < 0)
        {
            v.y = -velocity.y;
        }
        else
        {
            v.y = velocity.y;
        }

        this.transform.localPosition += v;

        // Above the band's top the cloud turns down, and below its bottom it turns up; with height
        // 720, 300 and 200 that band is y 220 to 420.
        if (this.transform.localPosition.y >= Screen.height - floatageHeight)
        {
            direction = -1;
        }
        else if (this.transform.localPosition.y < Screen.height - floatageHeight - floatRange)
        {
            direction = 1;
        }

        if (this.transform.localPosition.x > mapWidth / 2 + this.transform.localScale.x)
        {
            this.gameObject.SetActiveRecursively(false);
        }
    }

    void RandomDirection()
    {
        // The int Random.Range excludes its maximum, so direction becomes -1 or 0, and 0 moves the
        // cloud up.
        direction = Random.Range(-1, 1);
    }

    public void InitFlotage(Vector2 velocity, int floatageHeight, int floatRange)
    {
        this.velocity = velocity;
        this.floatageHeight = floatageHeight;
        this.floatRange = floatRange;
    }
}
