/*
 * Hands the view's kitchen place positions to the model whenever a model is set, so the model can
 * position machines; its update hooks do nothing.
 */
namespace PatrolCafe.Kitchen {
  using System.Linq;

  using DRARITEC.MVC;
  
	public class KitchenController : OldBaseController<IKitchenModel, BaseKitchenView>, IKitchenController {
    public KitchenController(BaseKitchenView view) : base(view) { }

    public override void SetModel(IModel model) {
      base.SetModel( model );

      this.Model.SetKitchenPlaces( this.View.KitchenPlaceProviders.Select( kpp => kpp.KitchenPlace ) );
    }

    protected override void Updated() { }

    private void HandleModelChanges() { }
	}
}
