/*
 * Top-down player control on a Rigidbody2D. Update reads raw axis input each frame, sets the
 * animator direction and IsMoving flag, starts a dash on Left Shift and drinks a potion on H.
 * FixedUpdate applies the normalized direction times speed as velocity. A dash sets a one-off
 * velocity and blocks both Update and FixedUpdate for dashDuration; dashCooldown more seconds then
 * pass before canDash is set again, and the DashIndicator is told to start its cooldown display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour


{

    Vector2 movementDirection;
    [Header("Movement Speed:")]
    [SerializeField] public float speed;
    Rigidbody2D rb;
    Animator animator;
    bool isMoving; 


    [Header("Dash settings:")]
    [SerializeField] private float dashSpeed;
    [SerializeField] private float dashDuration;
    [SerializeField] public float dashCooldown;
    private bool isDashing;
    private bool canDash;
    public GameObject dashEffect; 
    public TrailRenderer tr;
    public GameObject Indicator;

    [SerializeField]
    private AudioSource DashingSound;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        canDash = true;
        tr = gameObject.GetComponent<TrailRenderer>();
        tr.emitting = false;
        Indicator = GameObject.Find("DashIndicator");
    }

    void Update()
    {
        if(isDashing == true) {
            return;
        }

        float movementDirectionX = Input.GetAxisRaw("Horizontal");
        float movementDirectionY = Input.GetAxisRaw("Vertical");

        // While paused, input counts as idle, so the walking animation stops and velocity is
        // zeroed.
        if((movementDirectionX != 0 || movementDirectionY != 0) && !PauseMenu.GameIsPaused) {
            animator.SetFloat("xDirection", movementDirectionX);
            animator.SetFloat("yDirection", movementDirectionY);

            if (isMoving == false) {
                isMoving = true;
                animator.SetBool("IsMoving", isMoving);
            }

        } else if(isMoving == true) {
            isMoving = false;
            animator.SetBool("IsMoving", isMoving);
            rb.velocity = Vector2.zero;
        }

        if (Input.GetKeyDown(KeyCode.LeftShift) && canDash == true && !PauseMenu.GameIsPaused) {
            //start dash
            DashingSound.Play();
            Indicator.GetComponent<DashIndicator>().StartCooldown();
            StartCoroutine(Dash());
            Indicator.GetComponent<DashIndicator>().cooldownTime = dashCooldown;
            Debug.Log("Now Dashing.");
            

        }
        // Normalizing keeps diagonal speed equal to straight speed: input (1,1) becomes about
        // (0.71,0.71).
        movementDirection = new Vector2(movementDirectionX, movementDirectionY).normalized;

        // Heals 35 per potion through PlayerHealthScript, which ignores the key when no potions
        // are left.
        if (Input.GetKeyDown(KeyCode.H)) {
            gameObject.GetComponent<PlayerHealthScript>().HealWithPotion(35f);
        }
    }

    private void FixedUpdate() {
        if(isDashing == true) {
            return;
        }
        Move();
    }

    private void Move() {
        rb.velocity = new Vector2(movementDirection.x * speed, movementDirection.y * speed);
    }

    //IEnumrator makes C# make pause between variable time interval 
    private IEnumerator Dash() {
        canDash = false;
        isDashing = true;
        Debug.Log("Dashing...");
        Instantiate(dashEffect, transform.position, Quaternion.identity);
        tr.emitting = true;
        // Uses the direction from the last Update; with no input this is zero, so the dash still
        // starts the cooldown without moving.
        rb.velocity = new Vector2(movementDirection.x * dashSpeed, movementDirection.y * dashSpeed);
        yield return new WaitForSeconds(dashDuration); 
        tr.emitting = false;
        isDashing = false;
        // The cooldown counts from the end of the dash, so the gap between dashes is dashDuration
        // + dashCooldown, e.g. 0.2 + 1 = 1.2 s.
        yield return new WaitForSeconds(dashCooldown);
        canDash = true;
        Debug.Log("Dash is available");
    }
}
