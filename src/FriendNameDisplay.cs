/*
 * Shows a friend's highscore entry on a label as "username: score", fading it to 0.7 opacity, and
 * fades it out on request.
 */
using UnityEngine;

public class FriendNameDisplay : MonoBehaviour {
    public UILabel label;
    // Use this for initialization
    void Awake()
    {
        // Starts invisible and empty so nothing shows before Show.
        label.alpha = 0;
        label.text = string.Empty;
    }
    
    public void Show(SocialLogicHighscoreItem item)
    {
        label.text = item.username + ": " + item.score;
        label.FadeTo(0.7f, 0.6f, 0, null);
    }
    public void Hide()
    {
        label.FadeOut(0.6f, 0);
    }
}
