/*
 * Plain value type holding two strings, Param1 and Param2, with no logic of its own.
 */
using DRARITEC.Purchasing;
using UnityEngine;
using EvvoRo;
using MRGSCSharp;
using MRGSCSharp.Methods.Payments;

namespace AllaZo.Adapters.MRGS
{
    public struct MRGSPaymentInfo
    {
        public string Param1;
        public string Param2;
    }
}
