/*
 * Model whose Cast, Update and LateUpdate do nothing. It hands out MagicDuration objects created
 * on first request per girl, so repeated calls return the same instance. Those durations keep
 * default values: zero fractions and not available.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Girls;
using System.Collections.Generic;

namespace PatrolCafe.Magic
{
    public class MagicsModelMock : IMagicsModel, IModel
    {
        private readonly Dictionary<Girls, MagicDuration> _magicDurations;
        public MagicsModelMock()
        {
            _magicDurations = new Dictionary<Girls, MagicDuration>();
        }

        public MagicDuration GetMagicDuration(Girls girl)
        {
            if (!_magicDurations.ContainsKey(girl))
            {
                _magicDurations.Add(girl, new MagicDuration(girl));
            }
            return _magicDurations[girl];
        }

        public void Cast(Girls girl) {}
        public void Update() {}
        public void LateUpdate() {}
    }
}
