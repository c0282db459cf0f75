/*
 * After delay seconds, takes a SoundWord of soundWordType from the factory at this transform and
 * plays it.
 */
using UnityEngine;

public class SoundWordFX : FX {
  public SoundWordType soundWordType;

  public void play(Transform newTarget) {
    target = newTarget;
    play();
  }
  
  public override void play() {
    Invoke("playAfterDelay", delay);
  }
  
  private void playAfterDelay() {
    SoundWord item = SoundWordFactory.instance.getItem(transform, soundWordType);
    item.play();
  }
}
