/// <summary>
/// Game phases from loading to over; Show prints GameManager's current one.
/// </summary>
public enum E_GameState
{
	GameLoading,
	GameReady,
	GameRun,
	GamePause,
	GameOver
}
