/*
 * Adds optional idle effects to a tk2d sprite: a periodic scale pulse, a periodic glow toward
 * GlowColor and a one-shot fade out. OnEnable finds the sprite, picks a random period and
 * schedules the chosen effects with Invoke, and each pulse reschedules itself. OnDisable stops the
 * tweens and all pending invokes, so the next enable starts fresh.
 */
using UnityEngine;

public class tk2dButtonEffects : MonoBehaviour
{
    private tk2dSprite sprite2dd;
    private tk2dBaseSprite sprite2d;

    public float defaulttime = 5f;
    public bool effect_glow;
    public bool effect_scale;
    public bool effect_hide;
    private float alphacolor = 1f;
    public iTween.EaseType ScaleEase;
    private Color initialColor;
    private Color fromColor;
    private float timeloop;

    public Color GlowColor;

    // Use this for initialization
    private void Start()
    {
        // Unity runs OnEnable before Start, so sprite2d is already set here; initialColor is
        // captured only once, on the first enable, and every glow pulse returns to it.
        initialColor = sprite2d.color;
    }

    private void OnEnable()
    {
        sprite2d = GetComponent<tk2dBaseSprite>();

        // The period falls between defaulttime and defaulttime + 4 seconds, so buttons with the
        // same settings pulse out of step.
        timeloop = Random.Range(defaulttime, defaulttime + 4);

        if (effect_scale)
        {
            Invoke("scaleON", timeloop);
        }

        if (effect_glow)
        {
            fromColor = sprite2d.color;
            Invoke("glowON", timeloop);
        }

        if (effect_hide)
        {
            alphacolor = sprite2d.color.a;
            HideON();
        }
    }

    private void OnDisable()
    {
       

        iTween.Stop(this.gameObject);
        CancelInvoke("scaleON");
        CancelInvoke("glowON");
        CancelInvoke("HideON");
    }

    private void HideON()
    {
        // Alpha drops by 0.05 every 0.02 s; starting from 1 that is 20 steps, about 0.4 s, and it
        // stops once alpha reaches zero or below.
        alphacolor = alphacolor - 0.05f;
        sprite2d.color = new Color(sprite2d.color.r, sprite2d.color.g, sprite2d.color.b, alphacolor);
        if (alphacolor > 0f)
        {
            Invoke("HideON", 0.02f);
        }
    }

    private void scaleON()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.05f, "y", 1.05f, "time", 0.5f,
            "easetype", ScaleEase,
            "looptype", iTween.LoopType.none));
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "delay", 0.5f,
       "easetype", ScaleEase,
       "looptype", iTween.LoopType.none));
        Invoke("scaleON", timeloop);
    }

    private void glowON()
    {
        // Two tweens make one pulse: 0.5 s toward GlowColor, then, after a 0.5 s delay, 0.5 s back
        // to initialColor; updateGlow keeps fromColor current so the next pulse starts from the
        // sprite's actual colour.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", fromColor, "to", GlowColor, "time", 0.5f, "OnUpdate", "updateGlow", "easetype", "linear",
        "looptype", iTween.LoopType.none));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", GlowColor, "to", initialColor, "time", 0.5f, "delay", 0.5f, "OnUpdate", "updateGlow", "easetype", "linear",
        "looptype", iTween.LoopType.none));
        Invoke("glowON", timeloop);
    }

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
