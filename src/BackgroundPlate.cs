/*
 * Fades this object's UITexture alpha with an AnimationTimer, starting from 0: Show fades in over
 * 0.8 s, ShowAtLevelEnd waits 0.2 s and then fades in over 0.4 s, and Hide fades out over 0.5 s.
 */
using UnityEngine;

public class BackgroundPlate : MonoBehaviour {
  public UITexture sprite;
  private AnimationTimer timer;
  private AnimationTimer delay;
  private int direction;

  void  Start () {
    sprite = GetComponent<UITexture>();
    sprite.alpha = 0;
  }

  public void Show () {
    direction = 1;
    timer = new AnimationTimer (0.8f, 0f);
  }
  
  public void ShowAtLevelEnd () {
    direction = 1;
    delay = new AnimationTimer (0.2f,0f);
    timer = new AnimationTimer (0.4f, 0f);
  }
  
  public void Hide (){
    direction = -1;
    timer = new AnimationTimer (0.5f, 0f);
  }

  void Update () {
    // While a delay is pending the fade timer does not advance, and the frame on which the delay
    // finishes only clears it.
    if (delay != null){
      delay.Update ();
      if (delay.isComplete) {
        delay = null;
      }
    }
    else if (timer != null) {
      timer.Update ();
      // Fading out reverses progress, so alpha goes from 1 to 0.
      float t = direction <= 0 ? 1 - timer.progress : timer.progress;
    
      sprite.alpha = t;
      if (timer.isComplete) {
        // Snaps to the exact end alpha once the timer completes.
        if(direction >= 0) {
          sprite.alpha = 1;
        } else {
          sprite.alpha = 0;
        }
        timer = null;
      }
    }
  }  
}
