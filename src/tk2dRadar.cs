/*
 * Makes a radar sprite blink only on request. startParpadeo sets up the sprite once through
 * Starting and resets it to the inspector's initialColor. When effect_glow is set, it also
 * schedules glowON after timeloop seconds, and glowON then repeats itself every timeloop seconds
 * until OnDisable stops it.
 */
using UnityEngine;

public class tk2dRadar : MonoBehaviour
{
    private tk2dSprite sprite2dd;
    private tk2dBaseSprite sprite2d;
    private Transform tr;
    
    public float timeloop = 3f;
    public float animationtime = 1f;
    public bool effect_glow;
    private float alphacolor = 1f;
    public Color initialColor;
    private Color fromColor;
    /// <summary>
    /// Guards Starting, so the component lookup and colour reset run once however often
    /// startParpadeo is called.
    /// </summary>
    bool started;

    public Color GlowColor;

    private void Starting()
    {
        started = true;

        sprite2d = GetComponent<tk2dBaseSprite>();
        tr = transform;
        sprite2d.color = initialColor;
    }

    private void OnDisable()
    {
        iTween.Stop(this.gameObject);
        CancelInvoke("glowON");

    }

    public void startParpadeo()
    {
        if (!started) { Starting(); }
        if (effect_glow)
        {
            fromColor = sprite2d.color;
            // Each call with effect_glow schedules one more self-repeating glowON chain.
            Invoke("glowON", timeloop);
        }
    }

  
    private void glowON()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", fromColor, "to", GlowColor, "time", animationtime, "OnUpdate", "updateGlow", "easetype", "linear",
        "looptype", iTween.LoopType.none));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", GlowColor, "to", initialColor, "time", animationtime, "delay", 0.5f, "OnUpdate", "updateGlow", "easetype", "linear",
        "looptype", iTween.LoopType.none));
        Invoke("glowON", timeloop);
    }

    private void updateGlow(Color newcolor)
    {
        fromColor = newcolor;

        float maxAlpha = 100;

        // The tweened colour is copied with its alpha capped at maxAlpha before it is written to
        // the sprite.
        Color currentColor = new Color(fromColor.r, fromColor.g, fromColor.b, Mathf.Min(fromColor.a, maxAlpha));

        sprite2d.color = currentColor;
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
