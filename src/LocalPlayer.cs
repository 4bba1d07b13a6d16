/// <summary>
/// 이 기기에서 로그인한 플레이어. 서버에서 받은 계정 정보(재화, 보유 챕터/캐릭터/아이템)와
/// 기기에 남기는 설정(localDisk)을 가진다.
/// </summary>
public class LocalPlayer
{
    /// <summary>
    /// Null until Ready runs; Ready leaves an existing instance alone, so there is only one per
    /// run.
    /// </summary>
    public static LocalPlayer ins { get; private set; }

    public static void Ready()
    {
        if (ins == null)
        {
            ins = new LocalPlayer();
        }
    }

    public string userCode = "";
    public string nickName = "";

    public int selectedChapter = 1;
    public int selectedStage = 1;
    /// <summary>
    /// LogOut sets this back to the same START_ID, so a new player and a logged-out player start
    /// with the same character.
    /// </summary>
    public int selectedCharacter = Chart_Character.START_ID;

    public Wallet wallet = new Wallet();
    public LocalDisk localDisk = new LocalDisk();

    public Inven_Chapter inven_chapter = new Inven_Chapter();
    public Inven_Char inven_char = new Inven_Char();
    public Inven_Item inven_item = new Inven_Item();

    /// <summary>
    /// 구글 로그인 계정의 메일
    /// </summary>
    public string email
    {
        // Read from the sign-in component on every call instead of stored here, so it is empty
        // while that component does not exist.
        get { return PGoogleSigIn.ins != null ? PGoogleSigIn.ins.email : ""; }
    }

    public bool HasNickName()
    {
        // An empty string counts the same as null, so this returns false right after LogOut.
        return !string.IsNullOrEmpty(nickName);
    }

    public void SetNickname(string _nickName)
    {
        nickName = _nickName;
    }

    public void SetStage(int _chapter, int _stage)
    {
        selectedChapter = _chapter;
        selectedStage = _stage;
    }

    public void SetSelectedCharacter(int _characterId)
    {
        selectedCharacter = _characterId;
    }

    /// <summary>
    /// 계정 정보를 비운다. 기기 설정(localDisk)은 남는다.
    /// </summary>
    public void LogOut()
    {
        userCode = "";
        nickName = "";
        selectedChapter = 1;
        selectedStage = 1;
        selectedCharacter = Chart_Character.START_ID;

        // These are replaced with new objects rather than emptied, so code still holding the old
        // wallet or inventories keeps seeing the old contents.
        wallet = new Wallet();
        inven_chapter = new Inven_Chapter();
        inven_char = new Inven_Char();
        inven_item = new Inven_Item();
    }
}
