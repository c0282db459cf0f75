using UnityEngine;

public class SoundWord : MonoBehaviour {
  
  public SoundWord() {
  }
  
  public void play() {
    renderer.enabled = true;
    
    // The elastic grow then calls playOut by name, which holds the word for 1 second, shrinks it
    // and then gives it back to the factory.
    iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 1f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "playOut"));
  }
  
  private void playOut() {
    iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 0.1f, "time", 0.25f, "Delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "returnToFactory"));
  }

  public void reset() {
    renderer.enabled = false;
    // Leaves the word at half scale, hidden, ready for the next grow to full size.
    transform.localScale = Vector3.one * 0.5f;
  }
    
  private void returnToFactory() {
    reset();
    SoundWordFactory.instance.returnItem(this);
  }	

}
