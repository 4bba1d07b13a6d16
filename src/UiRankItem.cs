using UnityEngine;

/// <summary>
/// 랭킹 한 줄. UiRank 가 SetInfo / SetNullInfo 로 데이터를 넣고 UpdateDisplay 로 그린다.
/// </summary>
public class UiRankItem : MonoBehaviour
{
    public UILabel lbRank;
    public UILabel lbNickName;
    public UILabel lbScore;
    public UISprite icon;
    /// <summary>
    /// 내 기록인 줄에만 켜진다.
    /// </summary>
    public GameObject goMe;

    RData_RankList_Rank m_data;

    public void SetInfo(RData_RankList_Rank _data)
    {
        m_data = _data;
    }

    public void SetNullInfo()
    {
        m_data = null;
    }

    public void UpdateDisplay()
    {
        // A blank slot shows dashes and no icon.
        if (m_data == null)
        {
            lbRank.text = "-";
            lbNickName.text = "-";
            lbScore.text = "-";
            icon.gameObject.SetActive(false);
            goMe.SetActive(false);
            return;
        }

        lbRank.text = m_data.rank;
        lbNickName.text = m_data.nick_name;
        lbScore.text = PUtil.ToMoney(int.Parse(m_data.score));

        icon.gameObject.SetActive(true);
        icon.spriteName = UiSpriteName.GetShopCharacter(m_data.GetCharCode());

        goMe.SetActive(m_data.user_code == NetManager.last_rdata_login.user_code);
    }
}
