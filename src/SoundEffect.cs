/*
 * Plays clip through Tools.PlaySound when the event named by trigger arrives. It plays only if the
 * listener volume is above zero and, for every event except OnDestroy, the component is enabled.
 */
using UnityEngine;
//播放声音
public class SoundEffect : MonoBehaviour
{
    public enum Trigger
    {
        OnAlways,
        OnClick,
        OnCollision,
        OnCondition,
        OnDestroy,
        OnShow,
    }
    public Trigger trigger;
    public AudioClip clip;
    public AudioClip clip1;
    public float volume = 1f;
    public float pitch = 1f;

    /// <summary>
    /// Start and OnCondition pass true as the last Tools.PlaySound argument; the other events pass
    /// false.
    /// </summary>
    void Start() { if (enabled && AudioListener.volume > 0 && trigger == Trigger.OnAlways) Tools.PlaySound(clip, volume, pitch, true); }
    void OnClick() { if (enabled && AudioListener.volume > 0 && trigger == Trigger.OnClick) Tools.PlaySound(clip, volume, pitch, false); }
    void OnCondition() { if (enabled && AudioListener.volume > 0 && trigger == Trigger.OnCondition) Tools.PlaySound(clip, volume, pitch, true); }
    /// <summary>
    /// OnConditionValue shares the OnCondition trigger and picks clip for true and clip1 for false.
    /// </summary>
    void OnConditionValue(bool flag) { if (enabled && AudioListener.volume > 0 && trigger == Trigger.OnCondition) Tools.PlaySound(flag ? clip : clip1, volume, pitch, false); }
    void OnShow() { if (enabled && AudioListener.volume > 0 && trigger == Trigger.OnShow) Tools.PlaySound(clip, volume, pitch, false); }
    void OnCollision() { if (enabled && AudioListener.volume > 0 && trigger == Trigger.OnCollision) Tools.PlaySound(clip, volume, pitch,false); }
    void OnDestroy() { if (AudioListener.volume > 0 && trigger == Trigger.OnDestroy) Tools.PlaySound(clip, volume, pitch,false); }
}
