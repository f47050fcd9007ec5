/// <summary>
/// Whole numbers of any size for coins and bless values, saved as decimal strings.
/// </summary>
public class BigInteger
{
    internal readonly System.Numerics.BigInteger value;

    public BigInteger(string pStr)
    {
        value = System.Numerics.BigInteger.Parse(pStr);
    }

    private BigInteger(System.Numerics.BigInteger pValue)
    {
        value = pValue;
    }

    public static implicit operator BigInteger(int pValue)
    {
        return new BigInteger(pValue);
    }

    public static BigInteger operator +(BigInteger a, BigInteger b)
    {
        return new BigInteger(a.value + b.value);
    }

    public override string ToString()
    {
        return value.ToString();
    }
}
