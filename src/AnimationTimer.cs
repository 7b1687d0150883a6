/*
 * Measures frame time against a duration plus an optional delay and exposes progress clamped to
 * 0..1; the owner must call Update each frame for it to advance.
 */
using UnityEngine;

public class AnimationTimer {

  private float _elapsed;
  private float _time;
  private float _progress;
  private float _delay;

  
  public AnimationTimer (float pTime, float pDelay = 0f) {
    _elapsed = 0f;
    _time = pTime;
    _delay = pDelay;

    CalculateProgress ();
  }


  public void Reset () {
    _elapsed = 0f;
  }

  public void Update () {
    _elapsed += Time.deltaTime;
    CalculateProgress ();
  }

  public void Stop(bool setIsComplete = true) {
    if (setIsComplete) {
        // Progress is not recomputed here, so isComplete turns true only at the next Update.
        _elapsed += 9999999f;
    }
  }

  private void CalculateProgress () {
    // The delay counts toward the total: time 0.8, delay 0.2 and elapsed 0.5 give progress 0.5.
    _progress = Mathf.Clamp (_elapsed / (_time+_delay), 0f, 1f);
  }


  public float time {
    get { return Mathf.Clamp(_elapsed, 0f, totaltime); }
  }

  public float totaltime {
    get { return _time; }
  }
  
  public bool isComplete {
    get { return _progress >= 1f; }
  }
  
  public bool isStarted {
    get { return _progress > 0f; }
  }

  public float progress {
    get { 
      
      return _progress;
    }
  }
}
