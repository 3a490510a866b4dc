using UnityEngine;

public class tipoObjeto : MonoBehaviour
{
    /// <summary>
    /// Surface kinds an object can be tagged with.
    /// </summary>
    public enum material
    {
        zombie, concrete, water, glass, wood, metal
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
