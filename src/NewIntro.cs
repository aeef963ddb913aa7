/*
 * Intro cutscene keyed to time since level load. Until 9 s the burglar loops a pull animation, and
 * Spine events switch sliding on and off; while sliding, the burglar and the title move left
 * together. From 9 to 10 s the burglar stands idle, from 10 to 17 s it walks right, and after that
 * the Map scene loads. A mouse click skips to the map at any time.
 */
using UnityEngine;

public class NewIntro : MonoBehaviour
{
	public GameObject BurglarCharacter;
	public GameObject Title;
	
	// Spine Skeleton Animation component
	private SkeletonAnimation skeletonAnimation;

	bool startMusic2;

	// To control menino parado em pé
	bool moving;
	int counter;

	/// <summary>
	/// Movement speed in world units per second.
	/// </summary>
	float speed = 0.75f;

	// Use this for initialization
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		skeletonAnimation = BurglarCharacter.GetComponent<SkeletonAnimation>();
		// The handler is attached to this track entry, so only events from the looping pull
		// animation reach it.
		Spine.TrackEntry te = skeletonAnimation.state.SetAnimation (0, "pull", true);
		te.Event += processEvent;
		moving = false;
		AudioManager.Instance.TheMusicSource.PlayOneShot (Resources.Load ("Audio/FreeSFX/comedy_jazz_music") as AudioClip);
	}
	
	// Disparado quando acontece a animação
	public void processEvent(Spine.AnimationState state, int trackIndex, Spine.Event evento) {
		
		// Events are matched by their string form against the names Move Start and Move End.
		if(evento.ToString().Equals("Move Start")){
			skeletonAnimation.timeScale = 1;
			moving = true;
		}
		if(evento.ToString().Equals("Move End")){
			moving = false;
		}
	}

	// Update is called once per frame
	void Update () { 
			if(Time.timeSinceLevelLoad < 9){
				if(moving)
				{
					BurglarCharacter.transform.Translate(-speed * Time.deltaTime, 0, 0);
					Title.transform.Translate(-speed * Time.deltaTime, 0, 0);
				}
			} else if(Time.timeSinceLevelLoad < 10){
				skeletonAnimation.AnimationName = "idle";
			} else if(Time.timeSinceLevelLoad < 17) {
				skeletonAnimation.AnimationName = "walk2";
				BurglarCharacter.transform.Translate(speed * Time.deltaTime, 0, 0);
			} else {
				GoToMap();
			}

		
		// A click skips the intro from any point in the timeline.
		if(Input.GetMouseButtonDown(0))
		{
			GoToMap();	
		}
	}

	public void GoToMap() 
	{
		AudioManager.Instance.TheMusicSource.Stop ();
		LoadManager.LoadLevel("Map");
	}
}
