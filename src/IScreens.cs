/// <summary>
/// What GameLogic and the game states use of a screen; every Screen* class implements it.
/// ScreenIndex reports the screen's own progress or the choice made on it.
/// </summary>
public interface IScreens
{
	void Show();
	void Hide();
	void HideFirst();
	bool InTransition();
	bool OutTransition();
	bool IsActive();
	int ScreenIndex();
	void startAdd();
	void finishAdd();
}
