/*
 * Holds the game's shared music and sound-effect sources so other scripts can reach them through
 * the object tagged "AudioManager". PlayRandomDieFX picks one of the two death sounds at random.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource fightmusic1;
    public AudioSource fightmusic2;
    public AudioSource attackFX1;
    public AudioSource attackFX2;
    public AudioSource buttonFX;
    public AudioSource buttonWrongFX;
    public AudioSource dieFX1;
    public AudioSource dieFX2;
    public AudioSource bossDieFX;
    public AudioSource healFX;
    public AudioSource scrambleFX;
    public AudioSource tileNoWordFX;
    public AudioSource tileUndoFX;
    public AudioSource tileWordFx;

    private System.Random rnd = new System.Random();

	public void PlayRandomDieFX()
    {
        // rnd.Next(2) returns 0 or 1, so each of the two death clips plays about half the time.
        if (rnd.Next(2) % 2 == 1)
        {
            dieFX1.Play();
        }
        else
        {
            dieFX2.Play();
        }
    }
}
