// Stands in for the app store's in-app billing (the store's purchase service; not available here):
// records each purchase asked for and answers unpaid, unless a test's own call has set it paid.
using System.Collections.Generic;

public static class InAppBilling
{
    static bool paid;
    public static readonly List<string> Asked = new List<string>();

    // A test's own call: the purchases asked for from now on are paid (or unpaid again).
    public static void SetPaid(bool value)
    {
        paid = value;
    }

    // Asks the store to buy a product; answers whether it was paid.
    public static bool Purchase(string product)
    {
        Asked.Add(product);
        return paid;
    }
}
