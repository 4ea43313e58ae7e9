/*
 * Serializable collection of progress views, looked up by girl. SetMagicInfos forwards a
 * MagicUiInfo to the view whose Girl matches. GirlsToShow lists the girls the views cover.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Magic
{
    [Serializable]
    public class MagicImagesProgress
    {
        [SerializeField]
        private BaseMagicProgressView[] _imageProgressViews;
        private Girls[] _girlsToShow;

        /// <summary>
        /// Built from the views' Girl values on first access and cached. Later changes to the view
        /// array do not change the list.
        /// </summary>
        public IEnumerable<Girls> GirlsToShow =>
            _girlsToShow ?? (_girlsToShow = _imageProgressViews.Select(iv => iv.Girl).ToArray());

        public void SetMagicInfos(Girls girl, MagicUiInfo info)
        {
            var view = GetMagicProgressView(girl);
            view.SetMagicInfo(info);
        }

        /// <summary>
        /// Returns the first view whose Girl matches, so if two views share a girl, only the first
        /// receives updates.
        /// </summary>
        private BaseMagicProgressView GetMagicProgressView(Girls girl)
        {
            return _imageProgressViews.FirstOrDefault(p => p.Girl == girl);
        }
    }
}
