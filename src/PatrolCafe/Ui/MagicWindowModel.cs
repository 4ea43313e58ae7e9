/*
 * Casts a girl's magic through the magics model when a girl is given. Back-closing is allowed at
 * construction and can be switched with SetCanBeClosedWithBack.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Magic;

namespace PatrolCafe.Ui
{
    public class MagicWindowModel: BaseWindowModel
    {
        private readonly IMagicsModel _magicsModel;
        private bool _canBeClosedWithBack;

        public MagicWindowModel(IMagicsModel magicsModel)
        {
            _magicsModel = magicsModel;
            _canBeClosedWithBack = true;
        }
        
        public override bool CanBeClosedWithBack => _canBeClosedWithBack;
        public override bool IsClosingWithBackBlocked => false;

        public void StartMagic(Girls girl)
        {
            // None is what the view reports when no magic button was clicked this frame, so
            // nothing is cast.
            if (girl == Girls.None)
            {
                return;
            }
            
            _magicsModel.Cast(girl);
        }

        public void SetCanBeClosedWithBack(bool canBeClosedWithBack)
        {
            _canBeClosedWithBack = canBeClosedWithBack;
        }
    }
}
