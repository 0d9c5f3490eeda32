/*
 * Holds no logic; its attributes make Unity add an Animator, CapsuleCollider and Rigidbody.
 */
using UnityEngine;

[RequireComponent(typeof (Animator))]
[RequireComponent(typeof (CapsuleCollider))]
[RequireComponent(typeof (Rigidbody))]

public class scriptstore : MonoBehaviour
{
}
