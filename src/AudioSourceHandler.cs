/*
 * On Awake, mutes the assigned audio source when the player setting has audio off.
 */
using UnityEngine;

public class AudioSourceHandler : iMono
{
	public AudioSource audioSource;

	public void Awake()
	{
		audioSource.mute = !PPs.baseData.playerSetting_IsAudioOn;
	}
}
