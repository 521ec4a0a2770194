// Stand-in for the app store's billing: a purchase prints the request and is answered unpaid. Only the tests'
// own call may set paid (the field is internal, visible to the Tests assembly alone).
using UnityEngine;

public static class Billing
{
	internal static bool paid;

	public static bool Purchase(int item)
	{
		Debug.Log("Billing: store item " + item + " requested, answered " + (paid ? "paid" : "unpaid"));
		return paid;
	}
}
