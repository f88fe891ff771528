/*
 * Mute toggle that switches the global AudioListener volume between 0 and 1, greying the button
 * while muted. Start reads the current volume, so the button shows the muted state again after a
 * scene change.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{

    private Image buttonImage;

    // Start is called before the first frame update
    void Start()
    {
        buttonImage = gameObject.GetComponent<Image>();
        if (AudioListener.volume == 0)
        {
            buttonImage.color = Color.gray;
        }
    
    }

    public void ButtonClicked()
    {
        if (AudioListener.volume != 0)
        {
            buttonImage.color = Color.gray;
            AudioListener.volume = 0;
        }
        else
        {
            buttonImage.color = Color.white;
            AudioListener.volume = 1;
        }
    }
}
