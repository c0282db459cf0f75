/*
 * Plays chapter music as an intro clip followed by a looping clip on two child audio sources.
 * PlayMusic fades the current music out in fixed volume steps each frame through Update, then
 * starts the intro and the loop for the new index.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	
	public static MusicManager instance =null;
	
	public AudioClip[] MusicStarts;
	public AudioClip[] MusicLoops;
	
	private AudioSource m_Start;
	private AudioSource m_Loop;
	
	public float fadeOutSpeed = 0.1f;
	
	private bool m_fadeOut = false;
	
	private int m_index = 0;
	
	public void Start()
	{
		instance = this;
		
		m_Start = transform.FindChild("start").audio;
		m_Loop = transform.FindChild("loop").audio;
	}
	
	public void Update()
	{
		if(m_fadeOut)
			OutMusic();
	}
	
	public void PlayMusic(int i_chapter)
	{
		m_index = i_chapter;
		
		OutMusic();
	}
	
	private void OutMusic()
	{
		// With no clip yet there is nothing to fade, so the new music starts at once.
		if (m_Start.clip == null )
		{
			InMusic();
			return;
		}
			
		if(!m_fadeOut)
			m_fadeOut = true;
		
		// Volume falls by fadeOutSpeed each frame, so the default 0.1 reaches zero in about ten
		// frames.
		m_Loop.volume -= fadeOutSpeed;
		m_Start.volume -= fadeOutSpeed;
		
		if(m_Loop.volume <= 0)
		{
			m_fadeOut = false;
			InMusic();
		}
	}
	
	private void InMusic()
	{
		PlayStart();
		PlayLoop();
	}
	
	private void PlayStart()
	{
		m_Start.volume = 1f;
		m_Start.clip = MusicStarts[m_index];
		m_Start.loop = false;
		
		m_Start.Play();
	}
	
	private void PlayLoop()
	{
		m_Loop.volume = 1f;
		m_Loop.clip = MusicLoops[m_index];
		m_Loop.loop = true;
		
		// The loop is delayed by the intro's length in samples, so it begins as the intro ends.
		m_Loop.Play((ulong)MusicStarts[m_index].samples);
	}
}
