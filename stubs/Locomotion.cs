// Stand-in for the Locomotion animation helper modAgent drives: it hands the wanted speed and turn
// to the Animator's float parameters "Speed" and "Direction".
using UnityEngine;

public class Locomotion
{
	Animator animator;

	public Locomotion(Animator animator) { this.animator = animator; }

	public void Do(float speed, float direction)
	{
		animator.SetFloat("Speed", speed);
		animator.SetFloat("Direction", direction);
	}
}
