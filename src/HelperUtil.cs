using UnityEngine;

public class HelperUtil {
    public static void UpdateAdIndex(){
        var value = RemoteSettings.GetInt("varAdInterval");
        // A missing key reads as 0, so non-positive values fall back to five levels.
        if (value <= 0) {
            value = 5;
        }
        var logic = Object.FindObjectOfType(typeof(GameLogic)) as GameLogic;
        if (value != logic.levelBetweenAd){
            Debug.Log("Change ad index from: " + logic.levelBetweenAd +", to:" + value);
        }
        logic.levelBetweenAd = value;
    }

}
