// Stand-in for the MRGS SDK's C# payment namespaces (no SDK here): the game only imports MRGSCSharp and MRGSCSharp.Methods.Payments next to its own MRGSPaymentInfo.
namespace MRGSCSharp.Methods.Payments
{
    // Declares the namespaces (and with them MRGSCSharp); the game reads or writes no SDK member.
    public static class MRGSPayments { }
}
