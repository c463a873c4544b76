/*
 * Draws a top-left box on each GUI pass listing the movement and shooting keys.
 */
using UnityEngine;

public class MapGUI : MonoBehaviour
{
    private void OnGUI()
    {
        GUI.Box(new Rect(10, 10, 195, 45), "");
        GUI.Label(new Rect(18, 10, 300, 50), "Arrows or WASD to MOVE"); 
        GUI.Label(new Rect(18, 30, 150, 50), "C or K to SHOOT");
    }
}
