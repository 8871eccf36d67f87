/*
 * Xunit tests play the example level through Program.Play and Level.Click, or by calling Door
 * methods directly, and then check the objects' state. Each test instance reloads scene 0 in its
 * constructor, so all objects start fresh. Static state such as Time.time, Input, the builders
 * list and Application.isPlaying carries over between tests. Reaches and Ask are helpers: the
 * first steps frames until a position is hit, and the second opens and solves a door question.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    GameObject player;

    public GameTests()
    {
        // The builders list is static and outlives each test instance, so Level.Build is added
        // only the first time.
        if (SceneManager.builders.Count == 0)
        {
            SceneManager.builders.Add(Level.Build);
        }
        SceneManager.LoadScene(0);
        // One frame builds the level at its end and one runs Start, as in Main.
        Engine.Run(2);
        player = Level.Find("player");
    }

    static string Text(string name) => Level.Find(name).GetComponent<Text>().text;

    static bool Reaches(Transform thing, Vector2 target)
    {
        // At most 300 frames, which is 6 s of game time at 0.02 s a frame; the exact == check
        // works because MoveTowards returns the target itself once it is within one step.
        for (int frame = 0; frame < 300; frame++)
        {
            Engine.Run(1);
            if (thing.position == target)
            {
                return true;
            }
        }
        return false;
    }

    [Fact]
    public void RunTurnsAndBlinks()
    {
        Animator animator = player.GetComponent<Animator>();
        SpriteRenderer renderer = player.GetComponent<SpriteRenderer>();
        Program.Play("right 10");
        Assert.True(player.transform.position.x > 0.5f);
        Assert.True(animator.parameters["isRun"]);
        Assert.False(renderer.flipX);
        Program.Play("left");
        Assert.True(renderer.flipX);
        Program.Play("wait");
        Assert.False(animator.parameters["isRun"]);
        // With blink removed, none may appear during the next 240 frames (4.8 s), and one must
        // appear within 20 more (0.4 s).
        animator.parameters.Remove("blink");
        Program.Play("wait 240");
        Assert.False(animator.parameters.ContainsKey("blink"));
        Program.Play("wait 20");
        Assert.True(animator.parameters["blink"]);
    }

    [Fact]
    public void JumpsOnlyFromTheFloor()
    {
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Animator animator = player.GetComponent<Animator>();
        Program.Play("space 2");
        Assert.True(player.transform.position.y > 0);
        Assert.Equal("jump", player.GetComponent<AudioSource>().played.name);
        float rising = body.velocity.y;
        // Pressed again in the air, the jump must add no speed, so upward velocity only drops.
        Program.Play("space 2");
        Assert.True(body.velocity.y < rising);
        Program.Play("wait 100");
        // An exact 0 holds because the engine clamps bodies to y 0.
        Assert.Equal(0, player.transform.position.y);
        Assert.False(animator.parameters["isJump"]);
        player.transform.position = new Vector2(0, 2);
        Program.Play("wait 2");
        Assert.True(animator.parameters["isJump"]);
    }

    [Fact]
    public void CoinIsPickedUp()
    {
        GameObject coin = GameObject.FindGameObjectsWithTag("Coin")[0];
        Program.Play("right 30");
        // Walking right passes the first coin, at x 3.
        Assert.Equal("1", Text("coins"));
        Assert.DoesNotContain(coin, Engine.objects);
        Assert.Equal("Вы подобрали монетку!", Text("guide"));
        Program.Play("wait 150");
        Assert.Equal("", Text("guide"));
    }

    [Fact]
    public void EnemiesHurtAndTheLastHitReloads()
    {
        // At x 2.5 the player overlaps the coin at x 3 (a gap of 0.5, under the reach of 1), so
        // one frame picks it up.
        player.transform.position = new Vector2(2.5f, 0);
        Program.Play("wait");
        Assert.Equal("1", Text("coins"));
        player.transform.position = Level.Find("saw").transform.position;
        Program.Play("wait");
        Assert.Equal("2", Text("health"));
        Assert.Equal("Вы получили урон!", Text("guide"));
        Assert.Equal(Vector2.zero, player.transform.position);
        // The player is placed 2 left of the cube, and 40 frames (0.8 s) are allowed for the hit.
        player.transform.position = Level.Find("cube").transform.position - new Vector2(2, 0);
        Program.Play("wait 40");
        Assert.Equal("1", Text("health"));
        Assert.Equal(Vector2.zero, player.transform.position);
        player.transform.position = Level.Find("saw").transform.position;
        Program.Play("wait 2");
        // A hit at 1 health reloads the level, so health, coins and both coins start over.
        Assert.Equal("3", Text("health"));
        Assert.Equal("0", Text("coins"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Coin").Length);
    }

    [Fact]
    public void EscapeTogglesTheMenuAndExitQuits()
    {
        GameObject menu = Level.Find("menu");
        Program.Play("esc");
        Assert.True(menu.activeSelf);
        Program.Play("esc");
        Assert.False(menu.activeSelf);
        // Ignored while the menu is hidden, since Click checks it.
        Program.Play("click exit");
        Assert.True(Application.isPlaying);
        Program.Play("esc");
        Program.Play("click exit");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void DoorOpensOnlyOnTheRightAnswer()
    {
        GameObject door = Level.Find("door");
        GameObject panel = Level.Find("panel");
        GameObject wrong = Level.Find("wrong");
        // Called directly while the panel is still closed, the buttons must change nothing.
        door.GetComponent<Door>().FirstButton();
        door.GetComponent<Door>().SecondButton();
        Program.Play("wait");
        Assert.Contains(door, Engine.objects);
        Assert.Equal("3", Text("health"));
        int right;
        do
        {
            right = Ask(door, panel);
        }
        while (right == 1);
        Program.Play("click 1");
        Assert.Equal("2", Text("health"));
        Assert.True(wrong.activeSelf);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 0);
        Program.Play("wait 55");
        Assert.False(wrong.activeSelf);
        Program.Play("wait 100");
        right = Ask(door, panel);
        Program.Play("click " + right);
        Assert.DoesNotContain(door, Engine.objects);
        Assert.False(panel.activeSelf);
        Assert.Equal("2", Text("health"));
    }

    int Ask(GameObject door, GameObject panel)
    {
        // Moving to x 20, clear of the door at x 24, ends the trigger contact, so returning enters
        // it again and opens the panel afresh.
        player.transform.position = new Vector2(20, 0);
        Program.Play("wait");
        Assert.False(panel.activeSelf);
        player.transform.position = door.transform.position;
        Program.Play("wait");
        Assert.True(panel.activeSelf);
        string[] texts = panel.components.OfType<Text>().Select(t => t.text).ToArray();
        Match sum = Regex.Match(texts[0], @"^Решите пример: (\d+)([+-])(\d+)= \?$");
        Assert.True(sum.Success);
        int first = int.Parse(sum.Groups[1].Value);
        int second = int.Parse(sum.Groups[3].Value);
        string result = (sum.Groups[2].Value == "+" ? first + second : first - second).ToString();
        Assert.Single(texts.Skip(1), result);
        // Indexes into all the Texts, where the question is 0, so the result equals the click
        // number, 1 to 4.
        return System.Array.IndexOf(texts, result);
    }

    [Fact]
    public void SawsTurnAndMove()
    {
        Transform moving = Level.Find("moving saw").transform;
        Vector2 start = moving.position;
        Assert.True(Reaches(moving, new Vector2(18, 0)));
        Assert.True(Reaches(moving, start));
        Assert.NotEqual(0, Level.Find("saw").transform.angle);
    }

    [Fact]
    public void MaceTurnsBackAtItsStart()
    {
        GameObject mace = Level.Find("mace");
        Rigidbody2D body = mace.GetComponent<Rigidbody2D>();
        Program.Play("wait 10");
        Assert.True(body.velocity.x < 0);
        // Back at its start point (20, 6), the mace must turn to move right.
        mace.transform.position = new Vector2(20, 6);
        Program.Play("wait");
        Assert.True(body.velocity.x > 0);
    }

    [Fact]
    public void CubeChasesAndGoesHome()
    {
        GameObject cube = Level.Find("cube");
        SpriteRenderer look = cube.GetComponent<SpriteRenderer>();
        Vector2 home = cube.transform.position;
        // The player stands 3.5 left of the cube's home; 20 frames later the cube must have moved
        // more than 0.5 toward the player and look angry.
        player.transform.position = home - new Vector2(3.5f, 0);
        Program.Play("wait 20");
        Assert.True(cube.transform.position.x < home.x - 0.5f);
        Assert.Equal("angry cube", look.sprite.name);
        player.transform.position = Vector2.zero;
        Program.Play("wait 30");
        Assert.True(Vector2.Distance(home, cube.transform.position) <= 0.1f);
        Assert.Equal("cube", look.sprite.name);
    }
}
