/*
 * Pairs a tile's letter and score value with two scene objects: letterObj and letterObjFromBoard.
 */
using UnityEngine;

public class Letter
{
    /// <summary>
    /// In the spelled word this is the scaled copy shown in the word row. In the board grid it is
    /// the board tile itself, and letterObjFromBoard is null.
    /// </summary>
    public GameObject letterObj;
    public GameObject letterObjFromBoard;
    public string letter;
    public float value;

    public Letter(GameObject letterObj, GameObject letterObjFromBoard, string letter, float value)
    {
        this.letterObj = letterObj;
        this.letterObjFromBoard = letterObjFromBoard;
        this.letter = letter;
        this.value = value;
    }
}
