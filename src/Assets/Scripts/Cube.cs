/*
 * Chases the Player object while it is within distance, then returns to a home point, swapping
 * between two sprites; the home point is captured from the first Earth contact.
 */
using UnityEngine;

public class Cube : MonoBehaviour
{
    [SerializeField]
    private Vector2 startPos;
    [SerializeField]
    private Transform player;
    [SerializeField]
    private float speed;
    [SerializeField]
    private float distance;
    [SerializeField]
    private SpriteRenderer sr;
    [SerializeField]
    private Sprite[] sprites;

    private void Start()
    {
        player = FindObjectOfType<Player>().transform;
    }
    private void FixedUpdate()
    {
        if (Vector2.Distance(player.position, transform.position) < distance)
        {
            // Time.deltaTime inside FixedUpdate equals the fixed step, so speed 3 with a 0.02 s
            // step moves 0.06 units per step.
            transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
            sr.sprite = sprites[1];
        }
        else
        {
            if (Vector2.Distance(startPos, transform.position) > 0.1f)
            {
                transform.position = Vector2.MoveTowards(transform.position, startPos, speed * Time.deltaTime);
            } else
            {
                sr.sprite = sprites[0];
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Earth") && startPos == Vector2.zero)
        {
            // Only the first landing sets home; until then startPos is (0,0).
            startPos = transform.position;
        }
    }
}
