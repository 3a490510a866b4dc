/*
 * A floating reward label that is hidden at start. animar places, scales and turns it toward a
 * point, shows it, rises it half a unit into place and hides it two seconds later.
 */
using UnityEngine;

public class fxAnimation : MonoBehaviour {
    public tk2dTextMesh title;
    public tk2dTextMesh value;
    public tk2dSprite icon;
    public iTween.EaseType easetypo;
    private Transform tr;

	// Use this for initialization
	void Start () {
	        if(value)
	        {
	            // The shown amount is DeadHunter.multiplier_coins times 30; a multiplier of 2
	            // reads 60.
	            int asd = DeadHunter.multiplier_coins*30;
	            value.text = asd + "";
	            value.Commit();
	        }

        

        tr = transform;
        show(false);

    }

    public void animar(Vector3 pos, Vector3 posorientation, float newscale)
    {
        tr.localScale = new Vector3(newscale, newscale, newscale);
        tr.position = pos;
        tr.LookAt(posorientation);
        // In local mission test mode only the title is shown, without the value or icon.
        if (DeadHunter.MODE_TEST_LOCALMISSION)
        {
            title.renderer.enabled = true;
        }
        else
        {
            show(true);
        }

        iTween.MoveFrom(gameObject, iTween.Hash("y", transform.position.y - 0.5f, "time", 0.25f, "easetype", easetypo));

        Invoke("destroy", 2f);
    }

    void destroy()
    {
        show(false);
    }

    void show(bool action)
    {
        title.renderer.enabled = action;
        if(value)
        value.renderer.enabled = action;
        icon.renderer.enabled = action;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
