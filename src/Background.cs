/*
 * On Awake, gathers every BackgroundItemPlaceHolder under this object, groups them by type and
 * turns their local positions into one discrete Vectrosity line. The line object is parented next
 * to this object and given a BackgroundItem that holds the line and hides its renderer. This
 * object is then deactivated, leaving only the drawn line for Backgrounds to pick from.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class Background : MonoBehaviour {

  public BackgroundItemPlaceHolder[] nodes;
  public  Dictionary<string, List<BackgroundItemPlaceHolder>> clump;
  public  Material material;
  public string errorOutput = string.Empty;
  public bool hideAtStart = true;
  void Awake () {
    CollectNodesInfo();
    DrawLines();
  }
  
  void CollectNodesInfo () {
    nodes = gameObject.GetComponentsInChildren<BackgroundItemPlaceHolder>();
    clump = new Dictionary<string, List<BackgroundItemPlaceHolder>>();
    
    for (int i = 0; i < nodes.Length; i++) {
      string key = nodes[i].type.ToString();
      if(!clump.ContainsKey(key)){
        clump.Add(key, new List<BackgroundItemPlaceHolder>());
      }
      clump[key].Add(nodes[i]);
    }
  }
  
  
  void DrawLines () {
    // Sized to the node count; the nested loops below visit each node exactly once, so every slot
    // is filled.
    Vector2 [] points = new Vector2[nodes.Length];
    int index = 0;
    // Points come out grouped by type in dictionary order; a discrete line joins consecutive
    // pairs, so in a type with an odd count the last node pairs with the next group's first.
    foreach (KeyValuePair<string, List<BackgroundItemPlaceHolder>> pair in clump) {
      
      List<BackgroundItemPlaceHolder> items = pair.Value;
      
      foreach(BackgroundItemPlaceHolder item in items){
        points[index] = new Vector2(item.transform.localPosition.x ,item.transform.localPosition.y);
        index ++;
      }
      
    }
    
    
    VectorLine line = new VectorLine((@gameObject.name+"-Line"),points,material,5.0f,LineType.Discrete,Joins.None);

    // Parenting to this object's parent keeps the line in the hierarchy after this object is
    // deactivated.
    line.vectorObject.transform.parent = this.transform.parent.transform;
    line.vectorObject.transform.localPosition = Vector3.zero;
    line.vectorObject.transform.localScale = Vector3.one;
    line.vectorObject.layer = 8;
    line.vectorObject.name = gameObject.name+"-vector";

    Color c = new Color(255f,255f,255f,0.089f);
    line.SetColor(c);

    line.Draw();
    
    
    
    // The BackgroundItem created here is what Backgrounds finds and hands out later.
    BackgroundItem backgroundItem = line.vectorObject.gameObject.AddComponent<BackgroundItem>();
    backgroundItem.SetLine(line);
    
    NGUITools.SetActive(gameObject, false);
  }
  
}
