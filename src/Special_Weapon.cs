/*
 * Builds special charge through Fill and eases a UI slider toward it. Once the bar reaches 20, the
 * special input fires a special: a normal one below 100 charge, or an ultimate at 100 or more.
 * Each special runs as a coroutine that plays an animation, waits, spawns a projectile, then waits
 * one more second before clearing specialInUse. Primary_Weapon polls specialInUse through
 * CheckSpecial to hold its own fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Special_Weapon : MonoBehaviour
{
	[Header("Slider Details")]
	[SerializeField]
	private Slider slider;

	[SerializeField]
	private Text availableText;

	[Header("Prefabs")]
	[SerializeField]
	private GameObject ultimateProjectile;

	[SerializeField]
	private GameObject normalProjectile;

	[SerializeField]
	private Transform shootPoint;

	[SerializeField]
	private float maxAmount = 50f;

	[SerializeField]
	private float fillAmount = 5f;

	[SerializeField]
	private float lerpSpeed = 5f;

	/// <summary>
	/// True charge; Fill adds to it without a cap, and the slider only eases toward it.
	/// </summary>
	[SerializeField]
	private float amount;

	private InputController inputController;

	[Header("Coroutine Details")]
	[SerializeField]
	private float ultimateTime = 3f;

	[SerializeField]
	private float normalTime = 1f;

	private bool specialInUse;

	private Animator anim;

	void Start()
	{
		this.amount = 0f;
		this.slider.value = 0f;
		this.slider.maxValue = this.maxAmount;
		this.inputController = GameObject.Find("Game Manager").GetComponent<InputController>();
		this.anim = GetComponent<Animator>();
		this.specialInUse = false;
	}

	void Update()
	{
		this.LerpToValue();
		// Tests the eased slider value rather than amount, so after a Fill the special unlocks
		// only once the bar visibly reaches 20; rounded, since easing stops just short of it.
		if (Math.Round(this.slider.value, 2) >= 20f)
		{
			this.availableText.gameObject.SetActive(true);
			if (this.inputController.specialPower)
			{
				this.Special();
			}
		}
		else
		{
			this.availableText.gameObject.SetActive(false);
		}
	}

	public void Fill()
	{
		this.amount += this.fillAmount;
	}

	private void LerpToValue()
	{
		// Each frame closes the fraction lerpSpeed times deltaTime of the gap; at 5 and 60 fps, a
		// slider at 0 with amount 20 moves to about 1.67.
		this.slider.value = Mathf.Lerp(this.slider.value, this.amount, this.lerpSpeed * Time.deltaTime);
	}

	private void Special()
	{
		// Blocks overlapping coroutines while the special input stays held.
		if (this.specialInUse)
		{
			return;
		}
		this.specialInUse = true;
		// The choice tests the raw amount, not the eased slider value.
		if (this.amount < 100f)
		{
			this.NormalSpecial();
			return;
		}
		this.UltimateSpecial();
	}

	private void NormalSpecial()
	{
		StartCoroutine(this.NormalSpecialCoroutine());
	}

	private IEnumerator NormalSpecialCoroutine()
	{
		if (this.anim != null)
		{
			this.anim.CrossFadeInFixedTime("Special_Normal", 0.01f);
		}

		yield return new WaitForSeconds(this.normalTime);

		Instantiate(this.normalProjectile, this.shootPoint.position, this.shootPoint.rotation);
		// Dropping below 20 makes the bar ease back down and hides the available text.
		this.amount -= 20f;

		// Keeps primary fire and further specials locked for one more second after the shot.
		yield return new WaitForSeconds(1f);

		this.specialInUse = false;
	}

	private void UltimateSpecial()
	{
		StartCoroutine(this.UltimateSpecialCoroutine());
	}

	private IEnumerator UltimateSpecialCoroutine()
	{
		if (this.anim != null)
		{
			this.anim.CrossFadeInFixedTime("Special_Ultimate", 0.01f);
		}
		yield return new WaitForSeconds(this.ultimateTime);
		Instantiate(this.ultimateProjectile, this.shootPoint.position, this.shootPoint.rotation);
		this.amount = 0f;
		yield return new WaitForSeconds(1f);
		this.specialInUse = false;
	}

	public bool CheckSpecial()
	{
		return this.specialInUse;
	}
}
