/*
 * Moves and turns this object from a tagged on-screen joystick on each physics step: vertical
 * input pushes it along its facing through the Rigidbody, and horizontal input rotates it about
 * the vertical axis. Awake gathers the components and finds the joystick by the "Joystick" tag, so
 * that object must exist when this wakes. FixedUpdate then reads input, moves and rotates, in that
 * order.
 */
using UnityEngine;

public class MonsterController : MonoBehaviour
{
    public EasyMobileJoystick joystick;
    protected CharacterController controller;
    protected GameObject playerObject;
    protected Transform playerTransform;
    protected Rigidbody playerRigidbody;
    protected PlayerAnimation playerAnimation;
    protected PlayerHealth playerHealth;
    NpcDetection Dectect;

    GameObject manager;

    float x;
    float y;
    float turnSpeed = 65f;
    float Gravity = 200f;
    float moveSpeed = 1f;

    void Awake()
    {
        Dectect = FindObjectOfType<NpcDetection>();
        playerObject = gameObject;
        playerTransform = transform;
        playerRigidbody = GetComponent<Rigidbody>();
        playerAnimation = new PlayerAnimation(GetComponent<Animator>());
        playerHealth = new PlayerHealth(20);
        controller = GetComponent<CharacterController>();
        joystick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
    }


    void FixedUpdate()
    {
        UserInput();
        PlayerMovement();
        PlayerRotation();
    }


    void UserInput()
    {
        x = joystick.position.x;
        y = joystick.position.y;
    }

    void PlayerMovement()
    {
        // The step is y times moveSpeed with no time scaling, so a y of 0.5 moves half a unit per
        // fixed step.
        playerRigidbody.MovePosition(transform.position + transform.forward * y * moveSpeed);
    }

    void PlayerRotation()
    {
        // x is applied directly as degrees of yaw per fixed step, so an x of 0.5 turns half a
        // degree each step.
        transform.Rotate(0, x, 0);
    }
}
