/*
 * Either spins in place at rotationSpeed degrees per second or, when move is set, shuttles back
 * and forth between startPos and finishPos, heading to finishPos first.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
    [SerializeField]
    private float rotationSpeed;
    [SerializeField]
    private bool move;
    [SerializeField]
    private Vector2 startPos;
    [SerializeField]
    private Vector2 finishPos;
    [SerializeField]
    private float speed;

    private bool isFinish = false;
    private void Update()
    {
        if (move)
        {
            if (isFinish)
            {
                Move(startPos);
            }
            else
            {
                Move(finishPos);
            }
        } else
        {
            transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
        }
    }

    private void Move(Vector2 targetPos)
    {
        transform.position = Vector2.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
        // MoveTowards lands exactly on the target, so a zero distance marks arrival and flips the
        // direction of travel.
        if (Vector2.Distance(transform.position, targetPos) <= 0)
        {
            isFinish = !isFinish;
        }
    }
}
