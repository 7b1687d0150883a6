/*
 * Pools every BackgroundItem found at Start: GetBackground picks a random unused one and marks it
 * used, and setBackground marks an item free again.
 */
using System;
using UnityEngine;

public class Backgrounds : MonoBehaviour {
  private BackgroundItem[] lines;
  private bool[] used;

  void Start () {
    lines = FindObjectsOfType(typeof(BackgroundItem)) as BackgroundItem [];
    Debug.Log("Get bg: "+lines.Length);
    used = new bool [lines.Length];
  }
  
  public BackgroundItem GetBackground() {
    bool found = false;
    
    // Keeps drawing random indices until one lands on an unused line.
    while(!found) {
      int index= UnityEngine.Random.Range(0,lines.Length);
      
      if(!used[index]){
        used[index]=true;
        return lines[index];
      }
    }
    
    return null;
  }

  public void setBackground (BackgroundItem item) {
    
    for (int i = 0; i < lines.Length; i++) {
      // Matches by reference; an item not found in the pool changes nothing.
      if(lines[i] == item ) {
        used[i]= false;
        break;
      }
    }
  }

}
