/*
 * Draws a help box on every GUI pass that lists the controls and shows the current score and ammo
 * from GameManager, in a bold font at an inspector-set size.
 */
using UnityEngine;

public class DebugGUI : MonoBehaviour {
    [SerializeField]private int _fontSize;

    // Inputs
    private void OnGUI()
    {
        // The label and box styles are set before anything is drawn on each pass, so a font size
        // changed at runtime takes effect at once.
        GUI.skin.label.fontStyle = FontStyle.Bold;
        GUI.skin.label.fontSize = _fontSize;

        GUI.skin.box.fontStyle = FontStyle.Bold;
        GUI.skin.box.fontSize = _fontSize;

        GUI.Box( new Rect( 10, 10, 200, 120 ), "" );
        GUI.Label( new Rect( 18, 10, 300, 50), "Arrows or WASD to MOVE" );
        GUI.Label( new Rect( 18, 30, 150, 50), "X or J to JUMP" );
        GUI.Label( new Rect( 18, 50, 150, 50), "C or K to SHOOT" );
        GUI.Label( new Rect( 18, 70, 150, 50), "Z or L to POGO" );
        GUI.Label( new Rect( 18, 90, 150, 50), "Score: " + GameManager.Instance.GetScore().ToString());
        GUI.Label( new Rect( 18, 110, 150, 50), "Ammo: " + GameManager.Instance.GetAmmo().ToString());
    }
}
