/*
 * Window model that cannot be closed with back and carries a back-button click flag set by its
 * controller.
 */
namespace PatrolCafe.Ui
{
    public class KitchenBackWindowModel : BaseWindowModel
    {
        public override bool CanBeClosedWithBack => false;
        public override bool IsClosingWithBackBlocked => false;

        public bool IsButtonBackClicked { get; set; }
    }
}
