using UnityEngine;

/// <summary>
/// este script solo se utiliza si de antemano no se conoce el objetivo para un boton, ya que esta puede ser null
///
/// </summary>
public class tk2dAssignTargetToButton : MonoBehaviour
{
    public tk2dUIItem itembutton;
    public GameObject newtarget;
    public string MessageOnReleaseName = "hide_nivel";

    /// <summary>
    /// Leaves the button unchanged when newtarget is null, keeping its existing target and method
    /// name.
    /// </summary>
    public void updatetarget()
    {
        if (newtarget != null)
        {
            itembutton.sendMessageTarget = newtarget;
            itembutton.SendMessageOnReleaseMethodName = MessageOnReleaseName;
        }
    }
}
