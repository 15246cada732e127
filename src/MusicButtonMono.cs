/*
 * Forwards a UI click to MgrMusic.SoundPlayShot with the click sound and volume 1f.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButtonMono : MonoBehaviour {

	public void OnPlayClickMusic () {
        MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click, 1f);
	}
}
