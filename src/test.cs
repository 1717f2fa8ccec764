/*
 * Player movement: horizontal input sets x velocity, and Jump gives upward speed from the ground
 * and once more in the air. Touching a Ground-tagged object resets the jump count. Entering or
 * leaving a QSand trigger sets the gravity scale to 2 or 1.5.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    private Rigidbody2D rb;
    [SerializeField] private float jumpSpeed = 14f;
    [SerializeField] private float moveSpeed = 7f;
    public bool isGrounded;
    public int jumpCount;
    private float direction;
    
    // Start is called before the first frame update
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    private void Update()
    {
        direction = Input.GetAxisRaw("Horizontal");
        // The y velocity is kept so gravity and jumps carry on.
        rb.velocity = new Vector2(direction * moveSpeed, rb.velocity.y);
        if (Input.GetButtonDown("Jump"))
        {
            if (isGrounded)
            {
                rb.velocity = new Vector2(rb.velocity.x, jumpSpeed);
                // Only a ground jump sets jumpCount to 1, so walking off a ledge leaves 0 and
                // gives no air jump.
                jumpCount++;
            }
            else if(jumpCount==1 && !isGrounded)
            {
                rb.velocity = new Vector2(rb.velocity.x, jumpSpeed);
                // Back to 0 so further presses in the air do nothing until landing.
                jumpCount = 0;
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag =="Ground")
        {
            isGrounded = true;
            jumpCount = 0;
        }
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            // Leaving any one Ground object clears the flag, even if another is still touched.
            isGrounded = false;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag=="QSand")
        {
            rb.gravityScale = 2;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "QSand")
        {
            // Exit sets 1.5 rather than the value held before entering.
            rb.gravityScale = 1.5f;
        }
    }

}
