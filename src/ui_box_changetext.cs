/*
 * Receives new strings through two methods and writes each into its own optional text mesh,
 * committing it so tk2d rebuilds the mesh; a mesh left unassigned is skipped.
 */
using UnityEngine;

public class ui_box_changetext : MonoBehaviour
{
    public tk2dTextMesh texto;
    public tk2dTextMesh texto2;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void changetext(string newtext)
    {
        if (texto != null)
        {
            texto.text = newtext;
            texto.Commit();
        }
    }

    private void changetext2(string newtext)
    {
        if (texto2 != null)
        {
            texto2.text = newtext;
            texto2.Commit();
        }
    }
}
