/*
 * Applies the same optional scale pulse, glow pulse and fade out to a tk2dTextMesh instead of a
 * sprite. OnEnable finds the text, picks a random period widened by offsetTime and schedules the
 * effects, and each pulse reschedules itself. OnDisable stops tweens and every pending invoke, so
 * a later enable starts fresh.
 */
using UnityEngine;

public class tk2dTextEffects : MonoBehaviour
{
    private tk2dTextMesh text;

    public float defaulttime = 5f;
    public float offsetTime = 5f;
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
        // Runs after OnEnable, so text is already found; initialColor is taken once, on the first
        // enable, and every glow pulse returns to it.
        initialColor = text.color;
    }

    private void OnEnable()
    {
        text = GetComponent<tk2dTextMesh>();
       

        // Example: defaulttime 5 and offsetTime 5 give a period between 5 and 10 s, used for both
        // scale and glow while the object stays enabled.
        timeloop = Random.Range(defaulttime, defaulttime + offsetTime);

        if (effect_scale)
        {
            Invoke("scaleON", timeloop);
        }

        if (effect_glow)
        {
            fromColor = text.color;
            Invoke("glowON", timeloop);
        }

        if (effect_hide)
        {
            alphacolor = text.color.a;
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
        // Each step removes 0.05 alpha and the next step runs 0.02 s later; from full alpha the
        // text is gone after 20 steps.
        alphacolor = alphacolor - 0.05f;

        text.color = new Color(text.color.r, text.color.g, text.color.b, alphacolor);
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
        iTween.ValueTo(this.gameObject, iTween.Hash("from", fromColor, "to", GlowColor, "time", 0.5f, "OnUpdate", "updateGlow", "easetype", "linear",
        "looptype", iTween.LoopType.none));
        // The return to initialColor starts 0.5 s after the glow begins, as the first tween ends.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", GlowColor, "to", initialColor, "time", 0.5f, "delay", 0.5f, "OnUpdate", "updateGlow", "easetype", "linear",
        "looptype", iTween.LoopType.none));
        Invoke("glowON", timeloop);
    }

    private void updateGlow(Color newcolor)
    {
        fromColor = newcolor;
        text.color = fromColor;
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
