/*
 * Plays the clip loaded from Resources under "Explosion" with random pitch and volume;
 * GameSceneManager calls PlaySFX through PlayExplosion. After Start fills the clip array, PlaySFX
 * chooses an index by playingMode. It plays that clip on an AudioSource added just for that call
 * and removes the component once the clip length has passed.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    public enum PlayingMode {
        Sequential,
        Shuffle,
        FullRandom 
    } 
    public PlayingMode playingMode = PlayingMode.Shuffle;
    [Range(0,1)]
    public float maxVolume = 1f;
    [Range(0,1)]
    public float minVolume;
    [Range(0,2)]
    public float maxPitchVariation = 1f;

    private AudioClip[] audioClips;
    int lastIndex = -1;

    void Start()
    {
        audioClips = new AudioClip[1];
        audioClips[0] = Resources.Load<AudioClip>("Explosion");
    }

    public void PlaySFX()
    {
        switch(playingMode)
        {
            case PlayingMode.Sequential:
                // Starting at -1, the first Sequential pick is index 0; after that it steps by one
                // and wraps at the array length.
                lastIndex += 1;
                
                if(lastIndex == audioClips.Length) lastIndex = 0;
                break;

            case PlayingMode.Shuffle:
                int oldValue = lastIndex;
                int randomIndex;

                do
                {
                    // Redraws while it repeats the previous index, but only when there is a second
                    // clip to pick.
                    randomIndex = Random.Range(0, audioClips.Length);
                } while (oldValue == randomIndex && audioClips.Length > 1);

                lastIndex = randomIndex;

                break;
            case PlayingMode.FullRandom:
                lastIndex = Random.Range(0, audioClips.Length);
                break;
        }
        
        var emptyAudioSourceComponent = gameObject.AddComponent<AudioSource>();

        // With variation 1, a Random.value of 0.75 gives 2^0.5 ≈ 1.41, 0 gives 0.5 and 1 gives 2.
        emptyAudioSourceComponent.pitch = Mathf.Pow(2f, maxPitchVariation * (2f * Random.value - 1f));
        emptyAudioSourceComponent.volume = minVolume + (maxVolume - minVolume) * Random.value;

        emptyAudioSourceComponent.loop = false;
        emptyAudioSourceComponent.clip = audioClips[lastIndex];
        emptyAudioSourceComponent.Play();

        if(!emptyAudioSourceComponent.loop)
        {
            Destroy(emptyAudioSourceComponent, audioClips[lastIndex].length);
        }
    }

    private void StopLoops()
	{
		// Removes every AudioSource on the object, which cuts off any sound still playing.
		foreach (var item in gameObject.GetComponents<AudioSource>())
		{
			Destroy(item);
		}
	}
}
