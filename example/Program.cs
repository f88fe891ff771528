// The host's console: reads the player's taps and button presses as typed lines and prints what the screen shows.
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scenes.Register();
SceneManager.LoadScene("MainMenu");
// LoadScene only records the name, and the first frame builds the scene at its end in
// SceneManager.Apply. A second frame is needed so the new scripts get Start and Update before the
// first screen is printed.
PlayerLoop.Frame();
PlayerLoop.Frame();
Console.WriteLine(Screen());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    // Empty entries are dropped, so repeated spaces still match the list patterns. A pattern whose
    // guard fails, such as tap 4 0, falls through to the help text.
    Console.WriteLine(line.Split(' ', StringSplitOptions.RemoveEmptyEntries) switch
    {
        ["play"] => Press<MainMenu>(m => m.Play()),
        ["replay"] => Press<GameOver>(g => g.Replay()),
        ["sound"] => Press<SoundButton>(s => s.ButtonClicked()),
        ["attack"] => Press<PlayerScript>(p => p.Attack()),
        ["heal"] => Press<PlayerScript>(p => p.Heal()),
        ["scramble"] => Press<PlayerScript>(p => p.Scramble()),
        ["undo"] => Press<LetterGenerator>(l => l.RemoveLetter()),
        ["clear"] => Press<LetterGenerator>(l => l.RemoveAllLetters()),
        ["tap", var x, var y] when int.TryParse(x, out var col) && int.TryParse(y, out var row) && col is >= 0 and < 4 && row is >= 0 and < 4 =>
            Camera.main ? Show(() => PlayerLoop.Click(Camera.main.WorldToScreenPoint(new Vector3(col, row, 0)))) : "There is no board on this screen.",
        ["wait", var s] when float.TryParse(s, CultureInfo.InvariantCulture, out var seconds) && seconds >= 0 => Show(() => PlayerLoop.Run(seconds)),
        _ => "Commands: play, replay, sound, attack, heal, scramble, undo, clear, tap X Y (0 to 3), wait SECONDS, quit.",
    });
}

// Calls the action on the first active T, then runs one frame so Update and any routines it
// started advance. A missing or destroyed target gives the notice instead.
string Press<T>(Action<T> click) where T : Object
{
    var target = Object.FindObjectOfType<T>();
    return target ? Show(() => { click(target); PlayerLoop.Frame(); }) : "That button is not on this screen.";
}

string Show(Action act)
{
    act();
    return Screen();
}

string Screen()
{
    var lines = new List<string> { "== " + SceneManager.GetActiveScene().name + " ==" };
    var player = Object.FindObjectOfType<PlayerScript>();
    if (player)
    {
        var board = new string[4, 4];
        // Tiles at y 4 or above are left out of the grid; the others' positions are truncated to
        // column and row.
        foreach (var tile in Object.FindObjectsOfType<LetterScript>().Where(t => t.transform.position.y < 4))
        {
            board[(int)tile.transform.position.x, (int)tile.transform.position.y] = tile.letter;
        }
        // Rows print from 3 down to 0, so a higher y appears higher on the console.
        for (int y = 3; y >= 0; y--)
        {
            lines.Add($"  {y} | " + string.Join(" ", Enumerable.Range(0, 4).Select(x => board[x, y] ?? " ")));
        }
        lines.Add("      0 1 2 3");
        lines.Add("word: " + player.letterGenerator.strWord);
        lines.Add($"player {player.healthText.text} {Bar(player.healthBar)}  magic {player.magicText.text}");
        lines.Add($"{player.enemy.gameObject.name} {player.enemy.healthText.text} {Bar(player.enemy.healthBar)}");
        lines.Add($"attack {Ready(player.letterGenerator.attackButton)}, heal {Ready(player.healButton)}, scramble {Ready(player.scrambleButton)}");
        var costs = new[] { player.attackCost, player.healCost, player.scrambleCost }.Where(c => c.costText.activeSelf);
        lines.Add("showing: " + string.Join(", ", costs.Select(c => c.costText.GetComponent<Text>().text)));
    }
    else
    {
        // Without a player, every active object with a Text or an Image is named, with (grey)
        // after those whose Image is grey.
        var ui = Object.FindObjectsOfType<GameObject>().Where(o => o.GetComponent<Text>() != null || o.GetComponent<Image>() != null);
        lines.Add("showing: " + string.Join(", ", ui.Select(o => o.GetComponent<Image>() is Image i && i.color.Equals(Color.gray) ? o.name + " (grey)" : o.name)));
    }
    // Triggers and play counts are cleared after printing, so each screen reports only what
    // happened since the last one.
    foreach (var anim in Object.FindObjectsOfType<Animator>().Where(a => a.triggers.Count > 0))
    {
        lines.Add($"{anim.gameObject.name} animates: {string.Join(", ", anim.triggers)}");
        anim.triggers.Clear();
    }
    var sounds = Object.FindObjectsOfType<AudioSource>().Where(a => a.plays > 0).ToList();
    lines.Add("sounds: " + string.Join(", ", sounds.Select(a => a.gameObject.name)));
    sounds.ForEach(a => a.plays = 0);
    if (AudioListener.volume == 0)
    {
        lines.Add("sound is off");
    }
    return string.Join("\n", lines);
}

// Ten marks make a full bar: a value of 0.46 rounds to 5 marks, giving [#####-----].
string Bar(Slider bar) => "[" + new string('#', (int)Math.Round(bar.value * 10)).PadRight(10, '-') + "]";

// A grey Image marks a button that can't be used yet.
string Ready(Button button) => button.GetComponent<Image>().color.Equals(Color.gray) ? "grey" : "ready";
