// Stands in for GAF's GAFMovieClip: a Flash animation clip. Clip art is not in the repository; a clip
// plays for its duration (0 unless set) and then reports that it has stopped.
using UnityEngine;

public class GAFMovieClip : MonoBehaviour
{
	public float duration = 0f;

	bool playing = false;
	float elapsed = 0f;

	public void play()
	{
		playing = true;
		elapsed = 0f;
	}

	public bool isPlaying()
	{
		return playing;
	}

	void Update()
	{
		if (!playing) return;
		elapsed += Time.deltaTime;
		if (elapsed >= duration) playing = false;
	}
}
