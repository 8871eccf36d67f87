/*
 * Runs a math-question door: when the player enters its trigger it opens the panel and has
 * MathBrain fill in a question, and leaving the trigger closes it again. MathBrain's btChoose,
 * copied every frame, names which of four answer buttons (0 to 3) is correct. Each button handler
 * removes the door on the right choice. Otherwise it flashes the wrong marker and costs one health
 * through GameManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Door : MonoBehaviour
{
    [SerializeField]
    public int rightAnswer;
    [SerializeField]
    public int limitAnswer;
    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private MathBrain mathBrain;
    [SerializeField]
    private Text txt;
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private int rightButton;
    [SerializeField]
    private GameManager gameManager;
    [SerializeField]
    private GameObject wrong;
    /// <summary>
    /// True only while the player is inside this door's trigger; every button handler ignores
    /// clicks when it is false.
    /// </summary>
    [SerializeField]
    private bool thisDoor = false;

    private void Start()
    {
        mathBrain = FindObjectOfType<MathBrain>();
        gameManager = FindObjectOfType<GameManager>();
    }
    private void Update()
    {
        // Copied each frame so the handlers compare against the answer slot from the latest
        // SetQuestion call.
        rightButton = mathBrain.btChoose;
        gameManager = FindObjectOfType<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            mathBrain.OpenPanel(panel);
            Debug.Log("gg");
            thisDoor = true;
            mathBrain.SetQuestion("Решите пример: ", txt);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            mathBrain.ClosePanel(panel);
            thisDoor = false;
            Debug.Log("gg");
        }
    }
    public void FirstButton()
    {
        if (rightButton == 0 && thisDoor)
        {
            // Destroy takes effect at the end of the frame, so ClosePanel below still runs.
            Destroy(gameObject);
            mathBrain.ClosePanel(panel);
        }
        else if (rightButton != 0 && thisDoor)
        {
            StartCoroutine(Wrong());
            GameManager.Instance.GetDamage();
            // Also knocks the player up: with a 0.02 s fixed step the impulse is 0.02 × 100 × 5 =
            // 10 units upward.
            player.GetComponent<Rigidbody2D>().AddForce(Vector2.up * Time.fixedDeltaTime * 100f * 5f, ForceMode2D.Impulse);
        }
    }
    public void SecondButton()
    {
        if (rightButton == 1 && thisDoor)
        {
            Destroy(gameObject);
            mathBrain.ClosePanel(panel);
        }
        else if (rightButton != 1 && thisDoor)
        {
            StartCoroutine(Wrong());
            GameManager.Instance.GetDamage();
        }
    }
    public void ThirdButton()
    {
        if (rightButton == 2 && thisDoor)
        {
            Destroy(gameObject);
            mathBrain.ClosePanel(panel);
        }
        else if (rightButton != 2 && thisDoor)
        {
            StartCoroutine(Wrong());
            GameManager.Instance.GetDamage();
        }
    }
    public void FourthButton()
    {
        if (rightButton == 3 && thisDoor)
        {
            Destroy(gameObject);
            mathBrain.ClosePanel(panel);
        }
        else if (rightButton != 3 && thisDoor)
        {
            StartCoroutine(Wrong());
            GameManager.Instance.GetDamage();
        }
    }
    IEnumerator Wrong()
    {
        wrong.SetActive(true);
        yield return new WaitForSeconds(1f);
        wrong.SetActive(false);
    }
}
