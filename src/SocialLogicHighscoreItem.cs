/// <summary>
/// One row of the level board.
/// </summary>
public class SocialLogicHighscoreItem {
	public string username;
	public long score;

	public SocialLogicHighscoreItem(string pUsername, long pScore) {
		username = pUsername;
		score = pScore;
	}
}
