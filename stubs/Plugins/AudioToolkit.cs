// Stand-in for the ClockStone Audio Toolkit (AudioController, AudioObject, SingletonMonoBehaviour, ObjectPoolController):
// no sound; a played sound prints one line ("[Audio] Play HeavyCombo1") and is an AudioObject on a new GameObject that
// counts as playing until it is stopped (or destroyed). Category volumes are kept (default 1), a change printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SingletonMonoBehaviour {
	private static Type singletonType;

	public static void SetSingletonType(Type type) {
		singletonType = type;
	}
}

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
}

public class AudioObject : MonoBehaviour {
	internal string audioID;
	private bool playing = true;

	public bool IsPlaying() {
		return playing;
	}

	public void Stop() {
		playing = false;
		Destroy(gameObject);
	}
}

public class AudioController : SingletonMonoBehaviour<AudioController> {
	private static List<AudioObject> sounds = new List<AudioObject>();
	private static Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();
	private static AudioObject music;

	// the volumes belong to the scene's controller: a new one starts from the defaults
	void Awake() {
		categoryVolumes.Clear();
	}

	public static AudioObject Play(string audioID) {
		return Play(audioID, null);
	}

	public static AudioObject Play(string audioID, Transform parentObj) {
		Debug.Log("[Audio] Play " + audioID);
		return Create(audioID, parentObj);
	}

	// Stops the music playing and plays this one.
	public static AudioObject PlayMusic(string audioID) {
		if (music != null && music.IsPlaying()) {
			music.Stop();
		}
		Debug.Log("[Audio] PlayMusic " + audioID);
		music = Create(audioID, null);
		return music;
	}

	public static bool Stop(string audioID) {
		bool stopped = false;
		foreach (AudioObject sound in Playing()) {
			if (sound.audioID == audioID) {
				sound.Stop();
				stopped = true;
			}
		}
		return stopped;
	}

	public static bool IsPlaying(string audioID) {
		return Playing().Exists(sound => sound.audioID == audioID);
	}

	public static float GetCategoryVolume(string name) {
		float volume;
		return categoryVolumes.TryGetValue(name, out volume) ? volume : 1;
	}

	public static void SetCategoryVolume(string name, float volume) {
		if (volume != GetCategoryVolume(name)) {
			Debug.Log("[Audio] Volume " + name + " " + volume);
		}
		categoryVolumes[name] = volume;
	}

	private static AudioObject Create(string audioID, Transform parentObj) {
		GameObject go = new GameObject("AudioObject " + audioID);
		if (parentObj != null) {
			go.transform.parent = parentObj;
		}
		AudioObject sound = go.AddComponent<AudioObject>();
		sound.audioID = audioID;
		sounds.Add(sound);
		return sound;
	}

	// The sounds still playing (those stopped or destroyed are dropped).
	private static List<AudioObject> Playing() {
		sounds.RemoveAll(sound => sound == null || !sound.IsPlaying());
		return new List<AudioObject>(sounds);
	}
}

public static class ObjectPoolController {
	public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation) {
		return (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
	}
}
