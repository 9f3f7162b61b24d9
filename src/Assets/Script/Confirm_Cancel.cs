/*
 * Plays the clip loaded from Resources under "Confirm Cancel" with a random pitch and volume.
 * Start fills the clip array, so it must run before PlaySFX. Each PlaySFX call picks an index by
 * playingMode, adds a new AudioSource to the game object so overlapping plays do not cut each
 * other off, and schedules that source's removal.
 */
using UnityEngine;

public class Confirm_Cancel : MonoBehaviour
{
	public enum PlayingMode {
		Sequential,
		Shuffle,
		FullRandom } 
		
	public PlayingMode playingMode = PlayingMode.Shuffle;
	[Range(0, 1)]
	public float maxVolume = 1f;
	[Range(0, 1)]
	public float minVolume;
	[Range(0, 2)]
	public float maxPitchVariation = 1f;

	// AudioClipを格納して使用する
	private AudioClip[] audioClips;

	// lastIndexの初期化と格納
	int lastIndex = -1;

	void Start()
	{
		audioClips = new AudioClip[1];
		audioClips[0] = Resources.Load<AudioClip>("Confirm Cancel");
	}

	public void PlaySFX() // AudioSourceコンポーネント上のAudioClipを制御するメソッド
	{

		switch (playingMode) // playingModeが
		{
			// Sequentialだったら　AudioClip[3]の3番目に入った時に音が流れなくなるのでAudioClip[]を０で初期化する
			case PlayingMode.Sequential:
				// From the initial -1 the first call gives 0, and with the single loaded clip the
				// index wraps back to 0 on every call.
				lastIndex += 1; 
				
				if (lastIndex == audioClips.Length) lastIndex = 0;
				break;

			// Shuffleだったら前回と違うAudioClipをランダムに選んで新しいlastIndexにする
			case PlayingMode.Shuffle:
				int oldValue = lastIndex;
				int randomIndex;
				do
				{
					// The integer Random.Range excludes its upper bound, and the loop redraws only
					// while more than one clip exists, so one clip ends it at once.
					randomIndex = Random.Range(0, audioClips.Length);
				}
				while (oldValue == randomIndex && audioClips.Length > 1);

				lastIndex = randomIndex;

				break;

			// FullRandomだったらランダムに選んで音を鳴らす
			case PlayingMode.FullRandom:
				lastIndex = Random.Range(0, audioClips.Length);
				break;
		}

		// 空の AudioSourceComponentを入れて何回でも雛形を作成できるようにしておく
		var emptyAudioSourceComponent = gameObject.AddComponent<AudioSource>();

		// Random.value で０から１の間で値を選ぶ
		emptyAudioSourceComponent.pitch = Mathf.Pow(2f, maxPitchVariation * (2f * Random.value - 1f));
		// With min 0, max 1 and Random.value 0.3 the volume is 0.3; the pitch above is 2 raised to
		// a power within ±maxPitchVariation, so 0.5 to 2 at the default.
		emptyAudioSourceComponent.volume = minVolume + (maxVolume - minVolume) * Random.value;

		emptyAudioSourceComponent.loop = false;
		emptyAudioSourceComponent.clip = audioClips[lastIndex];
		emptyAudioSourceComponent.Play();

		// loopがfalseだったら作成したAudioSourceComponentを無限に作れないように時間で制御する
		if (!emptyAudioSourceComponent.loop)
		{
			// The delay is the clip length in seconds, so each added component is removed after
			// one play.
			Destroy(emptyAudioSourceComponent, audioClips[lastIndex].length);
		}
	}

	// gameObjectに現在アタッチされているすべてのAudioSourceComponentを消去する
	private void StopLoops()
	{
		foreach (var item in gameObject.GetComponents<AudioSource>())
		{
			Destroy(item);
		}
	}
}
