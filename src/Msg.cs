/// <summary>
/// 화면에 쓰는 문구. 모두 Chart_Lng 에서 현재 언어의 글을 가져온다 (Chart/lng_xx 의 id).
/// 자리표시자 {0}, {1} 가 있는 것은 string.Format 으로 쓴다.
/// </summary>
public class Msg
{
    public static string Notice { get { return Chart_Lng.Get(1); } }   // 알림
    public static string Err_Unknown { get { return Chart_Lng.Get(2); } }   // 알 수 없는 오류
    public static string SUCCESS { get { return Chart_Lng.Get(3); } }   // 성공
    public static string NET_ERR_COIN_LACK { get { return Chart_Lng.Get(4); } }   // 골드 부족
    public static string ADS_NOT_READY { get { return Chart_Lng.Get(5); } }   // 광고 준비 안 됨
    public static string ADS_SKIPPED { get { return Chart_Lng.Get(6); } }   // 광고 건너뜀
    public static string SERVER_IS_CLOSED { get { return Chart_Lng.Get(7); } }   // 서버 점검
    public static string NEW_VERSION_GO_DOWNLOAD { get { return Chart_Lng.Get(8); } }   // 새 버전
    public static string DOWNLOAD_LANGUAGE_PACK { get { return Chart_Lng.Get(9); } }   // 언어팩 받는 중 (뒤에 % 가 붙는다)
    public static string Server_CheckConnection { get { return Chart_Lng.Get(10); } }   // 인터넷 연결 확인
    public static string Server_Err_GoogleSiginCancel { get { return Chart_Lng.Get(11); } }   // 구글 로그인 취소
    public static string Server_Err_GoogleSiginCancel2 { get { return Chart_Lng.Get(12); } }   // 구글 로그인 실패 {0}: 사유
    public static string Server_NullName { get { return Chart_Lng.Get(13); } }   // 닉네임 없음
    public static string Server_TooLongNickName { get { return Chart_Lng.Get(14); } }   // 닉네임 너무 김
    public static string Server_NotUseSpecialText { get { return Chart_Lng.Get(15); } }   // 닉네임 특수문자
    public static string NICK_NAME_TITLE { get { return Chart_Lng.Get(20); } }   // 닉네임 창 제목
    public static string NICK_NAME_TOUCH_HERE { get { return Chart_Lng.Get(21); } }   // 닉네임 입력칸
    public static string NICK_NAME_DESC1 { get { return Chart_Lng.Get(22); } }   // 닉네임 설명 1
    public static string NICK_NAME_DESC2 { get { return Chart_Lng.Get(23); } }   // 닉네임 설명 2
    public static string Category_MainSceneStageSelect { get { return Chart_Lng.Get(30); } }   // 메뉴 제목: 스테이지 선택
    public static string Category_MainScene_Mode { get { return Chart_Lng.Get(31); } }   // 메뉴 제목: 모드
    public static string Category_MainSceneOption { get { return Chart_Lng.Get(32); } }   // 메뉴 제목: 옵션
    public static string Category_MainSceneShop { get { return Chart_Lng.Get(33); } }   // 메뉴 제목: 상점
    public static string Category_MainSceneRank { get { return Chart_Lng.Get(34); } }   // 메뉴 제목: 랭킹
    public static string Category_MainSceneGacha { get { return Chart_Lng.Get(35); } }   // 메뉴 제목: 뽑기
    public static string MODE_STAGE { get { return Chart_Lng.Get(40); } }   // 스테이지 모드
    public static string STAGE_INFO_MYSCORE { get { return Chart_Lng.Get(41); } }   // 내 점수 {0}
    public static string TUTO_FIRST_COMPLETE_TUTORIAL_FOR_STAGE { get { return Chart_Lng.Get(42); } }   // 튜토리얼 먼저 {0}-{1}
    public static string ASK_BUY_STAGE { get { return Chart_Lng.Get(43); } }   // 스테이지 구매 {0}-{1}
    public static string OPTION_BGM { get { return Chart_Lng.Get(50); } }   // 배경음
    public static string OPTION_SOUND_EFFECT { get { return Chart_Lng.Get(51); } }   // 효과음
    public static string OPTION_VIBRATOR { get { return Chart_Lng.Get(52); } }   // 진동
    public static string OPTION_PUSH_ALRAM { get { return Chart_Lng.Get(53); } }   // 푸시 알림
    public static string OPTION_ACCOUNT { get { return Chart_Lng.Get(54); } }   // 계정
    public static string OPTION_SERVICE_CENTER { get { return Chart_Lng.Get(55); } }   // 고객센터
    public static string OPTION_HELP { get { return Chart_Lng.Get(56); } }   // 도움말
    public static string OPTION_LANGUAGE { get { return Chart_Lng.Get(57); } }   // 언어
    public static string OPTION_COMMUNITY { get { return Chart_Lng.Get(58); } }   // 커뮤니티
    public static string OPTION_TERMS_OF_SERVICE { get { return Chart_Lng.Get(59); } }   // 이용약관
    public static string OPTION_PRIVACY { get { return Chart_Lng.Get(60); } }   // 개인정보 처리방침
    public static string OPTION_LOGOUT { get { return Chart_Lng.Get(61); } }   // 로그아웃
    public static string EXIT_ASK { get { return Chart_Lng.Get(62); } }   // 게임 종료 확인
    public static string RANK_RANK { get { return Chart_Lng.Get(70); } }   // 순위
    public static string RANK_ID { get { return Chart_Lng.Get(71); } }   // 아이디
    public static string RANK_SCORE { get { return Chart_Lng.Get(72); } }   // 점수
    public static string RANK_MYRANK { get { return Chart_Lng.Get(73); } }   // 내 순위
    public static string DAILY_REWARD_WEEK { get { return Chart_Lng.Get(75); } }   // 출석 주 {0}
    public static string DAILY_REWARD_DAY { get { return Chart_Lng.Get(76); } }   // 출석 날 {0}
    public static string SHOP_ADS_FOR_JEM { get { return Chart_Lng.Get(80); } }   // 광고 보고 보석
    public static string SHOP_ALREADY_HAVE { get { return Chart_Lng.Get(81); } }   // 이미 가짐
    public static string ERR_MPAY_NEED_ACOUNT { get { return Chart_Lng.Get(85); } }   // MPay 계정 필요
    public static string ASK_MPAY_DOWNLOAD { get { return Chart_Lng.Get(86); } }   // 지갑 앱 받기?
    public static string ASK_MPAY_OPEN_WALLET { get { return Chart_Lng.Get(87); } }   // 지갑 앱 열기?
    public static string MPAY_CAUTION_TITLE { get { return Chart_Lng.Get(88); } }   // MPay 안내 제목
    public static string MPAY_CAUTION_DESC1 { get { return Chart_Lng.Get(89); } }   // MPay 안내 1
    public static string MPAY_CAUTION_DESC2 { get { return Chart_Lng.Get(90); } }   // MPay 안내 2
    public static string MPAY_CAUTION_OK { get { return Chart_Lng.Get(91); } }   // 확인
    public static string MAPY_CAUTION_GO_WALLET { get { return Chart_Lng.Get(92); } }   // 지갑으로
    public static string CHALLENGE { get { return Chart_Lng.Get(100); } }   // 도전 버튼
    public static string CHALLENGE_GOAL { get { return Chart_Lng.Get(101); } }   // 도전 목표 제목
    public static string CHALLENGE_PLEASE_SELECT { get { return Chart_Lng.Get(102); } }   // 도전 선택 요청
    public static string PAUSE { get { return Chart_Lng.Get(105); } }   // 일시정지
    public static string MINIGAME_SIZEUP_TITLE { get { return Chart_Lng.Get(106); } }   // 미니게임 커지기 제목
    public static string MINIGAME_SIZEUP_DESC { get { return Chart_Lng.Get(107); } }   // 미니게임 커지기 설명
    public static string ITEM_NAME_GEM { get { return Chart_Lng.Get(200); } }   // 아이템 이름: 보석
    public static string ITEM_NAME_GOLD { get { return Chart_Lng.Get(201); } }   // 아이템 이름: 골드
    public static string ITEM_NAME_MPAY { get { return Chart_Lng.Get(205); } }   // 아이템 이름: MPay
    public static string ITEM_GET_ADS { get { return Chart_Lng.Get(202); } }   // 광고 보상 {0}{1}: 수량, 이름
    public static string ITEM_GET_SHOP { get { return Chart_Lng.Get(203); } }   // 구매 {0}{1}
    public static string ITEM_GET_REWARD { get { return Chart_Lng.Get(204); } }   // 보상 {0}{1}
    public static string CHARACTER_ABILITY_PERFECT { get { return Chart_Lng.Get(210); } }   // 퍼펙트 체력 {0}
    public static string CHARACTER_ABILITY_GOOD { get { return Chart_Lng.Get(211); } }   // 굿 체력 {0}
    public static string CHARACTER_ABILITY_BAD { get { return Chart_Lng.Get(212); } }   // 배드 체력 {0}
    public static string CHARACTER_ABILITY_MISS { get { return Chart_Lng.Get(213); } }   // 미스 체력 {0}
    public static string CHARACTER_ABILITY_DASH { get { return Chart_Lng.Get(214); } }   // 대시 체력 {0}
    public static string CHARACTER_ABILITY_DASH_SCORE { get { return Chart_Lng.Get(215); } }   // 대시 점수 {0}
    public static string CHARACTER_ABILITY_MAXCOMBO_BONUS { get { return Chart_Lng.Get(216); } }   // 최대 콤보 보너스 {0}
    public static string CHALLENGE_GOAL_1 { get { return Chart_Lng.Get(221); } }   // 코드1 퍼펙트
    public static string CHALLENGE_GOAL_2 { get { return Chart_Lng.Get(222); } }   // 코드2 굿 이상
    public static string CHALLENGE_GOAL_3 { get { return Chart_Lng.Get(223); } }   // 코드3 최대 콤보
    public static string CHALLENGE_GOAL_4 { get { return Chart_Lng.Get(224); } }   // 코드4 대시
    public static string CHALLENGE_GOAL_5 { get { return Chart_Lng.Get(225); } }   // 코드5 코인
    public static string CHALLENGE_GOAL_6 { get { return Chart_Lng.Get(226); } }   // 코드6 올 콤보
    public static string CHALLENGE_GOALVALUE_1 { get { return Chart_Lng.Get(231); } }   // 퍼펙트 {0}번
    public static string CHALLENGE_GOALVALUE_2 { get { return Chart_Lng.Get(232); } }   // 굿 이상 {0}번
    public static string CHALLENGE_GOALVALUE_3 { get { return Chart_Lng.Get(233); } }   // 최대 콤보 {0}
    public static string CHALLENGE_GOALVALUE_4 { get { return Chart_Lng.Get(234); } }   // 대시 {0}번
    public static string CHALLENGE_GOALVALUE_5 { get { return Chart_Lng.Get(235); } }   // 코인 {0}개
    public static string CHALLENGE_GOALVALUE_6 { get { return Chart_Lng.Get(236); } }   // 올 콤보
}
