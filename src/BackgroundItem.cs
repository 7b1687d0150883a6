/*
 * Wraps one drawn background line: SetLine stores the line and hides its renderer, Enable shows
 * it, and Disable hides it again and returns it to the Backgrounds pool found in Awake so it can
 * be picked again.
 */
using UnityEngine;
using Vectrosity;

public class BackgroundItem : MonoBehaviour {

    private Backgrounds bgBase;
    private  VectorLine line;
    private AnimationTimer timer;
  
    void Awake () {
        bgBase = FindObjectOfType(typeof(Backgrounds)) as Backgrounds;
    }
  	
  public void SetLine (VectorLine setLine) {
    line = setLine;
    this.GetComponent<Renderer>().enabled = false;
  }
  
  public void Enable(){
    this.GetComponent<Renderer>().enabled = true;
  }

  private void EnableComplete () {
  }

  public void Disable () {
    this.GetComponent<Renderer>().enabled = false;  
    // Marks this line free in the pool; bgBase must have been found in Awake.
    bgBase.setBackground(this);
  }
  
  void DisableComplete () {
    this.GetComponent<Renderer>().enabled = false;  
    bgBase.setBackground(this);
  }
  
  void setAlpha (float a) {
    Color color = line.GetColor(0);
    color.a  = a;
    line.SetColor(color);
    line.Draw();
  }
  
}
