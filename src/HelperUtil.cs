/*
 * Copies the remotely configured ad interval into the scene's GameLogic, logging whenever the
 * value differs.
 */
using UnityEngine;

public class HelperUtil {
    public static void UpdateAdIndex(){
        var adInterval = RemoteSettings.GetInt("varAdInterval");
        // Zero or negative values fall back to five.
        if (adInterval <= 0) {
            adInterval = 5;
        }
        var logic = Object.FindObjectOfType(typeof(GameLogic)) as GameLogic;
        if (adInterval != logic.levelBetweenAd){
            Debug.Log("Change ad index from: " + logic.levelBetweenAd +", to:" + adInterval);
        }
        logic.levelBetweenAd = adInterval;
    }

}
