/*
 * Plays named clips with one AudioSource per clip, built in Awake, so clips must be listed before
 * Awake runs; an unknown name throws on lookup.
 */
using System.Collections.Generic;
using UnityEngine;

//Звуки игры, у каждого клипа свой источник
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public List<AudioClip> clips = new List<AudioClip>();

	private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

	private void Awake()
	{
		instance = this;
		foreach (AudioClip clip in clips)
		{
			AudioSource source = gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			sources[clip.name] = source;
		}
	}

	//fromStart - играть с начала, даже если уже играет
	public void Play(string name, bool loop, bool fromStart)
	{
		AudioSource source = sources[name];
		// Without fromStart, a clip that is already playing keeps going and its loop flag is left
		// as it was.
		if (fromStart || !source.isPlaying)
		{
			source.loop = loop;
			source.Play();
		}
	}

	public bool IsPlaying(string name)
	{
		return sources[name].isPlaying;
	}

	public void Stop(string name)
	{
		sources[name].Stop();
	}
}
