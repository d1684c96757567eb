/*
 * Playback options shared by animations and tweens: which way to play, how to treat an inactive
 * object before playing, and whether to disable it once playback ends.
 */
using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Whether the animation should play normally or in reverse.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and 1, with Toggle at zero between them.
		/// </summary>
		Reverse = -1, // Animation will start at the end and play backwards
		Toggle = 0, // If the animation is already playing, it will play in the opposite direction
		Forward = 1, // Animation will start at the beginning and play forwards normally
	}

	/// <summary>
	/// What to do with an inactive object.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0, // Don't do anything, but don't throw an error either
		EnableThenPlay = 1, // Enable the object before starting the animation
		IgnoreDisabledState = 2, // Play the animation even if the object is disabled
	}

	/// <summary>
	/// What to do with an object after its animation finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same -1 and 1 as Direction's Reverse and Forward, so a finished direction and
		/// this condition share integer values; zero means the object stays enabled.
		/// </summary>
		DisableAfterReverse = -1, // Disables the object after a reverse animation has finished
		DoNotDisable = 0, // Never disable the object
		DisableAfterForward = 1, // Disable the object after a forward animation has finished
	}
}
