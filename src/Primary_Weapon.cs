/*
 * Fires bullets while the fire input is held, counting down a cooldown each frame and holding fire
 * while the Special_Weapon on the same object is busy. Start must find the "Game Manager" input
 * controller and the special component before Update uses them.
 */
using UnityEngine;

public class Primary_Weapon : MonoBehaviour
{
	[SerializeField]
	private float fireRate;

	[SerializeField]
	private Transform shootPoint;

	[SerializeField]
	private float maxSpread;

	[SerializeField]
	private float minSpread;

	[SerializeField]
	private GameObject bulletPrefab;

	private InputController inputController;

	/// <summary>
	/// Live cooldown timer; set to fireRate after each shot, and zero means ready to fire.
	/// </summary>
	[SerializeField]
	private float _fireRate;

	private Special_Weapon special;

	void Start()
	{
		this.inputController = GameObject.Find("Game Manager").GetComponent<InputController>();
		this._fireRate = this.fireRate;
		this.special = GetComponent<Special_Weapon>();
	}

	void Update()
	{
		this._fireRate -= Time.deltaTime;
		// Clamped at zero so idle time does not build up into extra ready shots.
		if (this._fireRate <= 0f)
		{
			this._fireRate = 0f;
		}
		this.Fire();
	}

	private void Fire()
	{
		if (this._fireRate <= 0f)
		{
			if (this.inputController.isFiring)
			{
				if (!this.special.CheckSpecial())
				{
					float spread = Random.Range(this.minSpread, this.maxSpread);
					// The spread shifts the spawn point along world Y only and is not rotated with
					// shootPoint.
					Vector3 offset = new Vector3(0f, spread);
					Instantiate(this.bulletPrefab, this.shootPoint.position + offset, this.shootPoint.rotation);
					this._fireRate = this.fireRate;
				}
			}
		}
	}
}
