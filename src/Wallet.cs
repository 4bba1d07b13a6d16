/// <summary>
/// Holds the player's gold and jem as SInt values and raises a GameEvent change notification after
/// each change, passing the new amount. The string setters use int.Parse, so non-numeric text
/// throws before anything changes. The minus methods subtract directly. Balance checks live in
/// IsCanPay and CanPay, which accept only gold costs; a gold cost above the balance fails, and so
/// does any other money type. Example: 100 gold against a cost of 120 gives false, or a fail result
/// with the coin-lack message. PlusMoney routes the Gem and Gold categories and ignores all others.
/// </summary>
public class Wallet
{
    // Getter
    public SInt gold = new SInt();
    public SInt jem = new SInt();
    // Setter

    public void SetGold(string _v)
    {
        SetGold(int.Parse(_v));
    }
    public void SetGold(int _v)
    {
        gold = _v;
        GameEvent.EventChangedPlayerGold(gold);
    }

    public void SetJem(string _v)
    {
        SetJem(int.Parse(_v));
    }
    public void SetJem(int _v)
    {
        jem = _v;
        GameEvent.EventChangedPlayerJem(jem);
    }

    //---------------------------------
    public void MinusGold(int _v)
    {
        gold -= _v;
        GameEvent.EventChangedPlayerGold(gold);
    }

    public void MinusJem(int _v)
    {
        jem -= _v;
        GameEvent.EventChangedPlayerJem(jem);
    }

    public void PlusJem(int _v)
    {
        jem += _v;
        GameEvent.EventChangedPlayerJem(jem);
    }

    internal void PlusGold(int _v)
    {
        gold += _v;
        GameEvent.EventChangedPlayerGold(gold);
    }

    public bool IsCanPay(GameMoney _gameCost)
    {
        switch (_gameCost.moneyType)
        {
            case MoneyType.Gold:
                if (gold < _gameCost.cost)
                {
                    return false;
                }
                break;
            default:
                return false;
        }
        return true;
    }


    public PResult CanPay(GameMoney _gameCost)
    {
        PResult result = new PResult();

        switch (_gameCost.moneyType)
        {
            case MoneyType.Gold:
                if (gold < _gameCost.cost)
                {
                    result.SetFail(ResultType.Fail, Msg.NET_ERR_COIN_LACK);
                }
                else
                {
                    result.SetSuccess();
                }
                break;
            default:
                result.SetFail(ResultType.Fail, Msg.Err_Unknown);
                break;
        }
        return result;
    }

    internal void PlusMoney(eItemCategory _type, int _value)
    {
        switch (_type)
        {
            case eItemCategory.Gem:
                PlusJem(_value);
                break;

            case eItemCategory.Gold:
                PlusGold(_value);
                break;
        }
    }

    internal void PlusMoney(int _gem, int _gold)
    {
        PlusJem(_gem);
        PlusGold(_gold);
    }
}
