using System.Collections.Generic;

/// <summary>
/// 보유 아이템 (맵 스킨 등). 서버의 아이템 목록(cmd006)으로 채운다.
/// </summary>
public class Inven_Item
{
    List<int> mList = new List<int>();

    public void SetList(List<RData_ItemList_Data> _list)
    {
        mList.Clear();
        if (_list == null) return;

        for (int i = 0; i < _list.Count; i++)
        {
            if (!mList.Contains(_list[i].itemCode_int)) mList.Add(_list[i].itemCode_int);
        }
    }

    public bool HasItem(int _itemCode)
    {
        return mList.Contains(_itemCode);
    }
}
