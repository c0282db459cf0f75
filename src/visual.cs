/*
 * Shared enums for enemy looks, camera transitions, sound words and head-look moods. Unity
 * serializes enum fields by their integer value, so reordering members changes what saved data
 * means.
 */
using UnityEngine;

    public enum enumVisual
    {
        Lizard,
        Riflezard,
        Snakezard,
        Toad,
        Vulture,
		Barrel,
		Randomize
    }

    //--------------------------------------------------

    [System.Serializable]
    public enum transitionType
    {
        Linear,
        Custom,
        CutAndWait,
        QuickCut,
        StopForCombat
    }
	
	public enum SoundWordType
    {
        Angry,
        Bang,
        CricCrac,
        Help,
        Mouhaha,
        Pow
    }
	
	public enum HeadLookSettingsEnum
    {
        Normal,
        Nervous,
        Frightened
    }
