using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a soldier's health display: shows the health it is given on its slider.
/// </summary>
public class health_display : MonoBehaviour
{
    public Slider health_slider;

    public void change_health(int health)
    {
        health_slider.value = health;
    }
}
