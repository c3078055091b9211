/*
 * Pulses a material's _TintColor by scaling its RGB with an AnimationCurve. The curve loops over
 * the time of its last key, and the original alpha is kept.
 */
using UnityEngine;

public class ShineCtrl : MonoBehaviour
{

    public AnimationCurve curve;

    private Color MaxVColor;
    private float time;
    private float maxTime;

    void Awake()
    {
        MaxVColor = renderer.material.GetColor("_TintColor");

        #region AnimationCurver endTime

        // The loop length is the time of the curve's last key, so the curve needs at least one
        // key.
        maxTime = curve.keys[curve.keys.Length - 1].time;

        Debug.Log(maxTime.ToString());

        #endregion
    }

    void Update()
    {
        // Wrapping before advancing keeps time below maxTime plus one frame's deltaTime.
        if (time >= maxTime)
        {
            time -= maxTime;
        }

        time += Time.deltaTime;

        float percentage = curve.Evaluate(time);

        Color color = new Color(1f, 1f, 1f, MaxVColor.a);

        color.r = MaxVColor.r * percentage;

        color.g = MaxVColor.g * percentage;

        color.b = MaxVColor.b * percentage;

        renderer.material.SetColor("_TintColor", color);
    }
}
