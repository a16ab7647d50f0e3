// Stands in for NGUI's UISpriteAnimation: steps a sprite through the atlas sprites named namePrefix + 1, 2, ...
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;

	UISprite mSprite;
	float mDelta = 0f;
	int mIndex = 0;
	bool mActive = true;

	public bool isPlaying { get { return mActive; } }

	public int frameIndex { get { return mIndex; } }

	/// <summary>How many sprites of the atlas start with the prefix.</summary>
	public int frameCount
	{
		get
		{
			if (mSprite == null) mSprite = GetComponent<UISprite>();
			if (mSprite == null || mSprite.atlas == null) return 0;
			int count = 0;
			foreach (string spriteName in mSprite.atlas.spriteNames)
				if (spriteName.StartsWith(namePrefix)) ++count;
			return count;
		}
	}

	/// <summary>Back to the first frame, playing.</summary>
	public void Reset()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		ShowFrame();
	}

	void Update()
	{
		int frames = frameCount;
		if (!mActive || framesPerSecond <= 0 || frames <= 1) return;
		mDelta += Time.unscaledDeltaTime;
		float rate = 1f / framesPerSecond;
		while (mDelta >= rate)
		{
			mDelta -= rate;
			if (mIndex + 1 >= frames)
			{
				if (!loop)
				{
					mActive = false;
					return;
				}
				mIndex = 0;
			}
			else
			{
				++mIndex;
			}
			ShowFrame();
		}
	}

	void ShowFrame()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		if (mSprite != null && !string.IsNullOrEmpty(namePrefix)) mSprite.spriteName = namePrefix + (mIndex + 1);
	}
}
