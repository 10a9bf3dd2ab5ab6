/*
 * Plays the CriAtk Spine animation once on track 0 at start and logs when it completes and when it
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Google.Protobuf.Collections;
using Spine.Unity;
using Spine;

public class Test : MonoBehaviour 
{
	public Image mImage;
	public Image mImage2;

	public SkeletonAnimation mSpine;

	void Start () 
	{
		var trackEntry = mSpine.state.SetAnimation(0, "CriAtk", false);
		// Complete fires when the non-looping playback reaches its end; End fires only once the
		// track entry is replaced or cleared.
		trackEntry.Complete += delegate
		{
			Debug.Log("Complete");
		};
		trackEntry.End += delegate
		{
			Debug.Log("End");
		};
	}

	void OnDisable()
	{
	}
}
