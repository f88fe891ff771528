/*
 * Play handler for the main menu. It hides the other UI, shows the loading screen, stops the menu
 * music and plays the click sound. After 0.2 seconds it loads the "Game" scene, replacing the
 * menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject[] otherUIElements;
    public GameObject loadingScreen;
    public AudioSource music;
    public AudioSource buttonFX;

    public void Play()
    {
        StartCoroutine(PlayCoroutine());
    }

    private IEnumerator PlayCoroutine()
    { 
        foreach (GameObject go in otherUIElements)
        {
            go.SetActive(false);    
        }
        loadingScreen.SetActive(true);

        music.Stop();
        buttonFX.Play();

        // The pause lets the click sound and loading screen show before the scene changes.
        yield return new WaitForSeconds(.2f);
        SceneManager.LoadScene("Game", LoadSceneMode.Single);
        yield return 0;
    }
}
