/*
 * A grass trigger that reports each Player-tagged collider entering or leaving it to that
 * character's PlayerCtrl, along with GrassAreaNumber, which drives the hiding.
 */
using UnityEngine;

/// <summary>
/// 草丛 执行玩家隐身.
/// </summary>
public class GrassSystem : MonoBehaviour {
	public int GrassAreaNumber;

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			PlayerCtrl pc = other.GetComponent<PlayerCtrl> ();
			pc.PlayerChangeArea (GrassAreaNumber, true);
		}
	}

	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			PlayerCtrl pc = other.GetComponent<PlayerCtrl> ();

			pc.PlayerChangeArea (GrassAreaNumber, false);
		}
	}
}
