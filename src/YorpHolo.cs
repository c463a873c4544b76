using UnityEngine;
using Enums;
using System.Collections;

public class YorpHolo : MonoBehaviour
{
    [SerializeField] private YorpHoloAnimationController _animationController;
    [SerializeField] private Transform _messageMount;
    [SerializeField] private GameObject _message;

    private GameObject _messageInstance;

    private void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            _animationController.PlayIntro();
            // The loop starts only after a wait as long as the intro clip, so the intro plays in
            // full before the idle loop replaces it.
            StartCoroutine(WaitForAnimationEnd(_animationController._intro.length));
            _messageInstance = Instantiate(_message, _messageMount.position, Quaternion.identity);
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if(col.tag == "Player")
        {
            // The message instance is kept in _messageInstance so that this exit can tell the same
            // object to run its outro.
            // Stops a pending loop, so a player leaving during the intro doesn't turn it back on.
            StopAllCoroutines();
            _animationController.PlayOutro();
            _messageInstance.GetComponent<Message>().Outro();
        }
    }

    private IEnumerator WaitForAnimationEnd(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        _animationController.PlayLoop();
    }
}
