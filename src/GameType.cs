/// <summary>
/// Values start at 1, so a default GameType of 0 matches no member.
/// </summary>
public enum GameType 
{
	Racing = 1,			//赛道多边
	Knockout = 2,		//赛道多赢
	RacingSpeed = 3,	//赛道竞速
	Coin = 4,			//金币
	Boss = 5,			//Boss
	Timing = 6,			//计时
}
