/*
 * Feeds the input model each frame. The collider bounds are copied on SetModel and on every
 * update. A changed drag position is then passed on as a screen point; otherwise the model is told
 * the pointer stayed.
 */
using UnityEngine;

using DRARITEC.MVC;

namespace PatrolCafe.Machines.Mixer {
	public class MixerInputController : OldBaseController<MixerInputModel, MixerInputView> {
		public MixerInputController(MixerInputView view) : base(view) {}

		public override void SetModel(IModel model) {
			base.SetModel(model);

			SetWorldPositions();
		}

		protected override void Updated () {
			base.Updated ();

			SetWorldPositions();

			if(View.DragPosition.IsChanged)
				Model.ScreenPointChanged(View.DragPosition.Value);
			else
				Model.ScreenPointStays();
		}

		void SetWorldPositions() {
			Model.WorldPositionMin = View.WorldPositionMin;
			Model.WorldPositionMax = View.WorldPositionMax;
		}
	}
}
