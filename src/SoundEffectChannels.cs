/// <summary>
/// Each channel has its own source(s) and its own cooldown in SoundEffectPlayer.
/// </summary>
public enum SoundEffectChannels
{
	Game,
	GameFail,
	Rocket,
	Explosion
}
