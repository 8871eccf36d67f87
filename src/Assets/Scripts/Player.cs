/*
 * Moves the player sideways from the Horizontal axis and jumps on Space or W, driving run, jump
 * and idle-blink animations and step, jump, coin and damage sounds. Key presses are caught in
 * Update and consumed in the next FixedUpdate. Coins report to GameManager. Enemy contact, by
 * trigger or collision, costs one health and teleports the player back to the spawn point recorded
 * in Start.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField]
    private float speed;
    [SerializeField]
    private float jumpForce;
    [SerializeField]
    public Rigidbody2D rb;
    [SerializeField]
    private SpriteRenderer sr;
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private GameManager gameManager;
    [SerializeField]
    private Vector2 startPos;
    [SerializeField]
    private AudioSource aus;
    [SerializeField]
    private AudioClip jumpClip;
    [SerializeField]
    private AudioClip coinClip;
    [SerializeField]
    private AudioClip damageClip;
    /// <summary>
    /// When false, horizontal input and jumping stop, but facing, run animation and step sound
    /// still follow the axis.
    /// </summary>
    [SerializeField]
    public bool canMove = true;
    [SerializeField]
    private float wait;
    [SerializeField]
    private bool jump;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        aus = GetComponent<AudioSource>();
        gameManager = FindObjectOfType<GameManager>();
        startPos = transform.position;
    }
    private void Update()
    {             
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.W))
        {
            // Buffered because GetKeyDown is true only in one rendered frame, which a FixedUpdate
            // may not see.
            jump = true;
        }
    }
    private void FixedUpdate()
    {
        if (canMove)
	    {
            // Velocity is axis × speed × 0.02 × 100 with a 0.02 s step, so speed 5 at full input
            // gives 10 units per second.
            rb.velocity = new Vector2(Input.GetAxis("Horizontal") * speed * Time.fixedDeltaTime * 100f, rb.velocity.y);
        }
        if (Input.GetAxis("Horizontal")< 0)
        {
            sr.flipX = true;
            anim.SetBool("isRun", true);
            wait = 5f;
            if (!aus.isPlaying && rb.velocity.y == 0)
            {
                aus.PlayOneShot(aus.clip);
            }
        } else if (Input.GetAxis("Horizontal")> 0)
        {
            sr.flipX = false;
            anim.SetBool("isRun", true);
            wait = 5f;
            if (!aus.isPlaying && rb.velocity.y == 0)
            {
                aus.PlayOneShot(aus.clip);
            }
        } else
        {
            anim.SetBool("isRun", false);
        }
        if (jump && canMove)
        {
            // Being grounded is judged by exactly zero vertical velocity; the same test gates step
            // sounds and the jump animation.
            if (rb.velocity.y == 0)
            {
                rb.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);                
                aus.PlayOneShot(jumpClip);
            }
        }
        // Cleared every step so a press made while airborne is not kept for landing.
        jump = false;
        if (rb.velocity.y == 0)
        {
            anim.SetBool("isJump", false);
        } else
        {
            anim.SetBool("isJump", true);
            wait = 5f;
        }
        wait -= Time.deltaTime;
        if (wait <= 0)
        {
            anim.SetTrigger("blink");
            wait = 5f;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Coin"))
        {
            GameManager.Instance.AddCoin();
            StartCoroutine(gameManager.TextGuide("Вы подобрали монетку!"));
            Destroy(collision.gameObject);
            aus.PlayOneShot(coinClip);
        }
        if (collision.CompareTag("Enemy"))
        {
            GameManager.Instance.GetDamage();
            aus.PlayOneShot(damageClip);
            StartCoroutine(gameManager.TextGuide("Вы получили урон!"));
            transform.position = startPos;
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Enemy"))
        {
            GameManager.Instance.GetDamage();
            StartCoroutine(gameManager.TextGuide("Вы получили урон!"));
            aus.PlayOneShot(damageClip);
            transform.position = startPos;
        }
    }
}
