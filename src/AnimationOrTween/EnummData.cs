/*
 * Declares the shared enums, small data structs, constant holders and interfaces that the rest of
 * the game uses as common vocabulary, with no logic of their own. Several enums give one number
 * more than one name or jump to explicit values, so equality and switches depend on the numbers,
 * not the names.
 */
using System;

public enum AskMode
{
	Message,
	BuyStage,
	BuyCharacter
}
public enum AskType
{
	YesNoCancel,
	Yes
}
public enum AskResult
{
	Yes,
	/// <summary>
	/// Ok has the same value as Yes (0), so a switch cannot list both, and a result of Ok compares
	/// equal to Yes.
	/// </summary>
	Ok = Yes,
	No,
	Cancel
}
public struct BackInfo
{
	public int depth;
	public Action action;
}
public enum BezierControlPointMode {
	Free,
	Aligned,
	Mirrored
}
public enum BtnType
{
	Null,
	TestStart,
	NaverCafe,
	Gacha,
	Setting,
	Ranking,
	DailyReward,
	Notice
}
public enum BundleType
{
	Null,
	TutorialImage
}
public enum DecoType
{
	Null,
	LensFlare
}
public enum DefficultyType
{
	Ease,
	Normal,
	Hard
}
public enum Difficulty
{
	Null,
	Easy,
	Normal,
	Hard
}
public enum DirectionType{
	Left,
	Right
}
public enum DominoRotaionType {
	Free,
	Limit
}
public enum DominoType
{
	Null,
	Empty,
	Stick,
	Toy
}
internal static class GLinkConfig
{
	public const string NaverLoginClientId = "YOUR_NAVER_CLIENT_ID";
	public const string NaverLoginClientSecret = "YOUR_NAVER_CLIENT_SECRET";
	public const int CafeId = 27;
	public const string ConsumerKey = "YOUR_NAVER_CLIENT_ID";
	public const string ConsumerSecureKey = "YOUR_NAVER_CLIENT_SECRET";
	public const int CommunityNo = 27;
	public const int LoungeNo = 125;
}
public static class GPGSIds
{
	public const string leaderboard = "YOUR_LEADERBOARD_ID";
}
public enum GameMode{
	Null,
	Stage,
	Battle,
	Multi2,
	Loop,
	User
}
public struct GameMoney {
	public MoneyType moneyType;
	public int cost;
}
public enum HitJudgeType {
	Null,
	Perfect,
	Good,
	Bad,
	Miss,
	/// <summary>
	/// Dash is set to 8 rather than following Miss (4), so values 5 to 7 have no name.
	/// </summary>
	Dash = 8
}
public interface IGLinkRecord
{
	void startRecord();
	void stopRecord();
}
public enum LandType
{
	NULL,
	Normal,
	Dash,
	BackDash,
	Stream
}
public enum MoneyType {
	Null,
	Gold,
	Jem,
	MirodorCash
}
public enum PlayerType
{
	Null,
	Local,
	/// <summary>
	/// User1 is set to 1, the same value as Local, so the two compare equal; User2 to User4 then
	/// take 2 to 4.
	/// </summary>
	User1 = 1,
	User2,
	User3,
	User4
}
public enum ResultType
{
	Success,
	Fail,
	InternetNotReady,
	Server,
	Google,
	UnityAds,
	/// <summary>
	/// The server codes restart at 200 and count up one by one, so Server_DuplicatedNickname is
	/// 219, well apart from the general codes 0 to 5.
	/// </summary>
	Server_FailInitlize = 200,
	Server_AlreadyUsing,
	Server_Offline,
	Server_Checking,
	Server_Unknown,
	Server_DB_Full,
	Server_BadAccessToken,
	Server_TimeOut,
	Server_GatewayTimeOut,
	Server_TemporarilyUnavailable,
	Server_BlockUser,
	Server_FederationIdNotFound,
	Server_DB_NotFoundTable,
	Server_DB_NotPublicTable,
	Server_DB_InactiveTable,
	Server_MethodNotAllowedParameterException,
	Server_ForbiddenError,
	Server_DB_BigData,
	Server_BadNickName,
	Server_DuplicatedNickname
}
public enum SceneName
{
	Null,
	MapTool,
	Main,
	/// <summary>
	/// Title repeats MapTool's value 1 and Game repeats 3 after Main's 2, so a value of 1 has two
	/// names, and Enum.ToString may return either one.
	/// </summary>
	Title = 1,
	Game = 3
}
public enum ScrollDirection {
	LeftToRight,
	RightToLeft,
	DownToUp,
	UpToDown
}
public struct SequenceData {
	public Action Func;
	public Func<bool> FuncEnd;
}
public enum SplineWalkerMode {
	Once,
	Loop,
	PingPong
}
public enum State
{
	NULL,
	/// <summary>
	/// All these names share the value 0, so a field left at its default matches every one of them.
	/// </summary>
	None = NULL, NONE = NULL, Null = NULL, STATE1 = NULL, WAIT = NULL,
	INITLIZE,
	PLAY,
	STOP,
	BRING_IN,
	DISS_MISS,
	WAITING,
	ForceOut,
	SUCCESS,
	/// <summary>
	/// Each explicit jump starts a new numbered block, so later members in a block count on from
	/// that start, for example RUNNER_HIDE is 503.
	/// </summary>
	RUNNER_FOLLOW_HIT_POINT = 500,
	RUNNER_IDLE,
	RUNNER_DASH,
	RUNNER_HIDE,
	TOUCH_TOUCHABLE = 600,
	GM_PLAY = 700,
	GM_GAME_OVER,
	GM_SEND_GAME_RESULT,
	LOGO_PLAY_LOGO = 900,
	MAIN_PLAY_GAME = 1000,
	MINI_GAME,
	MINI_GAME_END,
	MINI_GAME_INITLIZE,
	MINI_GAME_PLAY,
	BODY_EFFECT_BIG = 1102,
	BODY_EFFECT_NORMAL = 1103,
	GameScene_GoHome = 1200,
	GameScene_Retry,
	ReadyToCrash = 1301,
	BonusTouchTime,
	MainScene_ModeSelect = 1400,
	MainScene_Gacha,
	MainScene_Ranking,
	MainScene_Dogam,
	MainScene_Notice,
	MainScene_Option,
	MainScene_StageSelect,
	MainScene_Shop
}
public enum StreamType {
	Null,
	Start,
	Loop,
	End
}
public enum UiState
{
	Null,
	BringInStart,
	BringInEnd,
	DissMissStart,
	DissMissEnd
}
public enum eItemCategory
{
	Null,
	Gem,
	Gold,
	MPay,
	Character,
	BGM,
	GameSkin
}
public enum eModeList
{
	Null,
	None = Null, Mode = Null,
	Stage,
	User,
	Extra1,
	Extra2
}
public enum eServerTarget
{
	/// <summary>
	/// Numbering starts at 1, so a default value of 0 matches no member.
	/// </summary>
	DOMIDOMI = 1,
	MPAY
}
public enum eShopMenu
{
	Jem = 1,
	CharacterJem,
	CharacterMPay
}
public enum eStartValueApplyType
{
	Not,
	Once,
	Loop
}
namespace AnimationOrTween
{
	[DoNotObfuscateNGUI]
	public enum Direction
	{
		/// <summary>
		/// The sign of the value gives the direction: Reverse is -1, Forward is 1, and Toggle is 0,
		/// which is also the default.
		/// </summary>
		Reverse = -1,
		Toggle,
		Forward
	}
	[DoNotObfuscateNGUI]
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward
	}
	[DoNotObfuscateNGUI]
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState
	}
}
namespace Google
{
	/// <summary>
	/// Only getters are declared, so callers can read Pending, Status and Result but cannot set
	/// them through this interface.
	/// </summary>
	internal interface FutureAPIImpl<T>
	{
		bool Pending
		{
			get;
		}
		GoogleSignInStatusCode Status
		{
			get;
		}
		T Result
		{
			get;
		}
	}
}
