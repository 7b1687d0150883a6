/*
 * Keeps analytics key strings and a gameLogic reference. SendChangeRocketEvent saves gameLogic's
 * current rocket sprite index in PlayerPrefs, and SendLevelFailedEvent counts the clusters in
 * gameLogic.clusterList whose isHit flag is false.
 */
using System;
using UnityEngine;

public class AZAnalyticsManagerScript : MonoBehaviour {

  public GameLogic gameLogic;
  private string _startEventKey = "AZStart";
  private string _levelStartKey = "LevelStart";
  private string _levelSuccessKey = "LevelSuccess";
  private string _levelFailedKey = "LevelFailed";

  private string _startAZVersion = "SelletecVersion";
  private string _startModel = "PaymentModel";
  private string _startHardware = "HardWare";
  private string _startOS = "OperatingSystem";
  private string _store = "Store";
  private string _platform = "Platform";

  private string _levelSuccessCurrentLevel = "CurrentLevel";
  private string _levelSuccessRocketSkin = "RocketSkinType";
  private string _levelSuccessTimeLeft = "LevelTimeLeft";

  private string _levelFailedCurrentLevel = "CurrentLevel";
  private string _levelFailedTargetsLeft = "TargetsLeft";


	void Start () {

  }

  public void SendStartEvent ()
  {
  }

  public void SendChangeRocketEvent (int oldRocket) {
    // Stored under the PlayerPrefs key "rocketSprite" so it lasts across sessions; gameLogic must
    // be assigned before this is called.
    PlayerPrefs.SetInt ("rocketSprite", gameLogic.rocketSprite);
  }

  private void SendStartSurveyEvent () {
    
  }
  
  public void SendLevelStartEvent ()
  {
  }

  public void SendLevelSuccessEvent ()
  {
  }

  public void SendLevelFailedEvent ()
  {
    int targetsLeft = 0;

    // Each cluster not yet hit adds one, so an empty list or a cleared level gives zero.
    for (int i = 0; i < gameLogic.clusterList.Count; i++)
    {
      if (!gameLogic.clusterList [i].isHit) {
        targetsLeft++;
      }
    }
  }
}
