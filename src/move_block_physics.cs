/*
 * Bounces a block between local-position bounds by setting its Rigidbody2D velocity. The axis of
 * travel is set by whether the vertical velocity is exactly zero: horizontal blocks turn at left
 * and right, and vertical blocks turn at down and up.
 */
using UnityEngine;

public class move_block_physics : MonoBehaviour
{
    public float left, right, up, down;
    public float speed_gorizont, speed_vertic;
    Rigidbody2D rb2;


    // Use this for initialization
    void Start()
    {
        rb2 = GetComponent<Rigidbody2D>();
        rb2.velocity = new Vector2(speed_gorizont, speed_vertic);
    }
    /// <summary>
    /// Once a reversal is made past a bound, these flags stop the block from reversing again on
    /// every frame spent beyond that bound.
    /// </summary>
    bool leftmove;
    bool rightmove;

    // Update is called once per frame
    void Update()
    {
        // An exact comparison is used, so any nonzero vertical speed switches the block to
        // vertical bouncing.
        if (rb2.velocity.y == 0f)
        {
            if (transform.localPosition.x < left && rightmove == false)
            {
                rb2.velocity = new Vector2(speed_gorizont, 0);
                rightmove = true;
                leftmove = false;
            }
            else if (transform.localPosition.x > right && leftmove == false)
            {
                rb2.velocity = new Vector2(-speed_gorizont, 0);
                rightmove = false;
                leftmove = true;
            }
        }
        else if (rb2.velocity.y != 0)
        {
            // Vertical bouncing has no flags and sets the velocity again on every frame spent past
            // a bound.
            if (transform.localPosition.y < down)
            {
                rb2.velocity = new Vector2(0, speed_vertic);
            }
            else if (transform.localPosition.y > up)
            {
                rb2.velocity = new Vector2(0, -speed_vertic);
            }
        }
    }
}
