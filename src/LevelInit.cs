/*
 * Builds the game scene for the current world and level. It loads the level prefab from Resources
 * and flattens the prefab's 40 by 24 grid of cell sprites into one background sprite. It then
 * resets the per-level GameManager state. Start stops the music, plays a one-shot cue and reports
 * a LevelStart analytics event.
 */
using UnityEngine.Analytics;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelInit : MonoBehaviour
{
	//Singleton protection. Just to be able to load this scene from Unity itself.
	void Awake ()
	{
		// No game content means the scene was opened without the menus, so data is set up here and
		// level 3 of GoodView is chosen.
		if (GameControl.TheGameContent == null) {
			Debug.Log ("Debug play. Create Game State");
			GameControl.CreateLevels ();
			GameControl.LoadOfflineData ();
			GameControl.UpdateLevelScores ();
			GameControl.CurrentLevel = 3;
			GameControl.CurrentWorld = "GoodView";
		}
		BuildLevel ();
		InitGameVariables ();
	}
	
	void Start ()
	{
		AudioManager.Instance.TheMusicSource.Stop ();
		AudioManager.Instance.TheMusicSource.PlayOneShot (AudioManager.Instance.LoadSFX ("Audio/FreeSFX/escape"));

		string levelEvent = "LevelStart";
		Dictionary<string, object> parameters = new Dictionary<string, System.Object> ();
		parameters.Add ("level", GameControl.CurrentLevel);
		parameters.Add ("world", GameControl.CurrentWorld);
		Analytics.CustomEvent (levelEvent, parameters);
	}
	
	void BuildLevel ()
	{
		// The path has the form Levels/<world>_Level<n>, for example Levels/GoodView_Level3.
		string levelName = GameControl.CurrentWorld + "_Level" + GameControl.CurrentLevel;
		GameObject level = Resources.Load ("Levels/" + levelName, typeof(GameObject)) as GameObject;
		GameObject LevelInstance = Instantiate (level);
		LevelInstance.transform.parent = transform;
		LevelInstance.name = levelName;
		// Painting must come after instantiation, because PaintLevel finds the cells by their
		// LevelCell_i_j names.
		PaintLevel ();
	}
	
	public void InitGameVariables ()
	{
		GameManager.PocketSize = 3;
		GameManager.LevelRequireExit = false;
		GameManager.NumberObject = 1;
		GameManager.ItemsInPocket = 0;
		GameManager.Paused = false;
		GameManager.RobbedObjects = 0;
		// 120 seconds, the same span that PlayerMovement uses as a full clock.
		GameManager.LevelTime = 120;
	}

	public void PaintLevel ()
	{
		TextureFormat tf = TextureFormat.RGBA32;
		int BackgroundScaleFactor = 32;
		GameObject BackImage = GameObject.Find ("BackgroundContainer");
		int MERGEDIMAGELEVELWIDTH = 40 * BackgroundScaleFactor;
		int MERGEDIMAGELEVELHEIGHT = 24 * BackgroundScaleFactor;
		Texture2D newImage = new Texture2D (MERGEDIMAGELEVELWIDTH, MERGEDIMAGELEVELHEIGHT, tf, false);
		for (int i = 0; i < 40; i++) {
			for (int j = 0; j < 24; j++) {
				try {
					// Cell i_j is drawn at x = i*32 and y = 768 - j*32 - 32, so row j = 0 lands at
					// y = 736, the top strip.
					GameObject cell = GameObject.Find ("LevelCell_" + i + "_" + j);
					SpriteRenderer sr = cell.GetComponent<SpriteRenderer> ();
					Sprite sprite = sr.sprite;
					Texture2D texture = sprite.texture;
					Rect rect = sprite.textureRect;
					// The cell's own renderer is hidden, so the cell is seen only through the
					// merged background.
					cell.GetComponent<SpriteRenderer> ().enabled = false;
					//Make a TEXTURE to DRAW and SCALE, because you cannot change a sprite's texture!
					//This is tricky business, cause you cannot visualize the import settings in this dynamic texture, but hey, we can do it!
					Texture2D original = new Texture2D (texture.width, texture.height, tf, false);
					// The whole source texture is copied first, and then only the sprite's
					// rectangle is cut out of it.
					original.SetPixels32 (texture.GetPixels32 ());
					Color[] colors = original.GetPixels ((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height);
					Texture2D localTexture = new Texture2D ((int)rect.width, (int)rect.height);
					localTexture.SetPixels (colors);

					// Cells that are not already 32 by 32 are point-scaled, because a 32 by 32
					// block is read back below.
					if (localTexture.width != BackgroundScaleFactor || localTexture.height != BackgroundScaleFactor) {
						TextureScale.Point (localTexture, BackgroundScaleFactor, BackgroundScaleFactor);
					}
					colors = localTexture.GetPixels (0, 0, BackgroundScaleFactor, BackgroundScaleFactor);
					Destroy (original);
					Destroy (localTexture);

					for (int k = 0; k < colors.Length; k++) {
						Color baseColor = sr.color;
						colors [k] = colors [k] * baseColor;
					}
					//Now paint this sprite in the complete level texture
					newImage.SetPixels (i * BackgroundScaleFactor, MERGEDIMAGELEVELHEIGHT - j * BackgroundScaleFactor - BackgroundScaleFactor, BackgroundScaleFactor, BackgroundScaleFactor, colors);
				} catch (Exception e) {
					// A failing cell is logged and skipped, and the loop carries on.
					Debug.LogError ("Error creating cell " + i + "_" + j + ".\n" + e.ToString ());
					print ("adasd");
				}
			}
		}
		newImage.Apply ();
		// At 32 pixels per unit each cell is one world unit, so the sprite spans 40 by 24 units
		// around its centre.
		BackImage.GetComponent<SpriteRenderer> ().sprite = Sprite.Create (newImage, new Rect (0, 0, newImage.width, newImage.height), new Vector2 (0.5f, 0.5f), BackgroundScaleFactor);
	}
}
