/*
 * Describes a currency by type, with a localized name and an icon sprite name, and checks whether
 * the player holds enough of it against DataUser's balances. Instances are built from the enum or
 * from a server uint, which maps through GetEnumValue with Unknown as the fallback. The static
 * accessors and both getCurrency overloads each return a new instance. CurrencyData pairs a
 * currency with an amount, tests affordability through Currency.isEnough and picks a localized
 * shortage message.
 */
using QWLib;
using QWData;

public partial class Currency
{
	public enum CurrencyType
	{
		Unknown,	// 未知，错误
		Diamond,	// 钻石
		Coin,		// 金币
        Ticket,     // 门票
        Trumpet,    // 喇叭
	}

	public CurrencyType type;
	public string name;
    public string resImage;
    public string atlas;

    // Currencies named by what ExtraGameManager's conditions and costs charge: coin, money (diamonds) and ticket.
    public static Currency Gold { get { return new Currency(CurrencyType.Coin); } }
    public static Currency RMB { get { return new Currency(CurrencyType.Diamond); } }
    /// <summary>
    /// Gem yields Ticket rather than Diamond; RMB is the diamond currency.
    /// </summary>
    public static Currency Gem { get { return new Currency(CurrencyType.Ticket); } }

    public Currency(CurrencyType enumType)
    {
        type = enumType;
        // atlas is never set here, and Unknown leaves name and resImage null.
        onType(enumType);
    }

    /// <summary>
    /// The server's numbers are those of CurrencyType (1 diamond, 2 coin, 3 ticket, 4 trumpet); others are Unknown.
    /// </summary>
    public Currency(uint enumType) : this(((int)enumType).GetEnumValue(CurrencyType.Unknown))
    {
    }

    private void onType(CurrencyType enumType)
    {
        switch (enumType)
        {
            case CurrencyType.Diamond:
                name = LanguageManager.getValueEx(2048);// "钻石";
                resImage = "Icon_Diamonds";
                break;
            case CurrencyType.Coin:
                name = LanguageManager.getValueEx(2047);// "金币";
                resImage = "Icon_Gold";
                break;
            case CurrencyType.Ticket:
                name = LanguageManager.getValueEx(2049);// "门票";
                resImage = "Icon_Lottery";
                break;
            case CurrencyType.Trumpet:
                // Trumpet uses a literal name and an empty sprite name, so it has no icon.
                name = "喇叭";
                resImage = "";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 获取
    /// </summary>
	public static Currency getCurrency(uint type)
	{
        Currency currency = new Currency(type);
        return currency;
	}


    public static Currency getCurrency(CurrencyType type)
	{
        Currency currency = new Currency(type);
        return currency;
	}

    /// <summary>
    /// Maps the type to the matching DataUser balance, with Unknown counting as zero.
    /// </summary>
    public static bool isEnough(CurrencyType type, ulong count)
    {
        ulong totalCount = 0;
        switch (type)
        {
            case Currency.CurrencyType.Coin:
                totalCount = DataUser.Instance.coin;
                break;
            case Currency.CurrencyType.Trumpet:
                totalCount = DataUser.Instance.trumpetCount;
                break;
            case Currency.CurrencyType.Diamond:
                totalCount =DataUser.Instance.diamond;
                break;
            case Currency.CurrencyType.Ticket:
                totalCount = DataUser.Instance.lottery;
                break;
            case Currency.CurrencyType.Unknown:
            default:
                totalCount = 0;
                break;
        }
        // A count of 0 always passes, even for Unknown, since 0 <= 0, while any positive count for
        // Unknown fails.
        return count <= totalCount;

    }
}

public class CurrencyData
{
    public Currency currency;
    public int num;

    public CurrencyData()
    {

    }

    public bool IsEnough()
    {
        // A negative num wraps to a very large ulong in the cast, so it reports not enough.
        return Currency.isEnough(currency.type, (ulong)num);
    }

    public string GetNotEnoughMsg()
    {
        // Trumpet and Unknown have no message and get an empty string.
        switch (currency.type)
        {
            case Currency.CurrencyType.Coin:
                return LanguageManager.getValueEx(2053);
            case Currency.CurrencyType.Diamond:
                return LanguageManager.getValueEx(2054);
            case Currency.CurrencyType.Ticket:
                return LanguageManager.getValueEx(2055);
            default:
                return string.Empty;
        }
    }
}
