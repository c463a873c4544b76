/*
 * PlayBlink shows the platform object, and a coroutine hides it again once summed frame time
 * passes 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tile2 : MonoBehaviour
{
    [SerializeField]
    private GameObject _platform;

    public void PlayBlink()
    {
        _platform.SetActive(true);
        // Each call starts another coroutine; the earliest one hides the platform.
        StartCoroutine("ResetPlatform");
    }

    IEnumerator ResetPlatform()
    {
        float count = 0;
        while (count <= 0.2)
        {
            count += Time.deltaTime;
            yield return null;
        }

        _platform.SetActive(false);
    }
}
