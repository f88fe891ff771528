/*
 * Runs the 4×4 letter board and the word the player spells from it. Tiles are created at
 * whole-number positions (x, y), so a tile's position is also its index in letters. Clicking a
 * tile hides it and adds a copy to the word row; undo shows it again. Each change ends in
 * CheckWord, which looks the word up in a list loaded from a text resource and sets
 * player.canAttack. After an attack, PlayerScript reads word and then calls RenewAfterAttack,
 * which destroys the used tiles and refills the empty slots through RandomLetter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LetterGenerator : MonoBehaviour
{
    public Button attackButton;
    public PlayerScript player;
    AudioManager audioManager;

    private static int cols = 4;
    private static int rows = 4;

    public GameObject[] letter;
    /// <summary>
    /// These count the vowels and consonants now on the board. RandomLetter reads them to keep at
    /// most 11 consonants and at most 5 vowels.
    /// </summary>
    public int curVowel;
    public int curConsonant;
    public string strWord = string.Empty;
    private int maxConsonant = 11;
    /// <summary>
    /// letters[x, y] is the tile at world position (x, y). A slot is null between RenewAfterAttack
    /// and the FillNullTiles that follows it.
    /// </summary>
    private Letter[,] letters = new Letter[cols, rows];
    /// <summary>
    /// Tiles are kept in click order, and strWord is rebuilt from this list in ShowWord.
    /// </summary>
    public List<Letter> word = new List<Letter>();
    private List<string> allWords = new List<string>();
    private System.Random rnd = new System.Random();

    private void Start()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
        InitializeBoard();

        // Each line of the resource becomes one accepted word. List.Contains compares strings
        // exactly and is case-sensitive, so the letters must match the file's casing.
        var file = Resources.Load<TextAsset>("all_words_english");
        using (var reader = new System.IO.StreamReader(new System.IO.MemoryStream(file.bytes)))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                allWords.Add(line);
            }
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.GetRayIntersection(ray, 1000f);
            if (hit)
            {
                // Only hits below y 4 are taken. That covers board rows 0-3 and leaves out the
                // word-row copies at y 7.
                if (hit.collider.gameObject.transform.position.y < 4)
                {
                    GameObject objFromBoard = hit.collider.gameObject;
                    LetterScript l = objFromBoard.GetComponent<LetterScript>();
                    // The copy is created off screen and placed by ShowWord. The board tile is
                    // then deactivated so the same tile cannot be clicked twice.
                    GameObject objConverted = Instantiate(objFromBoard, new Vector3(-10, -10, 0), objFromBoard.transform.rotation);
                    word.Add(new Letter(objConverted, objFromBoard, l.letter, l.value));
                    objFromBoard.SetActive(false);
                    ShowWord();
                }
            }
        }
    }

    private void InitializeBoard()
    {
        curVowel = 0;
        curConsonant = 0;
        letters.Initialize();
        int letterIndex;
        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                // The counters rise after each pick, so later picks in the same build see the
                // earlier ones.
                letterIndex = RandomLetter();
                GameObject letterObj = Instantiate(letter[letterIndex], new Vector3(x, y, 0), letter[letterIndex].transform.rotation);
                letters[x, y] = new Letter(letterObj, null, letterObj.GetComponent<LetterScript>().letter, letterObj.GetComponent<LetterScript>().value);
                if (letter[letterIndex].GetComponent<LetterScript>().isVowel)
                {
                    curVowel++;
                }
                else
                {
                    curConsonant++;
                }
            }
        }
    }

    private void ShowWord()
    {
        strWord = string.Empty;
        // The tile size shrinks as the word grows: under 8 letters use scale 0.7, 8-10 letters use
        // 0.5, and 11 or more use 0.3. Letter i sits at x = (i - 1) × scale, so three letters at
        // 0.7 land at -0.7, 0 and 0.7.
        if (word.Count < 8)
        {
            for (int i = 0; i < word.Count; i++)
            {
                strWord += word[i].letter;
                word[i].letterObj.transform.localScale = new Vector2(0.7f, 0.7f);
                word[i].letterObj.transform.position = new Vector3((i - 1f) * (0.7f), 7, 0);
            }
        }
        else if (word.Count < 11)
        {
            for (int i = 0; i < word.Count; i++)
            {
                strWord += word[i].letter;
                word[i].letterObj.transform.localScale = new Vector2(0.5f, 0.5f);
                word[i].letterObj.transform.position = new Vector3((i - 1f) * (0.5f), 7, 0);
            }
        }
        else
        {
            for (int i = 0; i < word.Count; i++)
            {
                strWord += word[i].letter;
                word[i].letterObj.transform.localScale = new Vector2(0.3f, 0.3f);
                word[i].letterObj.transform.position = new Vector3((i - 1f) * (0.3f), 7, 0);
            }
        }
        // Every change to word passes through here, so canAttack and the button colour match the
        // current word.
        CheckWord();
    }

    public void RemoveLetter()
    {
        // An empty word leaves nothing to undo. Otherwise the last letter clicked is removed
        // first, from both strWord and word.
        if (strWord != string.Empty)
        {
            strWord = strWord.Remove(strWord.Length - 1);
            Destroy(word[word.Count - 1].letterObj);
            // The board tile becomes visible and clickable again.
            word[word.Count - 1].letterObjFromBoard.SetActive(true);
            word.RemoveAt(word.Count - 1);
            ShowWord();
        }
    }

    public void RemoveAllLetters()
    {
        if (strWord != string.Empty)
        {
            strWord = string.Empty;
            for (int i = 0; i < word.Count; i++)
            {
                Destroy(word[i].letterObj);
                word[i].letterObjFromBoard.SetActive(true);
            }
            word.Clear();
            // With word empty, ShowWord leads to CheckWord turning attacking off and playing the
            // no-word sound.
            ShowWord();
        }
    }

    private void CheckWord()
    {
        // A word needs at least 3 letters and an exact match in the list.
        if (strWord.Length > 2 && allWords.Contains(strWord))
        {
            audioManager.tileWordFx.Play();
            player.canAttack = true;
            attackButton.GetComponent<Image>().color = Color.Lerp(Color.red, Color.white, 0.2f);
        }
        else
        {
            audioManager.tileNoWordFX.Play();
            player.canAttack = false;
            attackButton.GetComponent<Image>().color = Color.gray;
        }
    }

    public void Scramble()
    {

        audioManager.scrambleFX.Play();
        // Word tiles go back to the board first, so no word-row copy is left over when the board
        // tiles are destroyed.
        RemoveAllLetters();
        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                if (letters[x, y] != null)
                {
                    Destroy(letters[x, y].letterObj);
                    letters[x, y] = null;
                }
            }
        }
        // InitializeBoard resets both counters to 0 and builds all 16 tiles again.
        InitializeBoard();
    }

    public void RenewAfterAttack()
    {
        strWord = string.Empty;
        for (int i = 0; i < word.Count; i++)
        {
            // Board tiles sit at integer coordinates, so casting the position gives the grid slot
            // the tile came from.
            int x = (int)word[i].letterObjFromBoard.transform.position.x;
            int y = (int)word[i].letterObjFromBoard.transform.position.y;

            // The counter is lowered before the slot is cleared, while its tile can still be read.
            if (letters[x, y].letterObj.GetComponent<LetterScript>().isVowel)
            {
                curVowel--;
            }
            else
            {
                curConsonant--;
            }

            letters[x, y] = null;
            // Both the board tile and its word-row copy are destroyed; FillNullTiles later creates
            // new tiles for the emptied slots.
            Destroy(word[i].letterObjFromBoard);
            Destroy(word[i].letterObj);

        }
        word.Clear();
        // FillNullTiles ends in ShowWord. With word now empty, that turns attacking off until a
        // new word is spelled.
        FillNullTiles();
    }

    private void FillNullTiles()
    {
        int letterIndex;
        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                if (letters[x, y] == null)
                {
                    letterIndex = RandomLetter();
                    GameObject letterObj = Instantiate(letter[letterIndex], new Vector3(x, y, 0), letter[letterIndex].transform.rotation);
                    letters[x, y] = new Letter(letterObj, null, letterObj.GetComponent<LetterScript>().letter, letterObj.GetComponent<LetterScript>().value);
                    if (letters[x, y].letterObj.GetComponent<LetterScript>().isVowel)
                    {
                        curVowel++;
                    }
                    else
                    {
                        curConsonant++;
                    }
                }
            }
        }
        ShowWord();
    }

    private int RandomLetter()
    {
        int index;
        // At 11 consonants the draw repeats until it gets a vowel, and at 5 vowels (16 - 11) until
        // it gets a consonant. The letter array must hold at least one of each kind for these
        // loops to end.
        if (curConsonant == maxConsonant)
        {
            do
            {
                index = rnd.Next(letter.Length);
            } while (!letter[index].GetComponent<LetterScript>().isVowel);

        }
        else if (curVowel == 16 - maxConsonant)
        {
            do
            {
                index = rnd.Next(letter.Length);
            } while (letter[index].GetComponent<LetterScript>().isVowel);
        }
        else
        {
            index = rnd.Next(letter.Length);
        }

        var chosenLetter = letter[index].GetComponent<LetterScript>().letter;
        // This counts copies of the drawn letter already on the board. Null slots are skipped, so
        // tiles removed after an attack do not count.
        var duplicate = 0;
        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                if (letters[x, y] != null)
                {
                    if (letters[x, y].letter == chosenLetter)
                    {
                        duplicate++;
                    }
                }

            }
        }
        if (duplicate < 2)
        {
            return index;
        }
        else
        {
            // A letter already on the board twice is redrawn, and the vowel/consonant rule is
            // applied again. This keeps each letter to at most two copies per board.
            return RandomLetter();
        }


    }
}
