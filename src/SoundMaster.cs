/*
 * Loads a JSON list of sound-effect records into NativeSoundData when the object wakes, then plays
 * effects by enum name. Awake must run before PlaySE, because PlaySE uses the static instance and
 * the volume table that Awake sets up.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class SoundMaster : MonoBehaviour {
	public TextAsset seList;

	private static SoundMaster instance;

	void Awake () {
		instance = this;
		List<Dictionary<string,object>> sounds = JsonConvert.DeserializeObject<List<Dictionary<string,object>>>(seList.text);
		NativeSoundData.Instance.SetSEData(sounds.Cast<object>().ToList());
	}

	/// <summary>
	/// The SE's file name is its enum name in lower case, e.g. "mg_pitching".
	/// </summary>
	public static void PlaySE (SEData se, int channel) {
		string fileName = se.ToString().ToLowerInvariant();
		// channel indexes this object's AudioSource components in the order they were added; an
		// index past the end throws.
		AudioSource source = instance.GetComponents<AudioSource>()[channel];
		source.clip = Resources.Load<AudioClip>(fileName);
		source.volume = NativeSoundData.Instance.GetData(fileName).volume;
		source.Play();
	}
}
