using System.Collections.Generic;

/// <summary>
/// 보유 캐릭터. 서버의 캐릭터 목록(cmd005)으로 채운다.
/// </summary>
public class Inven_Char
{
    List<int> mList = new List<int>();

    public void SetList(List<RData_GetCharacterList_Character> _list)
    {
        mList.Clear();
        if (_list == null) return;

        for (int i = 0; i < _list.Count; i++)
        {
            Add(_list[i].GetCharCode());
        }
    }

    public void Add(int _characterId)
    {
        if (mList.Contains(_characterId)) return;
        mList.Add(_characterId);
        mList.Sort();
    }

    public bool HasItem(int _characterId)
    {
        return mList.Contains(_characterId);
    }

    /// <summary>
    /// 이 캐릭터 다음(id 가 큰 쪽)의 보유 캐릭터. 없으면 -1
    /// </summary>
    public int GetHasNextCharacter(int _characterId)
    {
        for (int i = 0; i < mList.Count; i++)
        {
            if (mList[i] > _characterId) return mList[i];
        }
        return -1;
    }

    /// <summary>
    /// 이 캐릭터 앞(id 가 작은 쪽)의 보유 캐릭터. 없으면 -1
    /// </summary>
    public int GetHasPreviousCharacter(int _characterId)
    {
        for (int i = mList.Count - 1; i >= 0; i--)
        {
            if (mList[i] < _characterId) return mList[i];
        }
        return -1;
    }
}
