/*
 * Moves the scenery piece left each frame unless paused or inactive, and freezes its animator
 * while paused. The first Poop trigger speeds it up, plays the Hit animation and adds score; Reset
 * undoes the speed-up.
 */
using UnityEngine;

public class Pedestrian : Scenery {
	private bool hit;
	private Animator animator;
	private float walkSpeed = 0.07f;
	private float hitSpeedMul = 4;
	private int score = 100;

	void Start() {
		animator = GetComponent<Animator>();
	}

	void Update() {
		UpdateState();

		Move();
	}

	void Move() {
		if (GameManager.instance.paused) {
			return;
		}
		if (!GetActive()) {
			return;
		}

		// Moves by a fixed amount each frame, without scaling by deltaTime.
		transform.Translate(Vector3.left * walkSpeed);
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (hit) {
			return;
		}
		if (other.tag != "Poop") {
			return;
		}

		other.GetComponent<Poop>().Hit();

		// set hit
		if (!hit) {
			// Example: 0.07 × 4 = 0.28 per frame.
			walkSpeed *= hitSpeedMul;
			hit = true;

			animator.SetBool("Hit", true);
		}

		GameManager.instance.IncreaseScore(score, other.transform.position);
	}

	private void UpdateState() {
		if (!GetActive()) {
			return;
		}

		if (GameManager.instance.paused) {
			if (animator.enabled) {
				animator.enabled = false;
			}
		}
		else {
			if (!animator.enabled) {
				animator.enabled = true;
			}
		}
	}

	override public void Reset() {
		// Dividing only when hit keeps repeated Resets from shrinking walkSpeed below its base.
		if (hit) {
			walkSpeed /= hitSpeedMul;
		}

		hit = false;
		animator.SetBool("Hit", false);
	}
}
