/*
 * Settings on each letter prefab: the letter's text, its score value, and whether it counts as a
 * vowel.
 */
using UnityEngine;

public class LetterScript : MonoBehaviour
{
    public string letter;
    public float value;
    public bool isVowel;
}
