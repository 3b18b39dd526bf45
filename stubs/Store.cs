// Plain stand-in of the app store's in-app billing. Every purchase answers unpaid; only a test's own
// call may set answerPaid, and Engine.Reset clears it.
public static class Store
{
	public static bool answerPaid;

	public static bool Buy(string product) { return answerPaid; }
}
