using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    /// <summary>
    /// Read once; each line is a candidate word for Spell.
    /// </summary>
    static readonly string[] words = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", "all_words_english.txt"));

    static PlayerScript Load(string scene)
    {
        // Volume is static and would otherwise stay muted after the sound test.
        AudioListener.volume = 1;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        PlayerLoop.Frame();
        PlayerLoop.Frame();
        return Object.FindObjectOfType<PlayerScript>();
    }

    static string Scene() => SceneManager.GetActiveScene().name;

    static AudioManager Audio() => Object.FindObjectOfType<AudioManager>();

    static LetterScript[] Board() => Object.FindObjectsOfType<LetterScript>().Where(t => t.transform.position.y < 4).ToArray();

    /// <summary>
    /// Clicks the tile's centre through Camera.main, so it needs a scene with the main camera.
    /// </summary>
    static void Tap(LetterScript tile) => PlayerLoop.Click(Camera.main.WorldToScreenPoint(tile.transform.position));

    static List<LetterScript> Spell(Func<float, bool> score)
    {
        while (true)
        {
            var board = Board();
            foreach (var word in words)
            {
                var left = board.ToList();
                // For each letter in turn, the first unused tile with that letter is taken and
                // removed from left, and TakeWhile stops at the first letter with no tile. So with
                // one E tile, TEE matches only 2 tiles and is rejected.
                var used = word.Select(c => left.FirstOrDefault(t => t.letter == c.ToString())).TakeWhile(t => t != null && left.Remove(t)).ToList();
                if (used.Count == word.Length && score(used.Sum(t => t.value)))
                {
                    used.ForEach(Tap);
                    return used;
                }
            }
            // When no word fits, a new board is dealt and the search repeats.
            Object.FindObjectOfType<LetterGenerator>().Scramble();
        }
    }

    static void Attack(PlayerScript player, Func<float, bool> score)
    {
        Spell(score);
        player.Attack();
        // This is 300 frames, so any routine waiting up to five seconds resumes.
        PlayerLoop.Run(5);
    }

    static void AssertCostShownForASecond(TextScript cost)
    {
        Assert.True(Audio().buttonWrongFX.isPlaying);
        Assert.True(cost.costText.activeSelf);
        // 1.05 seconds is 63 frames, just past the one second the message stays.
        PlayerLoop.Run(1.05f);
        Assert.False(cost.costText.activeSelf);
    }

    [Fact]
    public void PlayShowsLoadingAndLoadsTheGame()
    {
        Load("MainMenu");
        var menu = Object.FindObjectOfType<MainMenu>();
        menu.Play();
        Assert.True(menu.loadingScreen.activeSelf);
        Assert.All(menu.otherUIElements, o => Assert.False(o.activeSelf));
        Assert.False(menu.music.isPlaying);
        Assert.True(menu.buttonFX.isPlaying);
        // The menu is still up after 9 frames; after 6 more, 0.25 seconds in all, Game is active.
        PlayerLoop.Run(0.15f);
        Assert.Equal("MainMenu", Scene());
        PlayerLoop.Run(0.1f);
        Assert.Equal("Game", Scene());
    }

    [Fact]
    public void SoundButtonMutesUnmutesAndStartsGreyWhileMuted()
    {
        Load("MainMenu");
        Object.FindObjectOfType<SoundButton>().ButtonClicked();
        Assert.Equal(0, AudioListener.volume);
        Scenes.Register();
        SceneManager.LoadScene("Game");
        // Three frames: the first builds Game and the second starts its scripts, so the new sound
        // button is already grey while the volume is 0.
        PlayerLoop.Run(0.05f);
        var button = Object.FindObjectOfType<SoundButton>();
        Assert.Equal(Color.gray, button.GetComponent<Image>().color);
        button.ButtonClicked();
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(Color.white, button.GetComponent<Image>().color);
    }

    [Fact]
    public void BoardDealsSixteenTilesWithinTheLetterLimits()
    {
        Load("Game");
        for (int i = 0; i < 50; i++)
        {
            var board = Board();
            Assert.Equal(16, board.Length);
            // Each deal must have at most 5 vowels, 11 consonants and 2 of any letter, checked
            // over 50 scrambles.
            Assert.True(board.Count(t => t.isVowel) <= 5);
            Assert.True(board.Count(t => !t.isVowel) <= 11);
            Assert.All(board.GroupBy(t => t.letter), g => Assert.True(g.Count() <= 2));
            Object.FindObjectOfType<LetterGenerator>().Scramble();
        }
    }

    [Fact]
    public void SpellingAListedWordReadiesTheAttack()
    {
        var player = Load("Game");
        var generator = player.letterGenerator;
        var used = Spell(s => true);
        Assert.Equal(string.Concat(used.Select(t => t.letter)), generator.strWord);
        Assert.Equal(16 - used.Count, Board().Length);
        Assert.True(player.canAttack);
        Assert.True(Audio().tileWordFx.isPlaying);
        Assert.NotEqual(Color.gray, generator.attackButton.GetComponent<Image>().color);
        generator.RemoveLetter();
        generator.RemoveLetter();
        Assert.False(player.canAttack);
        Assert.Equal(Color.gray, generator.attackButton.GetComponent<Image>().color);
        generator.RemoveAllLetters();
        // Three consonants other than Y give a three-letter strWord that still leaves canAttack
        // false.
        Board().Where(t => !t.isVowel && t.letter != "Y").Take(3).ToList().ForEach(Tap);
        Assert.Equal(3, generator.strWord.Length);
        Assert.False(player.canAttack);
    }

    [Fact]
    public void UndoAndClearPutTheTilesBack()
    {
        var generator = Load("Game").letterGenerator;
        var tapped = Board().Take(3).ToList();
        tapped.ForEach(Tap);
        generator.RemoveLetter();
        Assert.True(tapped[2].gameObject.activeSelf);
        Assert.Equal(14, Board().Length);
        generator.RemoveAllLetters();
        Assert.Equal(16, Board().Length);
        Assert.Equal("", generator.strWord);
        Assert.Empty(generator.word);
    }

    [Fact]
    public void AttackDamagesTheEnemyGainsMagicAndReplacesTheTiles()
    {
        var player = Load("Game");
        var enemy = player.enemy;
        // Keeps the damage, sum times 3.5, below maxHp so the enemy survives; a sum of 10 deals 35
        // of the slime's 50.
        var used = Spell(s => s * 3.5f < enemy.maxHp);
        player.Attack();
        Assert.All(used, t => Assert.False(t.gameObject));
        Assert.Equal(16, Board().Length);
        PlayerLoop.Run(5);
        // Damage is truncated: a sum of 5 gives 17.5, so 17.
        Assert.Equal(enemy.maxHp - (int)(used.Sum(t => t.value) * 3.5f), enemy.curHp);
        Assert.Equal(20, player.magic);
        Assert.Equal("20", player.magicText.text);
        // With no word spelled, the attack shows its cost message instead.
        player.Attack();
        AssertCostShownForASecond(player.attackCost);
    }

    [Fact]
    public void ScrambleTakesTwentyMagicAndDealsANewBoard()
    {
        var player = Load("Game");
        player.Scramble();
        AssertCostShownForASecond(player.scrambleCost);
        // Scores under 7 keep the attack weak, and the 20 magic it earns exactly pays for one
        // scramble.
        Attack(player, s => s < 7);
        var old = Board();
        player.Scramble();
        Assert.Equal(0, player.magic);
        Assert.All(old, t => Assert.False(t.gameObject));
        Assert.Equal(16, Board().Length);
    }

    [Fact]
    public void HealTakesAHundredMagicAndHealsFiftyUpToMax()
    {
        var player = Load("Game");
        player.Heal();
        AssertCostShownForASecond(player.healCost);
        // 180 plus 20 from the attack makes 200. The heals go from 30 to 80, then from 80 to the
        // maximum of 100, at 100 magic each.
        player.magic = 180;
        Attack(player, s => s < 7);
        player.curHp = 30;
        player.Heal();
        Assert.Equal(80, player.curHp);
        Assert.Equal(100, player.magic);
        player.Heal();
        Assert.Equal(100, player.curHp);
        Assert.Equal(0, player.magic);
    }

    [Fact]
    public void EnemyHitsBackAndKillingThePlayerEndsTheGame()
    {
        var player = Load("Game");
        Attack(player, s => s < 7);
        Assert.Equal(player.maxHp - player.enemy.damage, player.curHp);
        // Hp equal to the enemy's damage, so its next counter-attack leaves 0 and loads GameOver.
        player.curHp = player.enemy.damage;
        Attack(player, s => s < 7);
        Assert.Equal("GameOver", Scene());
        Object.FindObjectOfType<GameOver>().Replay();
        PlayerLoop.Run(0.3f);
        Assert.Equal("Game", Scene());
    }

    [Fact]
    public void DefeatedEnemiesAreReplacedUntilTheBossFalls()
    {
        var player = Load("Game");
        var first = player.enemy;
        // At 1 hp the enemy falls to any word, and the player's 10 hp are restored when the next
        // enemy arrives.
        player.curHp = 10;
        first.curHp = 1;
        Attack(player, s => true);
        Assert.False(first.gameObject);
        Assert.NotEqual(first.maxHp, player.enemy.maxHp);
        Assert.Equal(player.maxHp, player.curHp);
        Assert.True(Audio().fightmusic1.isPlaying);
        player.enemy.curHp = 1;
        Attack(player, s => true);
        // The dragon is last in the chain and switches the first fight track for the second.
        Assert.Null(player.enemy.nextEnemy);
        Assert.False(Audio().fightmusic1.isPlaying);
        Assert.True(Audio().fightmusic2.isPlaying);
        player.enemy.curHp = 1;
        Attack(player, s => true);
        Assert.Equal("Credits", Scene());
    }

    [Fact]
    public void ExplosionRemovesItselfAfterPointNineSeconds()
    {
        Load("Credits");
        // The effect is still there after 51 frames and gone after 57, or 0.95 seconds.
        PlayerLoop.Run(0.85f);
        Assert.NotNull(Object.FindObjectOfType<ExplosionEffect>());
        PlayerLoop.Run(0.1f);
        Assert.Null(Object.FindObjectOfType<ExplosionEffect>());
    }

    /// <summary>
    /// 7 word tiles scale to 0.7, 8 to 0.5 and 11 to 0.3. The first tile sits at x equal to minus
    /// its scale, compared to 4 decimal places.
    /// </summary>
    [Theory]
    [InlineData(7, 0.7f)]
    [InlineData(8, 0.5f)]
    [InlineData(11, 0.3f)]
    public void WordRowShrinksAsTheWordGrows(int count, float scale)
    {
        var generator = Load("Game").letterGenerator;
        Board().Take(count).ToList().ForEach(Tap);
        Assert.Equal(count, generator.word.Count);
        Assert.All(generator.word, l => Assert.Equal(scale, l.letterObj.transform.localScale.x));
        Assert.Equal(-scale, generator.word[0].letterObj.transform.position.x, 4);
    }

    /// <summary>
    /// Score 6 with damage 15 gives plain Attack triggers, and score 7 with damage 16 gives
    /// Attack2. Enemy hp drops by 21 or by 24, which is 24.5 truncated.
    /// </summary>
    [Theory]
    [InlineData(6, 15, "Attack")]
    [InlineData(7, 16, "Attack2")]
    public void StrongAttacksStartAtSevenForThePlayerAndSixteenForEnemies(int score, int damage, string move)
    {
        var player = Load("Game");
        player.enemy.damage = damage;
        Attack(player, s => s == score);
        Assert.Contains(move, player.anim.triggers);
        Assert.Contains(move, player.enemy.anim.triggers);
        Assert.Equal(player.maxHp - damage, player.curHp);
        Assert.Equal(player.enemy.maxHp - (int)(score * 3.5f), player.enemy.curHp);
    }

    /// <summary>
    /// Starting magic plus the 20 earned decides: -1 gives 19, below both costs; 0 gives 20,
    /// scramble only; 80 gives 100, both.
    /// </summary>
    [Theory]
    [InlineData(-1, false, false)]
    [InlineData(0, false, true)]
    [InlineData(80, true, true)]
    public void MagicUnlocksScrambleAtTwentyAndHealAtAHundred(int magic, bool canHeal, bool canScramble)
    {
        var player = Load("Game");
        player.magic = magic;
        Attack(player, s => s < 7);
        Assert.Equal(canHeal, player.canHeal);
        Assert.Equal(canScramble, player.canScramble);
        Assert.Equal(canHeal, !player.healButton.GetComponent<Image>().color.Equals(Color.gray));
        Assert.Equal(canScramble, !player.scrambleButton.GetComponent<Image>().color.Equals(Color.gray));
    }
}
