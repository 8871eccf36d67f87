/*
 * Builds the single scene and turns typed button names into UI calls. Build creates every object
 * through Thing, which gives a tagged object at a position with a 1 by 1 collider, and Label,
 * which gives an object carrying one Text. It then fills the scripts' fields by name with
 * Component.Set, so each string must match a field of that script. Click is the console's way of
 * pressing the door panel's four answers or the menu's exit, and it acts only while that panel or
 * menu is shown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    public static void Build()
    {
        // The floor is centred at x 50 and is 200 wide, so it spans x -50 to 150, and its top edge
        // lies at y 0, where bodies stand.
        Thing("floor", "Earth", 50, -0.5f, false).GetComponent<Collider2D>().size = new Vector2(200, 1);

        GameObject player = Thing("player", "Player", 0, 0, false);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>().clip = new AudioClip { name = "step", length = 0.3f };
        player.AddComponent<Player>().Set("speed", 2.5f).Set("jumpForce", 7f).Set("jumpClip", new AudioClip { name = "jump" })
            .Set("coinClip", new AudioClip { name = "coin" }).Set("damageClip", new AudioClip { name = "damage" });

        GameObject menu = Label("menu", "Exit").gameObject;
        menu.SetActive(false);
        new GameObject("game manager").AddComponent<GameManager>().Set("health", 3).Set("coin", 0).Set("healthTxt", Label("health", ""))
            .Set("coinTxt", Label("coins", "")).Set("guid", Label("guide", "")).Set("menu", menu);

        Thing("coin", "Coin", 3, 0, true);
        Thing("coin", "Coin", 5, 0, true);
        Thing("saw", "Enemy", 9, 0, true).AddComponent<Saw>().Set("rotationSpeed", 180f);
        Thing("moving saw", "Enemy", 16, 0, true).AddComponent<Saw>().Set("move", true).Set("speed", 1f)
            .Set("startPos", new Vector2(16, 0)).Set("finishPos", new Vector2(18, 0));

        GameObject mace = Thing("mace", "Enemy", 20, 6, false);
        mace.AddComponent<Rigidbody2D>().gravityScale = 0;
        mace.AddComponent<Mace>().Set("force", 1f);

        Text question = Label("panel", "");
        GameObject panel = question.gameObject;
        // The question is the panel's first Text, so answers[0] to answers[3] are its second to
        // fifth Texts and map to clicks 1 to 4.
        Text[] answers = { panel.AddComponent<Text>(), panel.AddComponent<Text>(), panel.AddComponent<Text>(), panel.AddComponent<Text>() };
        panel.SetActive(false);
        GameObject wrong = Label("wrong", "Неверно!").gameObject;
        wrong.SetActive(false);
        MathBrain mathBrain = new GameObject("math brain").AddComponent<MathBrain>();
        mathBrain.Set("upLimit", 10).Set("downLimit", 1).Set("buttonsText", answers);
        Thing("door", "Untagged", 24, 0, true).AddComponent<Door>().Set("panel", panel).Set("txt", question).Set("wrong", wrong)
            .Set("player", player).Set("mathBrain", mathBrain);

        GameObject cube = Thing("cube", "Enemy", 30, 0, false);
        cube.AddComponent<Cube>().Set("speed", 2f).Set("distance", 4f).Set("sr", cube.AddComponent<SpriteRenderer>())
            .Set("sprites", new[] { new Sprite { name = "cube" }, new Sprite { name = "angry cube" } });
    }

    /// <summary>
    /// Searches inactive objects too, so a hidden panel or menu can still be found; gives the first
    /// match by name, or null if there is none.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    public static void Click(string button)
    {
        // Maps "1" to "4" onto 0 to 3 and anything else onto -1; "click 3" gives 2 and calls
        // ThirdButton.
        int answer = System.Array.IndexOf(new[] { "1", "2", "3", "4" }, button);
        if (answer >= 0 && Find("panel").activeSelf)
        {
            // The query is copied to a list first, so a handler that creates objects, which adds
            // them to Engine.objects, doesn't break the enumeration.
            foreach (Door door in Engine.objects.SelectMany(o => o.components).OfType<Door>().ToList())
            {
                new System.Action[] { door.FirstButton, door.SecondButton, door.ThirdButton, door.FourthButton }[answer]();
            }
        }
        else if (button == "exit" && Find("menu").activeSelf)
        {
            GameManager.Instance.Exit();
        }
    }

    static GameObject Thing(string name, string tag, float x, float y, bool trigger)
    {
        GameObject thing = new GameObject(name) { tag = tag };
        thing.transform.position = new Vector2(x, y);
        thing.AddComponent<Collider2D>().isTrigger = trigger;
        return thing;
    }

    static Text Label(string name, string text)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
