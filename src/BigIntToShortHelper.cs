/// <summary>
/// Shortens big values for the screen in Chinese units: below 10000 as they are, then 万 (10^4)
/// and 亿 (10^8) with at most two decimals, e.g. 25000 gives "2.5万".
/// </summary>
public class BigIntToShortHelper
{
    public enum ShortType
    {
        ShortLine,
    }

    public static string BigToShortString(BigInteger value, string suffix, ShortType type)
    {
        System.Numerics.BigInteger pValue = value.value;
        if (pValue < 10000)
            return pValue + suffix;

        bool pWan = pValue < 100000000;
        System.Numerics.BigInteger pUnit = pWan ? 10000 : 100000000;
        System.Numerics.BigInteger pHundredths = pValue * 100 / pUnit;
        string pStr = (pHundredths / 100).ToString();
        int pDecimals = (int)(pHundredths % 100);
        if (pDecimals > 0)
            pStr += "." + pDecimals.ToString("00").TrimEnd('0');
        return pStr + (pWan ? "万" : "亿") + suffix;
    }
}
