/*
 * Toggles pause with the P key by switching Time.timeScale between 0 and 1.
 */
using System.Collections;
using UnityEngine;

public class timescale : MonoBehaviour
{

    void Start()
    {
        StartCoroutine(PauseCoroutine());
    }

    IEnumerator PauseCoroutine()
    {
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.P))
            {
                if (Time.timeScale == 0f)
                {
                    Time.timeScale = 1f;
                }
                else
                {
                    Time.timeScale = 0f;
                }
            }
            // Waiting one frame is not slowed by timeScale, so P still unpauses.
            yield return null;
        }
    }
}
