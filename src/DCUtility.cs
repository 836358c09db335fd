using UnityEngine;

/// <summary>
/// 効果音と位置の便利関数
/// </summary>
public static class DCUtility {

	public static void soundPop(string name, Vector3 pos, bool loop) {
		PlaySound(name, 1f, 1f, pos, loop);
	}

	public static void soundPop(string name, Vector3 pos, float pitch, bool loop) {
		PlaySound(name, pitch, 1f, pos, loop);
	}

	public static void soundPopVolume(string name, float volume, Vector3 pos, bool loop) {
		PlaySound(name, 1f, volume, pos, loop);
	}

	public static void soundPopAtOrigin(string name, bool loop = false) {
		PlaySound(name, 1f, 1f, Vector3.zero, loop);
	}

	/// <summary>
	/// Plays the clip from Resources on a new object at pos. A one-shot object is destroyed once the
	/// clip has played (in real time, so a pause does not keep it); a looping one stays.
	/// </summary>
	private static void PlaySound(string name, float pitch, float volume, Vector3 pos, bool loop) {
		var obj = new GameObject("sound-" + name);
		obj.transform.position = pos;
		var source = obj.AddComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>(name);
		source.pitch = pitch;
		source.volume = volume;
		source.loop = loop;
		source.Play();
		if (!loop) DCAnimation.AddWaitAnim(obj, source.clip.length / pitch, () => Object.Destroy(obj), true, true);
	}

	/// <summary>
	/// A random world point inside the box (center and size are in the box's local space).
	/// </summary>
	public static Vector3 getRandomPosFromCollider(BoxCollider box) {
		var half = box.size * 0.5f;
		var local = box.center + new Vector3(Random.Range(-half.x, half.x), Random.Range(-half.y, half.y), Random.Range(-half.z, half.z));
		return box.transform.TransformPoint(local);
	}
}
