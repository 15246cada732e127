/*
 * Forwards a UI click to MgrMusic.SoundPlayShot with arguments 3 and 1f.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButtonMono : MonoBehaviour {

	public void OnPlayClickMusic () {
        MgrMusic.Instance.SoundPlayShot(3, 1f);
	}
}
