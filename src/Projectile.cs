/*
 * Moves along its local right axis at a fixed speed and is destroyed after 5 seconds. On touching
 * a non-trigger collider, player shots damage enemy or boss components, while other shots hurt
 * objects tagged "Player".
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	[SerializeField]
	private float moveSpeed = 10f;

	[SerializeField]
	private float damageAmount = 2f;

	[SerializeField]
	private bool isPlayer;

	[SerializeField]
	private bool isDestroyable = true;

	private Rigidbody2D rb;

	private void Start()
	{
		Destroy(gameObject, 5f);
		this.rb = GetComponent<Rigidbody2D>();
	}

	private void Update()
	{
	}

	private void FixedUpdate()
	{
		// Velocity is reassigned every physics step, so outside forces are overwritten.
		this.rb.velocity = transform.right * this.moveSpeed;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// Trigger colliders are ignored entirely, so neither damage nor self-destruction happens.
		if (!collision.isTrigger)
		{
			if (this.isPlayer)
			{
				if (collision.GetComponent<Enemy_Health>())
				{
					collision.GetComponent<Enemy_Health>().HurtEnemy(this.damageAmount);
				}
				if (collision.GetComponent<Damage_Boss>())
				{
					collision.GetComponent<Damage_Boss>().ReceiveDamage(this.damageAmount);
				}
			}
			else if (collision.tag == "Player")
			{
				collision.GetComponent<PlayerHealth_Manager>().HurtPlayer();
			}
			// Non-destroyable shots pierce and only vanish when the 5 second timer ends.
			if (this.isDestroyable)
			{
				Destroy(gameObject);
			}
		}
	}
}
