/*
 * Plays a short stepped animation that scales and moves this object by fixed amounts chosen by
 * zoomMode and modeOfMotion. In timed mode a step is applied every 0.1 seconds of fixed-update
 * time until playTime runs out. Then the object either freezes where it is, when KeepState is set,
 * or goes back to its starting scale, position and playTime and deactivates itself so it can be
 * shown again. In keepPlay mode a step runs on every fixed update, but only while Dead is set.
 */
using UnityEngine;

public class LittleAnimation : MonoBehaviour
{
    public ZoomMode zoomMode; //缩放类型
    public ModeOfMotion modeOfMotion; //运动类型
    public Vector2 zoomSpeed;     //缩放速度
    public Vector2 motionSpeed; //运动速度
    public float playTime;  //播放时间
    private Vector3 initScale;   //初始化缩放
    private Vector3 initPosition;//初始化位置
    private float initTime;
    private Vector3 tmpScale;
    private Vector3 tmpMotion;
    public bool keepPlay = false;//是否持续播放
    private float tmpTime;
    private bool dead = false;
    private bool keepState = false;

    void Start()
    {
        // Scale, world position and playTime are captured in Start so ReSetAnimation can restore
        // them for the next showing.
        initScale = this.transform.localScale;
        initPosition = this.transform.position;
        initTime = playTime;

        // The z parts are zero, so steps never change z.
        tmpScale = new Vector3(zoomSpeed.x, zoomSpeed.y, 0);
        tmpMotion = new Vector3(motionSpeed.x, motionSpeed.y, 0);
    }

    void FixedUpdate()
    {
        // With keepPlay set and Dead clear, nothing happens at all.
        if (keepPlay && dead)
        {
            #region 持续动画播放
            PlayAction();
        #endregion
        }
        else if (!keepPlay)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed timestep; at 0.02 seconds a step
            // comes roughly every five ticks, so a playTime of 1 gives about ten steps.
            tmpTime += Time.deltaTime;
            if (tmpTime >= 0.1f)
            {
                playTime -= tmpTime;
                tmpTime = 0;
                PlayAction();
            }

            // The end test runs on every tick, not only on step ticks, and any UILabel on the
            // object is emptied before either ending.
            if (playTime <= 0)
            {
                if (this.gameObject.GetComponent<UILabel>())
                {
                    this.gameObject.GetComponent<UILabel>().text = string.Empty;
                }

                if (keepState)
                {
                    // Freezing sets both modes to STAY_THE_SAME and switches to keepPlay, so later
                    // steps change nothing, even with Dead set.
                    zoomMode = ZoomMode.STAY_THE_SAME;
                    modeOfMotion = ModeOfMotion.STAY_THE_SAME;

                    keepPlay = true;
                }
                else
                {
                    ReSetAnimation();
                }
            }
        }
    }

    void PlayAction()
    {
        switch (zoomMode)
        {
            case ZoomMode.STAY_THE_SAME:
                break;
            case ZoomMode.ZOOM_OUT:
                this.transform.localScale -= tmpScale;
                break;
            case ZoomMode.ZOOM_IN:
                this.transform.localScale += tmpScale;
                break;
            case ZoomMode.ZOOM_OUT_X:
                this.transform.localScale -= new Vector3(tmpScale.x, 0, 0);
                break;
            case ZoomMode.ZOOM_IN_X:
                this.transform.localScale += new Vector3(tmpScale.x, 0, 0);
                break;
            case ZoomMode.ZOOM_OUT_Y:
                this.transform.localScale -= new Vector3(0, tmpScale.y, 0);
                break;
            case ZoomMode.ZOOM_IN_Y:
                this.transform.localScale += new Vector3(0, tmpScale.y, 0);
                break;
        }

        switch (modeOfMotion)
        {
            case ModeOfMotion.STAY_THE_SAME:
                break;
            case ModeOfMotion.GO_UP:
                this.transform.position += new Vector3(0, tmpMotion.y, 0);
                break;
            case ModeOfMotion.GO_BOTTOM:
                this.transform.position -= new Vector3(0, tmpMotion.y, 0);
                break;
            case ModeOfMotion.GO_LEFT:
                this.transform.position -= new Vector3(tmpMotion.x, 0, 0);
                break;
            case ModeOfMotion.GO_RIGHT:
                this.transform.position += new Vector3(tmpMotion.x, 0, 0);
                break;
            case ModeOfMotion.GO_UP_LEFT:
                // Diagonal modes use both speed components; GO_UP_LEFT, for example, adds
                // -motionSpeed.x and +motionSpeed.y each step.
                this.transform.position += new Vector3(-tmpMotion.x, tmpMotion.y, 0);
                break;
            case ModeOfMotion.GO_UP_RIGHT:
                this.transform.position += new Vector3(tmpMotion.x, tmpMotion.y, 0);
                break;
            case ModeOfMotion.GO_BOTTOM_LEFT:
                this.transform.position += new Vector3(-tmpMotion.x, -tmpMotion.y, 0);
                break;
            case ModeOfMotion.GO_BOTTOM_RIGHT:
                this.transform.position += new Vector3(tmpMotion.x, -tmpMotion.y, 0);
                break;
        }
    }

    void ReSetAnimation()
    {
        this.transform.localScale = initScale;
        this.transform.position = initPosition;
        this.playTime = initTime;
        this.gameObject.SetActiveRecursively(false);
    }

    public bool Dead
    {
        get { return dead; }
        set { dead = value; }
    }

    public bool KeepState
    {
        get { return keepState; }
        set { keepState = value; }
    }
}
