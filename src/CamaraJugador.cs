using UnityEngine;

/// <summary>
/// Player camera: turns by the look input times the stored aim sensitivity.
/// </summary>
public class CamaraJugador : MonoBehaviour
{
    public static float sensitivity = .5f;

    void Update()
    {
        transform.Rotate(-Input.GetAxis("Mouse Y") * sensitivity, Input.GetAxis("Mouse X") * sensitivity, 0f);
    }
}
