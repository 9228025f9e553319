namespace Perfect.Utils.Lib
{
	/// <summary>
	/// The currency that MyLib.ToText spells an amount in: VND in Vietnamese words, USD in English.
	/// </summary>
	public enum EnumCurrency
	{
		VND,
		USD
	}
}
