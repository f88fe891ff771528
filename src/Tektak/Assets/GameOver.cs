/*
 * Replay handler for the game-over screen. It plays the click sound, hides the other UI, shows the
 * loading object and stops the music. After 0.2 seconds it reloads the "Game" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public GameObject[] otherUIElements;
    public GameObject loading;
    public AudioSource buttonFX;
    public AudioSource music;

    public void Replay()
    {
        StartCoroutine(ReplayCoroutine());
    }

    private IEnumerator ReplayCoroutine()
    {
        buttonFX.Play();

        foreach (GameObject go in otherUIElements)
        {
            go.SetActive(false);
        }
        loading.SetActive(true);

        music.Stop();

        // The short wait lets the click sound and the loading object show before the scene load
        // replaces everything.
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene("Game");

        yield return 0;
    }
}
