/// <summary>
/// Game sound kinds, from UI taps and gifts to hits and explosions.
/// </summary>
public enum GameSoundType
{
	UIOpenGift,
	UIBanner,
	ClickButton,
	PlayerDie,
	UIScrollTap,
	TapTapStart,
	GetCoin,
	HitShip,
	UIGachaResult,
	WaterSplash,
	ClickButtonWrong,
	SaveDropper,
	BigBoom,
	BoxBoom
}
