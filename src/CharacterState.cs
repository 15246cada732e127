/*
 * Character states with explicit values from 0 to 4.
 */
using UnityEngine;

public enum CharacterState
{
	// Idle must be declared first to match with
	// Animation.IdleState
	Idle = 0,
	Walking = 1,
	Trotting = 2,
	Running = 3,
	Jumping = 4,
}
