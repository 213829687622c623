using UnityEngine;

/// <summary>
/// Turns toward a target, the player by default, and optionally flies along its up axis.
/// </summary>
public class Movement_Target : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private Transform rotatePoint;

    [SerializeField] private float moveSpeed = 2f;
    [SerializeField] private float rotateSpeed = 0.075f;

    [SerializeField] private bool moveForward = true;

    [SerializeField] private bool constant;
    [SerializeField] private float targetTime = 8f;
    private float _targetTime;

    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        // The object tagged Player must exist when this starts.
        if(target == null) { target = GameObject.FindGameObjectWithTag("Player").transform; }

        _targetTime = targetTime;

        if(rotatePoint == null) { rotatePoint = transform; }

        // Non-constant movers turn toward the target only once, at spawn.
        if(!constant) { ConstantTargeting(); }
    }

    // Update is called once per frame
    void Update()
    {
        // Turns keep going for targetTime seconds, or always when the object also carries
        // Enemy_Shooter.
        if (constant) { _targetTime -= 1 * Time.deltaTime; if(_targetTime >= 0f || CheckShooter()) { ConstantTargeting(); } }

        if (_targetTime <= 0f) { _targetTime = 0f; }
    }

    void FixedUpdate() {
        if (moveForward) { MoveForward(); }
    }

    /// <summary>
    /// Forward is transform.up, so the sprite's nose must point along local y.
    /// </summary>
    private void MoveForward() { rb.velocity = (transform.up * moveSpeed); }

    private void ConstantTargeting() {
        Vector2 targetDirection = target.position - transform.position;
        // Subtracts 90 degrees because Atan2 measures from the x axis while forward is the y axis.
        float angle = Mathf.Atan2(targetDirection.y, targetDirection.x) * Mathf.Rad2Deg - 90f;
        Quaternion targetRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
        // A constant mover closes rotateSpeed of the remaining angle each call, easing in rather than
        // snapping; any other turns all the way at its one call.
        rotatePoint.rotation = Quaternion.Slerp(rotatePoint.rotation, targetRotation, constant ? rotateSpeed : 1f);
    }
    /// <summary>
    /// A missing component converts to false.
    /// </summary>
    private bool CheckShooter() { return GetComponent<Enemy_Shooter>(); }
}
