/*
 * Spins the object about its Z axis at rotateSpeed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Rotate_Object : MonoBehaviour
{
	[SerializeField]
	private float rotateSpeed;

	void Start()
	{
	}

	void Update()
	{
		transform.Rotate(0f, 0f, this.rotateSpeed * Time.deltaTime);
	}
}
