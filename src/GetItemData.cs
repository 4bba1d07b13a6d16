/// <summary>
/// 얻은 아이템 하나 (UiGetItem 에 보여줄 것).
/// </summary>
public class GetItemData
{
    public eItemCategory itemCategory;
    public int itemCode;
    public int value;

    public static GetItemData Get(eItemCategory _category, int _itemCode, int _value)
    {
        GetItemData data = new GetItemData();
        data.itemCategory = _category;
        data.itemCode = _itemCode;
        data.value = _value;
        return data;
    }
}
