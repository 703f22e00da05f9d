/*
 * Reads raw axis input each frame and turns the player 180° about Y when they move against their
 * facing. It drives the animator's speed from the input's squared length and keeps the reload bar
 * canvas at an offset from the player. FixedUpdate then moves the rigidbody by the stored input.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float movementSpeed;
    public bool facingRight;
    public Rigidbody2D rigidBody;
    public Animator animator;
    public Vector2 movement;
    public Vector3 offset;
    public Canvas reloadBar;

    // Start is called before the first frame update
    void Start()
    {
        rigidBody = transform.GetComponent<Rigidbody2D>();
        animator = transform.GetComponent<Animator>();
        facingRight = true;
    }

    // Update is called once per frame
    void Update()
    {
        float x = Input.GetAxisRaw("Horizontal");
        float y = Input.GetAxisRaw("Vertical");

        movement = new Vector2(x, y);

        // Turns only on an x input of exactly -1 or 1; vertical-only input leaves the facing as it
        // is.
        if (movement.x == -1f && movement.sqrMagnitude > 0.01 && facingRight == true)
        {
            transform.Rotate(0f, 180f, 0f);
            facingRight = !facingRight;
        }
        else if (movement.x == 1f && movement.sqrMagnitude > 0.01 && facingRight == false)
        {
            transform.Rotate(0f, 180f, 0f);
            facingRight = !facingRight;
        }

        animator.SetFloat("speed", movement.sqrMagnitude);
        reloadBar.transform.position = transform.position + offset;
    }

    private void FixedUpdate()
    {
        // Normalized, so a diagonal is no faster than a straight line.
        rigidBody.MovePosition(rigidBody.position + movement.normalized * movementSpeed * Time.fixedDeltaTime);
    }

}
