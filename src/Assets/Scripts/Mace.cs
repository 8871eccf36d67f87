/*
 * Swings a rigidbody sideways by impulses: one at start, then, whenever it comes back within 0.1
 * units of its start point, it reverses dirrect and pushes ten times harder that way.
 */
using UnityEngine;

public class Mace : MonoBehaviour
{
    [SerializeField]
    private Vector2 startPos;
    [SerializeField]
    private float force;
    [SerializeField]
    private Rigidbody2D rb;
    [SerializeField]
    private int dirrect = 1;

    private void Start()
    {
        startPos = transform.position;
        rb = GetComponent<Rigidbody2D>();
        rb.AddForce(Vector2.right * force * dirrect, ForceMode2D.Impulse);
    }
    private void FixedUpdate()
    {
        if (Vector2.Distance(transform.position, startPos) < 0.1)
        {
            dirrect *= -1;
            rb.AddForce(Vector2.right * force * dirrect * 10f, ForceMode2D.Impulse);
        }
    }
}
