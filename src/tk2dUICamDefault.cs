using UnityEngine;

/// <summary>
/// para se puea controlar que camara se besa para pulsar , se asigna a cada boton a mano
/// </summary>
public class tk2dUICamDefault : MonoBehaviour
{
    public Camera CameraUI;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
