using UnityEngine;

/// <summary>
/// 유저가 가질 수 있는 아이템 정보
/// </summary>
public class DBRow_Item
{
    public int itemCode;
    public int count;
    /// <summary>
    /// Starts as empty text rather than null, so string calls on it do not throw.
    /// </summary>
    public string inDate = "";
}
