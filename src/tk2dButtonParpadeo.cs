/*
 * Uses the same pulse logic as the button effects but with a fixed period and no fade. Start finds
 * the sprite, records its colour and schedules scale and glow pulses every timeloop seconds, with
 * animationtime as the tween length. OnDisable stops tweens and pending pulses. Scheduling happens
 * only in Start, so disabling and re-enabling the object does not restart them.
 */
using UnityEngine;

public class tk2dButtonParpadeo : MonoBehaviour
{
    private tk2dSprite sprite2dd;
    private tk2dBaseSprite sprite2d;

    public float timeloop = 3f;
    public float animationtime = 1f;
    public bool effect_glow;
    public bool effect_scale;
    private float alphacolor = 1f;
    public iTween.EaseType ScaleEase;
    private Color initialColor;
    private Color fromColor;

    public Color GlowColor;

    // Use this for initialization
    private void Start()
    {
        sprite2d = GetComponent<tk2dBaseSprite>();
        initialColor = sprite2d.color;

        if (effect_scale)
        {
            Invoke("scaleON", timeloop);
        }

        if (effect_glow)
        {
            fromColor = sprite2d.color;
            Invoke("glowON", timeloop);
        }
    }

    private void OnDisable()
    {
        iTween.Stop(this.gameObject);
        CancelInvoke("scaleON");
        CancelInvoke("glowON");
    }


   private void scaleON()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.05f, "y", 1.05f, "time", animationtime,
            "easetype", ScaleEase,
            "looptype", iTween.LoopType.none));
        // The return tween waits a fixed 0.5 s, while both tween lengths follow animationtime.
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", animationtime, "delay", 0.5f,
       "easetype", ScaleEase,
       "looptype", iTween.LoopType.none));
        Invoke("scaleON", timeloop);
    }

    private void glowON()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", fromColor, "to", GlowColor, "time", animationtime, "OnUpdate", "updateGlow", "easetype", "linear",
        "looptype", iTween.LoopType.none));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", GlowColor, "to", initialColor, "time", animationtime, "delay", 0.5f, "OnUpdate", "updateGlow", "easetype", "linear",
        "looptype", iTween.LoopType.none));
        Invoke("glowON", timeloop);
    }

    /// <summary>
    /// Writes each interpolated colour to the sprite and keeps it in fromColor, so the next glow
    /// starts from the colour currently shown.
    /// </summary>
    private void updateGlow(Color newcolor)
    {
        fromColor = newcolor;
        sprite2d.color = fromColor;
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
