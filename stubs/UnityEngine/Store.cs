// Stand-in for the app store's billing service: every purchase answers unpaid. Only a test's own
// call to AnswerPaid makes it answer paid; nothing in the game or the example calls it.
public static class Store
{
	static bool paid;
	public static readonly System.Collections.Generic.List<string> asked = new System.Collections.Generic.List<string>();

	/// <summary>
	/// Asks to buy the product; true only when it is paid.
	/// </summary>
	public static bool Buy(string product)
	{
		asked.Add(product);
		return paid;
	}

	public static void AnswerPaid() { paid = true; }

	internal static void Clear()
	{
		paid = false;
		asked.Clear();
	}
}
