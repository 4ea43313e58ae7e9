/*
 * SKU categories, each tagged through DescriptionAttribute with its lowercase string form.
 */
using System.ComponentModel;

namespace DRARITEC.Purchasing
{
    public enum SkuType
    {
        [Description("inapp")]
        Inap,

        [Description("subs")]
        Subscription
    }
}
