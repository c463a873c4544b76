using System.Collections;
using UnityEngine;

/// <summary>
/// Types out the text of the first TextMesh letter by letter across every TextMesh, and plays an
/// outro that clears the particles before the object destroys itself.
/// </summary>
public class Message : MonoBehaviour
{
    // The message is the animation and particles in the bottom right corner of the screen, the text is a long string and is inputted by the designer/programmer

    [SerializeField] private Animation _animation;

    [SerializeField] private ParticleSystem[] _particles;

    // Variables for the letter by letter animation of the text

    [SerializeField] private string txt; // Message string

    /// <summary>
    /// Total typing time in seconds. Spaces are not counted, so "Hi there" with 2 seconds gives 2 /
    /// 7 ≈ 0.29 s per letter.
    /// </summary>
    [SerializeField] private float messageLength; // Variable to determine how long the message should take to display

    [SerializeField] private TextMesh[] textMesh; // Student and 3D Text

    private float pause; // How fast the text should display

    private string meshTxt = "";

    void Start()
    {
        // Assign the txt variable the string associated with the message

        txt = textMesh[0].text;

        // For each instance of a text mesh, clear the text

        foreach (TextMesh T in textMesh)
        {
            // Clears every mesh first so the typing starts from empty.
            T.text = meshTxt;
        }

        // Initialise number of spaces to 0

        int numberOfSpaces = 0;

        // For each character in message string, if the character is a space, increment the number of spaces
        foreach (char C in txt)
        {
            if (C.ToString() == " ")
            {
                numberOfSpaces++;
            }
        }

        // Calculate the pause between each character, messageLength should be in seconds

        pause = messageLength / (txt.Length - numberOfSpaces);
        
        // Start the coroutine to display the message

        StartCoroutine(TypeLetter(txt));
    }

    IEnumerator TypeLetter(string message)
    {
        // For each character in message, add the character to the text mesh string and  wait for a pause, this constructs the letter by letter message text

        foreach (char C in message)
        {
            // Use a local string as string concatenation can't be performed on the 3D Text text mesh property

            string shownText = textMesh[0].text;

            // Add the letter to shownText

            foreach (TextMesh T in textMesh)
            {
                // Spaces are typed like letters but were left out of the pause count, so the whole
                // message takes somewhat longer than messageLength.
                T.text = shownText + C;
            }

            // Wait for the pause before displaying the next character

            yield return new WaitForSeconds(pause);
        }
        
    }

    public void Outro()
    {
        _animation.Play("outro");

        // If the message is still typing the letters, cancel that action as the animation has begun
        foreach (TextMesh T in GetComponentsInChildren<TextMesh>())
        {
            // Also stops a WaitForAnimationEnd started by an earlier Outro call.
            StopAllCoroutines();
            T.text = "";
        }

        // Iterate through the particles to stop them being emitted prematurely 

        foreach (ParticleSystem P in _particles)
        {
            // Store the number of particles being emitted

            var particles = new ParticleSystem.Particle[P.particleCount];

            // Populate the array with all instances of the particle

            var particleCount = P.GetParticles(particles);
            
            // Disable emitting from the particle system (projector)

            P.enableEmission = false;

            // Iterate through all particles

            for (int i = 0; i < particleCount; i++)
            {
                // Set the remaining lifetime of the particle to 0 so it disappears

                particles[i].remainingLifetime = Random.Range(0, 1);
                
            }

            // Update the particle system 

            P.SetParticles(particles, particleCount);
        }

        // Wait for half a second before destroying the instance of message

        StartCoroutine(WaitForAnimationEnd(0.5f));
    }

    IEnumerator WaitForAnimationEnd(float seconds)
    {
        // Wait for the specified seconds 

        yield return new WaitForSeconds(seconds);

        // Destroy the instance of message 

        Destroy(gameObject);
    }
}
