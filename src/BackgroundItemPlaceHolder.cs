/*
 * Marks one background point; Background groups these by type.
 */
using UnityEngine;

public class BackgroundItemPlaceHolder : MonoBehaviour {
  public enum BgItemType {Item1,Item2,Item3,Item4,Item5,Item6,Item7,Item8,Item9}
  public BgItemType type;
}
